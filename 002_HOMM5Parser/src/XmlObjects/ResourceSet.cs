/*
 * Integer amounts of each of the seven resources, wood through gold; TownBuildingSharedStats uses
 * it as a building cost.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class ResourceSet
    {
        public int Wood { get; set; }
        public int Ore { get; set; }
        public int Mercury { get; set; }
        public int Crystal { get; set; }
        public int Sulfur { get; set; }
        public int Gem { get; set; }
        public int Gold { get; set; }
    }
}
