/*
 * Root of the Table_HeroSkill_SkillID document; its list of skill entries starts empty rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    [XmlRoot("Table_HeroSkill_SkillID")]
    public class SkillsTable
    {
        [XmlArrayItem("Item")]
        public List<SkillObject> objects { get; set; } = new();
    }
}
