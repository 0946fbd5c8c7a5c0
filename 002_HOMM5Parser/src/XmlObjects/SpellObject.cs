/*
 * Spells-table entry: an ID with a file reference to the spell's record.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class SpellObject
    {
        public string ID { get; set; }

        public FileRef Obj { get; set; }
    }
}
