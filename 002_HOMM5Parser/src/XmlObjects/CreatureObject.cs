/*
 * Creatures-table entry: an ID with a file reference to the creature record.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class CreatureObject
    {
        public string ID { get; set; }

        public FileRef Obj { get; set; }
    }
}
