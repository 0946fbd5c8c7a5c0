/*
 * An unset slot reads as PRIMARY, value 0; INVENTORY is 9.
 */
namespace HOMM5.Parser.Enums;

public enum ArtifactSlot
{
    PRIMARY,
    SECONDARY,
    HEAD,
    CHEST,
    NECK,
    FINGER,
    FEET,
    SHOULDERS,
    MISCSLOT1,
    INVENTORY,
}
