/*
 * Maps a deserialized Spell into a SpellDataModel. Numeric fields are copied directly, and the
 * name, long-description and texture references are each resolved through the FilesDatabase when
 * their href is non-empty.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Converters
{
    public static class SpellExtension
    {
        public static SpellDataModel Convert(this Spell source, CommonSharedData additionalData, FilesDatabase database)
        {
            var result = new SpellDataModel()
            {
                Id = additionalData.Id,
                GameId = additionalData.Id,
                Manacost = source.TrainedCost,
                School = source.MagicSchool,
                Level = source.Level,
                HeroLevelToLearn = source.RequiredHeroLevel,
                FirstSpDependedParam = source.damage,
                SecondSpDependedParam = source.duration,
                ResourceCost = source.sSpellCost
            };

            if (source.NameFileRef != null && source.NameFileRef.href != null && source.NameFileRef.href != string.Empty)
            {
                (result.NamePath, result.Name) = CommonGenerators.TextFileFromKey(source.NameFileRef.href, database, additionalData.Container);
            }

            if (source.LongDescriptionFileRef != null && source.LongDescriptionFileRef.href != null && source.LongDescriptionFileRef.href != string.Empty)
            {
                (result.DescPath, result.Desc) = CommonGenerators.TextFileFromKey(source.LongDescriptionFileRef.href, database, additionalData.Container);
            }

            if (source.Texture != null && source.Texture.href != null && source.Texture.href != string.Empty)
            {
                (result.IconPath, result.Icon) = CommonGenerators.ImageFileFromKey(source.Texture.href.Replace(XmlConstants.TextureXPointer, default(string)!), database, additionalData.Container);
            }

            return result;
        }
    }
}
