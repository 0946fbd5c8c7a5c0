namespace HOMM5.Parser;

/// <summary>
/// What ParsingManager can parse: one list of data models each.
/// </summary>
public enum ParsingTarget
{
    Abilities,
    Artifacts,
    Creatures,
    HeroClasses,
    Heroes,
    Skills,
    Spells,
    TownBuildings,
}
