/*
 * Pairs a deserialized hero record with the shared id and container data its conversion needs.
 */
using HOMM5.Parser.Parsers.Common;

namespace HOMM5.Parser.XmlObjects
{
    public class CollectedHeroObject
    {
        public AdvMapHeroShared hero { get; set; }
        public CommonSharedData sharedData { get; set; }
    }
}
