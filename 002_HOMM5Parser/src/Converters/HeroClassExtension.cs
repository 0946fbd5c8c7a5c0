/*
 * Converts a deserialized hero class into a HeroClassDataModel, carrying over its attribute and
 * skill probability tables and resolving its display name through the files database.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System;

namespace HOMM5.Parser.Converters
{
    public static class HeroClassExtension
    {
        public static HeroClassDataModel Convert(this HeroClass source, CommonSharedData additionalData, FilesDatabase database)
        {
            var obj = new HeroClassDataModel()
            {
                Id = additionalData.Id,
                GameId = additionalData.Id,
                AttributesProbs = source.AttributeProbs,
                SkillsProbs = source.SkillsProbs
            };

            // Name and NamePath stay unset when the class has no name reference.
            if (source.NameFileRef != null && source.NameFileRef.href != null && source.NameFileRef.href != string.Empty)
                (obj.NamePath, obj.Name) = source.NameFileRef.href.TextFileFromKey(database, additionalData.Container);

            return obj;
        }
    }
}
