/*
 * Groups a building's town type, id and container, all set through the constructor, as the shared
 * context for converting one town building.
 */
using HOMM5.Parser.Enums;

namespace HOMM5.Parser.XmlObjects
{
    public class TownBuildingSharedData
    {
        public TownBuildingSharedData(TownType town, string id, string container)
        {
            Town = town;
            Id = id;
            Container = container;
        }

        public TownType Town { get; set; }
        public string Id { get; set; }
        public string Container { get; set; }
    }
}
