/*
 * A town building's name and description references, type, upgrade, resource cost and required
 * development level.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    public class TownBuildingSharedStats
    {
        public FileRef NameFileRef { get; set; }
        public FileRef DescriptionFileRef { get; set; }
        public BuildingType Type { get; set; }
        public BuildingUpgrade Upgrade { get; set; }
        public ResourceSet Cost { get; set; }
        public int DevLevelNeeded { get; set; }
    }
}
