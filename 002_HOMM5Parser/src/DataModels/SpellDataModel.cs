/*
 * One spell: mana cost, school, level, the hero level to learn it, two SpellFormula values and a
 * resource cost. Name, description and icon each sit beside a path.
 */
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

public class SpellDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    /// <summary>
    /// XmlObjects.Spell names these TrainedCost, RequiredHeroLevel and sSpellCost, and it holds its
    /// formulas as damage and duration.
    /// </summary>
    public int Manacost { get; set; }
    public MagicSchool School { get; set; }
    public int Level { get; set; }
    public int HeroLevelToLearn { get; set; }
    public SpellFormula FirstSpDependedParam { get; set; }
    public SpellFormula SecondSpDependedParam { get; set; }
    public ResourceSet ResourceCost { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string DescPath { get; set; }
    public string Desc { get; set; }
    public string IconPath { get; set; }
    public byte[] Icon { get; set; }
}
