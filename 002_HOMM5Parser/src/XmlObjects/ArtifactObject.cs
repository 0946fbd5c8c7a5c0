/*
 * One artifacts-table entry, pairing an ID string with its inline Artifact record.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class ArtifactObject
    {
        public string ID { get; set; }

        public Artifact obj { get; set; }
    }
}
