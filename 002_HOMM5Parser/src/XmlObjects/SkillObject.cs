/*
 * Skills-table entry: an ID with its Skill record, read from the obj element.
 */
using System;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class SkillObject
    {
        public string ID { get; set; }

        [XmlElement("obj")]
        public Skill Skill { get; set; }
    }
}
