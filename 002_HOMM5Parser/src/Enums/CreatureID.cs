namespace HOMM5.Parser.Enums;

/// <summary>
/// Creature IDs written into army templates: the peasant and those the handlers name.
/// </summary>
public enum CreatureID
{
    CREATURE_UNKNOWN,
    CREATURE_PEASANT,
    CREATURE_WOLF,
    CREATURE_AIR_ELEMENTAL,
    CREATURE_FIRE_ELEMENTAL,
    CREATURE_EARTH_ELEMENTAL,
    CREATURE_WATER_ELEMENTAL,
    CREATURE_MUMMY,
    CREATURE_MANTICORE,
    CREATURE_DEATH_KNIGHT,
    CREATURE_PHOENIX,
}
