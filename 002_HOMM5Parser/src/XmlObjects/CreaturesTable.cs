/*
 * Root of the Table_Creature_CreatureType document, listing creature entries as Item elements,
 * each referencing a separate file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    [XmlRoot("Table_Creature_CreatureType")]
    public class CreaturesTable
    {
        [XmlArrayItem("Item")]
        public List<CreatureObject> objects { get; set; }
    }
}
