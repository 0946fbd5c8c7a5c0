/*
 * ELEMENT_NONE is 0, so an unset element field reads as none.
 */
namespace HOMM5.Parser.Enums;

public enum MagicElementType
{
    ELEMENT_NONE,
    ELEMENT_FIRE,
    ELEMENT_AIR,
    ELEMENT_WATER,
    ELEMENT_EARTH,
}
