/*
 * XmlSerializer maps each public property to the child element of the same name, so renaming one
 * breaks reading. An element absent from the file leaves its property at the default: 0, false or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    /// <summary>
    /// A creature file, root element "Creature". Visual links to the file with its texts and icon.
    /// </summary>
    [Serializable]
    public class Creature
    {
        public int AttackSkill { get; set; }
        public int DefenceSkill { get; set; }
        public int Shots { get; set; }
        public int MinDamage { get; set; }
        public int MaxDamage { get; set; }
        public int Initiative { get; set; }
        public int Speed { get; set; }
        public int SpellPoints { get; set; }
        /// <summary>
        /// Entries are the "Item" children of KnownSpells. Without this attribute, the serializer
        /// would look for elements named CreatureKnownSpell.
        /// </summary>
        [XmlArrayItem("Item")]
        public List<CreatureKnownSpell> KnownSpells { get; set; }
        public int CombatSize { get; set; }
        public int Exp { get; set; }
        public int Power { get; set; }
        public int CreatureTier { get; set; }
        public int WeeklyGrowth { get; set; }
        public int Range { get; set; }
        public int Health { get; set; }
        public ResourceSet Cost { get; set; }
        /// <summary>
        /// Ability IDs are also "Item" strings; when the Abilities element is absent, the list
        /// stays null, not empty.
        /// </summary>
        [XmlArrayItem("Item")]
        public List<string> Abilities { get; set; }
        public MagicElement MagicElement { get; set; }
        public string PairCreature { get; set; }
        public string BaseCreature { get; set; }
        public TownType CreatureTown { get; set; }
        public FileRef Visual { get; set; }
        public bool Flying { get; set; }
    }
}
