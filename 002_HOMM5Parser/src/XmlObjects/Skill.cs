using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    /// <summary>
    /// A skill, read inline from a skills table row. A base skill has one name, description and
    /// texture per mastery level.
    /// </summary>
    [Serializable]
    public class Skill
    {
        [XmlArrayItem("Item")]
        public List<FileRef> NameFileRef { get; set; }
        [XmlArrayItem("Item")]
        public List<FileRef> DescriptionFileRef { get; set; }
        [XmlArrayItem("Item")]
        public List<FileRef> Texture { get; set; }
        [XmlArrayItem("Item")]
        public List<SkillPrerequisite> SkillPrerequisites { get; set; }
        public string BasicSkillID { get; set; }
        public string HeroClass { get; set; }
        public string SkillType { get; set; }
    }
}
