/*
 * MASTERY_NONE is 0, the default; each later member is one higher.
 */
namespace HOMM5.Parser.Enums;

public enum Mastery
{
    MASTERY_NONE,
    MASTERY_BASIC,
    MASTERY_ADVANCED,
    MASTERY_EXPERT,
    MASTERY_EXTRA_EXPERT,
}
