/*
 * Maps a deserialized ability record and its shared id and container data onto an
 * AbilityDataModel, then resolves the ability's name and description text through the files
 * database.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System;
using System.Xml.Serialization;

namespace HOMM5.Parser.Converters
{
    public static class AbilityExtension
    {
        public static AbilityDataModel Convert(this Ability source, CommonSharedData additionalData, FilesDatabase database)
        {
            var obj = new AbilityDataModel() {
                Id = additionalData.Id,
                GameId = additionalData.Id,
            };

            // Each text reference is resolved only when its href is non-null and non-empty;
            // otherwise the matching text and path properties keep their defaults.
            if (source.NameFileRef?.href != null && source.NameFileRef.href != string.Empty)
                (obj.NamePath, obj.Name) = source.NameFileRef.href.TextFileFromKey(database, additionalData.Container);
            if (source.DescriptionFileRef?.href != null && source.DescriptionFileRef.href != string.Empty)
                (obj.DescPath, obj.Desc) = source.DescriptionFileRef.href.TextFileFromKey(database, additionalData.Container);

            return obj;
        }
    }
}
