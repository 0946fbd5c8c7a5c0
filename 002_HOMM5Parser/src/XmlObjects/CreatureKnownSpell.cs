/*
 * A spell a creature knows, named by string, with its mastery level.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class CreatureKnownSpell
    {
        public string Spell { get; set; }
        public Mastery Mastery { get; set; }
    }
}
