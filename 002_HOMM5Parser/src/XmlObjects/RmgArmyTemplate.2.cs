using HOMM5.Parser.Enums;

namespace HOMM5.Parser.XmlObjects
{
}
