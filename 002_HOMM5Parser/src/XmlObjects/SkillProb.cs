/*
 * A skill ID with its integer probability weight within a hero class.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class SkillProb
    {
        public string SkillID { get; set; }
        public int Prob { get; set; }
    }
}
