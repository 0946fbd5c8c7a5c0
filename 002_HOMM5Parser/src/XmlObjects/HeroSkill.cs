/*
 * A hero skill given by its string ID, together with its mastery level.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class HeroSkill
    {
        public Mastery Mastery { get; set; }
        public string SkillID { get; set; }
    }
}
