using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.TownBuilding
{
    /// <summary>
    /// Sums the build cost of every building for each non-neutral town and writes one indented JSON
    /// object keyed by town.
    /// </summary>
    public class TownCostCalculator
    {
        private readonly string _appPath;

        public TownCostCalculator(string path)
        {
            _appPath = path;
        }

        public void Process()
        {
            // Creating a map of town to its total cost
            var townToCostInfo = new Dictionary<TownType, ResourceOutputForm>();

            // Reading data of serialized town buildings
            var serializedBuildingModels =
                File.ReadAllText(Path.Combine(_appPath, "data", "generated", "town_buildings.json"));
            // Expects town_buildings.json to hold a JSON array. Every town is filtered from this
            // one list.
            var buildingModels = JsonConvert.DeserializeObject<List<TownBuildingDataModel>>(serializedBuildingModels);

            // Processing each town
            foreach (TownType town in Enum.GetValues(typeof(TownType)))
            {
                // No neutral town
                if (town == TownType.TOWN_NEUTRAL) continue;

                // Creating output container
                var outputResources = new ResourceOutputForm();

                // Getting all buildings inside this town
                var townBuildings = buildingModels.FindAll(m => m.TownType == town);

                // Converting models to resources cost
                foreach (var b in townBuildings)
                {
                    // but no shipyard or tavern
                    if (b.BuildingType is BuildingType.TB_TAVERN or BuildingType.TB_SHIPYARD) continue;
                    
                    outputResources.Wood += b.Cost.Wood;
                    outputResources.Ore += b.Cost.Ore;
                    outputResources.Crystal += b.Cost.Crystal;
                    outputResources.Gem += b.Cost.Gem;
                    outputResources.Sulfur += b.Cost.Sulfur;
                    outputResources.Mercury += b.Cost.Mercury;
                    // A town with no matching buildings still gets an entry, with all totals at
                    // zero.
                    outputResources.Gold += b.Cost.Gold;
                }

                // Saving town resources cost
                townToCostInfo.Add(town, outputResources);
            }

            // Serializing and saving data
            var out2 = JsonConvert.SerializeObject(townToCostInfo, Formatting.Indented);
            // Overwrites any earlier report. The output folder must already exist, or WriteAllText
            // throws.
            File.WriteAllText(Path.Combine(_appPath, "output", "towns_costs.json"), out2);
        }
    }
}
