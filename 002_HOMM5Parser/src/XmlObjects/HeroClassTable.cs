/*
 * Root of the Table_HeroClassDesc_HeroClass document, a list of hero-class entries serialized as
 * Item elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    [XmlRoot("Table_HeroClassDesc_HeroClass")]
    public class HeroClassTable
    {
        [XmlArrayItem("Item")]
        public List<HeroClassObject> objects { get; set; }
    }
}
