/*
 * Deserialized hero class holding a name reference, skill probabilities as Item elements, and
 * attribute weights, all used by HeroClassExtension.Convert.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class HeroClass
    {
        public FileRef NameFileRef { get; set; }

        [XmlArrayItem("Item")]
        public List<SkillProb> SkillsProbs { get; set; }

        public AttributeProbs AttributeProbs { get; set; }
    }
}
