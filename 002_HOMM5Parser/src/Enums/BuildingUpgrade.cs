/*
 * BLD_UPG_NONE is 0, the default, and BLD_UPG_n has value n.
 */
namespace HOMM5.Parser.Enums;

public enum BuildingUpgrade
{
    BLD_UPG_NONE,
    BLD_UPG_1,
    BLD_UPG_2,
    BLD_UPG_3,
    BLD_UPG_4,
    BLD_UPG_5,
}
