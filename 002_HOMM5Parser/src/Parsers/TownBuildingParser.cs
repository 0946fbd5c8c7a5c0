/*
 * Collects town building data models for eight towns. Each town's shared file lists building
 * links, and every linked building file is read, deserialized into TownBuildingSharedStats and
 * converted. The conversion receives the town type, the building key and the town file key. Since
 * the file text is null-forgiven, a missing town file or building file makes XDocument.Parse
 * throw.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class TownBuildingParser : IParser<TownBuildingDataModel>
    {
        /// <summary>
        /// Maps each TownType to its shared town file name under /MapObjects. Adding a town here is
        /// enough for Parse to process it.
        /// </summary>
        private readonly IReadOnlyDictionary<TownType, string> townsNames = new Dictionary<TownType, string>
        {
            { TownType.TOWN_HEAVEN, "Heaven.(AdvMapTownShared).xdb" },
            { TownType.TOWN_INFERNO, "Inferno.(AdvMapTownShared).xdb" },
            { TownType.TOWN_NECROMANCY, "Necromancy.(AdvMapTownShared).xdb" },
            { TownType.TOWN_PRESERVE, "Preserve.(AdvMapTownShared).xdb" },
            { TownType.TOWN_DUNGEON, "Dungeon.(AdvMapTownShared).xdb" },
            { TownType.TOWN_ACADEMY, "Academy.(AdvMapTownShared).xdb" },
            { TownType.TOWN_FORTRESS, "Fortress.(AdvMapTownShared).xdb" },
            { TownType.TOWN_STRONGHOLD, "Orc_Stronghold.(AdvMapTownShared).xdb" },
        };

        /// <summary>
        /// Both serializers are created once per parser and reused for every town and every
        /// building.
        /// </summary>
        private readonly XmlSerializer townSharedSerializer = new(typeof(AdvMapTownShared));
        private readonly XmlSerializer townBuildingSerializer = new(typeof(TownBuildingSharedStats));

        public List<TownBuildingDataModel> Parse(FilesDatabase database)
        {
            var converted = new List<TownBuildingDataModel>();

            foreach (var record in townsNames)
            {
                // Example: TOWN_HEAVEN gives the key "/mapobjects/heaven.(advmaptownshared).xdb".
                string key = $"/MapObjects/{record.Value}".ToLower();
                var doc = XDocument.Parse(database.GetTextFile(key)!);
                var advMapTown = (AdvMapTownShared)townSharedSerializer.Deserialize(doc.CreateReader())!;

                foreach (var link in advMapTown.buildings)
                {
                    // Links with a null href are skipped, but an empty href is not.
                    if (link.href != null)
                    {
                        var buildingKey = link.href.Replace(XmlConstants.TownBuildingPointer, default(string)!).ToLower();

                        System.Diagnostics.Trace.WriteLine($"building: {buildingKey}");

                        var buildingDoc = XDocument.Parse(database.GetTextFile(buildingKey)!);
                        var townBuilding = (TownBuildingSharedStats)townBuildingSerializer.Deserialize(buildingDoc.CreateReader())!;

                        var convertedBuilding = townBuilding.Convert(new TownBuildingSharedData(record.Key, buildingKey, key), database);
                        converted.Add(convertedBuilding);
                    }
                }
            }

            return converted;
        }
    }
}
