/*
 * Converts a town building's shared stats into a TownBuildingDataModel. Its identifier is built
 * from the town and the building's type and upgrade, and its name and description text are loaded
 * when their references are present.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Converters
{
    public static class TownBuildingExtension
    {
        public static TownBuildingDataModel Convert(this TownBuildingSharedStats source, TownBuildingSharedData additionalData, FilesDatabase database)
        {
            var result = new TownBuildingDataModel()
            {
                Id = $"{additionalData.Town}_{source.Type}_{source.Upgrade}",
                TownType = additionalData.Town,
                BuildingType = source.Type,
                Upgrade = source.Upgrade,
                Cost = source.Cost,
                TownLevel = source.DevLevelNeeded
            };

            if (source.NameFileRef != null && source.NameFileRef.href != null && source.NameFileRef.href != string.Empty)
            {
                (result.NamePath, result.Name) = CommonGenerators.TextFileFromKey(source.NameFileRef.href.ToLower(), database, additionalData.Container);
            }

            if (source.DescriptionFileRef != null && source.DescriptionFileRef.href != null && source.DescriptionFileRef.href != string.Empty)
            {
                (result.DescPath, result.Desc) = CommonGenerators.TextFileFromKey(source.DescriptionFileRef.href.ToLower(), database, additionalData.Container);
            }

            return result;
        }
    }
}
