namespace HOMM5.Parser.Enums;

/// <summary>
/// Member names equal the values in the game's XML. The numbers follow the order of the towns
/// in the handlers' tables and name the creature info files (X{town}T{tier}G{grade}.txt).
/// TOWN_NEUTRAL is the same value as TOWN_NO_TYPE, so loops that skip TOWN_NEUTRAL skip both.
/// </summary>
public enum TownType
{
    TOWN_NO_TYPE = 0,
    TOWN_NEUTRAL = TOWN_NO_TYPE,
    TOWN_HEAVEN = 1,
    TOWN_INFERNO = 2,
    TOWN_NECROMANCY = 3,
    TOWN_PRESERVE = 4,
    TOWN_DUNGEON = 5,
    TOWN_ACADEMY = 6,
    TOWN_FORTRESS = 7,
    TOWN_STRONGHOLD = 8,
}
