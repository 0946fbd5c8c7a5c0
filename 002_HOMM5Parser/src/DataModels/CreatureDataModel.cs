/*
 * One creature's combat stats, growth, cost, known spells and abilities, town, pair and base
 * creature links, and texts and an icon, each beside a path. Several names differ from those of
 * the XML Creature: Attack, Defence, ManaPoints, Size, Level and Grow stand where it has
 * AttackSkill, DefenceSkill, SpellPoints, CombatSize, CreatureTier and WeeklyGrowth.
 */
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

public class CreatureDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    public int Attack { get; set; }
    public int Defence { get; set; }
    public int Shots { get; set; }
    public int MinDamage { get; set; }
    public int MaxDamage { get; set; }
    public int Initiative { get; set; }
    public int Speed { get; set; }
    public int ManaPoints { get; set; }
    public int Health { get; set; }
    public int Power { get; set; }
    public int Experience { get; set; }
    public int Size { get; set; }
    public int Level { get; set; }
    public int Grow { get; set; }
    public int Range { get; set; }
    public List<CreatureKnownSpell> KnownSpells { get; set; }
    public ResourceSet Cost { get; set; }
    public List<string> Abilities { get; set; }
    /// <summary>
    /// The XML Creature has a single MagicElement; here there are two element fields. Each is
    /// ELEMENT_NONE (value 0) until set.
    /// </summary>
    public MagicElementType FirstElement { get; set; }
    public MagicElementType SecondElement { get; set; }
    public string PairCreature { get; set; }
    public string BaseCreature { get; set; }
    /// <summary>
    /// TOWN_NO_TYPE is the enum's default and equals TOWN_NEUTRAL, so an unset Town reads as
    /// neutral.
    /// </summary>
    public TownType Town { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string DescPath { get; set; }
    public string Desc { get; set; }
    public string IconPath { get; set; }
    public byte[] Icon { get; set; }
}
