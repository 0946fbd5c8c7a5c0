using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    /// <summary>
    /// A hero file, root element "AdvMapHeroShared".
    /// </summary>
    [Serializable]
    public class AdvMapHeroShared
    {
        public string InternalName { get; set; }
        public string Class { get; set; }
        public string Specialization { get; set; }
        public HeroSkill PrimarySkill { get; set; }
        public TownType TownType { get; set; }
        public FileRef SpecializationNameFileRef { get; set; }
        public FileRef SpecializationDescFileRef { get; set; }
        public FileRef SpecializationIcon { get; set; }
        public FileRef FaceTexture { get; set; }
        public AdvMapHeroEditable Editable { get; set; }
    }

    /// <summary>
    /// The hero's Editable part: name, biography and starting skills, perks and spells. The list
    /// names are lower-case in the XML.
    /// </summary>
    [Serializable]
    public class AdvMapHeroEditable
    {
        public FileRef NameFileRef { get; set; }
        public FileRef BiographyFileRef { get; set; }
        [XmlArrayItem("Item")]
        public List<HeroSkill> skills { get; set; }
        [XmlArrayItem("Item")]
        public List<string> perkIDs { get; set; }
        [XmlArrayItem("Item")]
        public List<string> spellIDs { get; set; }
    }
}
