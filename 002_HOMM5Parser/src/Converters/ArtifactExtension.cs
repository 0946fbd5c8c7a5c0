/*
 * Converts a deserialized artifact into an ArtifactDataModel. It copies the id, type, slot and
 * gold cost, then resolves the name and description text and the icon image through the files
 * database, each only when its href is present.
 */
using System;
using System.Xml.Serialization;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Converters
{
    public static class ArtifactExtension
    {
        public static ArtifactDataModel Convert(this Artifact source, CommonSharedData additionalData, FilesDatabase database)
        {
            // The shared data id fills both Id and GameId, and CostOfGold becomes Cost.
            var obj = new ArtifactDataModel()
            {
                Id = additionalData.Id,
                GameId = additionalData.Id,
                Type = source.Type,
                Slot = source.Slot,
                Cost = source.CostOfGold,
            };

            if (source.NameFileRef != null && source.NameFileRef.href != null && source.NameFileRef.href != string.Empty)
                (obj.NamePath, obj.Name) = source.NameFileRef.href.TextFileFromKey(database, additionalData.Container);
            if (source.DescriptionFileRef != null && source.DescriptionFileRef.href != null && source.DescriptionFileRef.href != string.Empty)
                (obj.DescPath, obj.Desc) = source.DescriptionFileRef.href.TextFileFromKey(database, additionalData.Container);
            // The icon href ends in an xpointer suffix naming the Texture element, and that suffix
            // is removed to leave the image lookup key; for example "a/b.xdb#xpointer(/Texture)"
            // becomes "a/b.xdb".
            if (source.Icon != null && source.Icon.href != null && source.Icon.href != string.Empty)
                (obj.IconPath, obj.Icon) = source.Icon.href.Replace("#xpointer(/Texture)", string.Empty).ImageFileFromKey(database, additionalData.Container);

            return obj;
        }
    }
}
