/*
 * Prerequisite for a skill within a given class: the skill IDs it depends on, listed as Item
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class SkillPrerequisite
    {
        public string Class { get; set; }

        [XmlArrayItem("Item")]
        public List<string> dependenciesIDs { get; set; }
    }
}
