/*
 * Root of the Table_Spell_SpellID document, a list of spell entries serialized as Item elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    [XmlRoot("Table_Spell_SpellID")]
    public class SpellsTable
    {
        [XmlArrayItem("Item")]
        public List<SpellObject> objects { get; set; }
    }
}
