/*
 * An unset type reads as ARTF_CLASS_MINOR, value 0; ARTF_CLASS_GRAIL is 3.
 */
namespace HOMM5.Parser.Enums;

public enum ArtifactType
{
    ARTF_CLASS_MINOR,
    ARTF_CLASS_MAJOR,
    ARTF_CLASS_RELIC,
    ARTF_CLASS_GRAIL,
}
