/*
 * One town building: town, type, upgrade, cost and TownLevel, with a name and description each
 * beside its path.
 */
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

public class TownBuildingDataModel
{
    public string Id { get; set; }
    /// <summary>
    /// An unset TownType reads as TOWN_NO_TYPE, the same value as TOWN_NEUTRAL.
    /// </summary>
    public TownType TownType { get; set; }
    public BuildingType BuildingType { get; set; }
    public BuildingUpgrade Upgrade { get; set; }
    public ResourceSet Cost { get; set; }
    public int TownLevel { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string DescPath { get; set; }
    public string Desc { get; set; }
}
