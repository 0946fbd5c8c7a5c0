/*
 * Builds a SkillDataModel from a deserialized Skill by copying its prerequisites, basic skill,
 * hero class and type. It then resolves the texture, name and description references through the
 * FilesDatabase into parallel lists of paths and loaded contents. Each lookup uses the container
 * key from CommonSharedData. A reference adds nothing when its href is null or empty, or when the
 * lookup returns a null part.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using HOMM5.Parser.Parsers.Common;

namespace HOMM5.Parser.Converters
{
    public static class SkillExtension
    {
        public static SkillDataModel Convert(this Skill source, CommonSharedData additionalData, FilesDatabase database)
        {
            // Id and GameId both take the identifier supplied by the caller, which SkillParser
            // sets to the table entry's ID.
            SkillDataModel result = new()
            {
                Id = additionalData.Id,
                GameId = additionalData.Id,
                Dependencies = source.SkillPrerequisites,
                BasicSkill = source.BasicSkillID,
                HeroClass = source.HeroClass,
                SkillType = source.SkillType,
            };

            if (source.Texture != null)
            {
                // With more than two textures, every non-empty reference is loaded. With one or
                // two, only the last entry is used, when it has a reference.
                if (source.Texture.Count > 2)
                {
                    // Example: three textures with hrefs A, empty and B load A and then B. Two
                    // textures whose last href is empty load nothing, even if the first one has an
                    // href.
                    foreach(var textureRef in source.Texture.Where(textureRef => !(textureRef.href is null or "")))
                    {
                        // Replace with a null new value deletes every occurrence of the texture
                        // pointer text, so only the remaining key goes to the lookup.
                        var icon = CommonGenerators.ImageFileFromKey(textureRef.href.Replace(XmlConstants.TextureXPointer, default(string)!), database, additionalData.Container);

                        // Path and data are added together or not at all, so IconsPaths and Icons
                        // stay index-aligned. The same pairing holds for names and descriptions
                        // below.
                        if (icon.fileName != null && icon.data != null)
                        {
                            result.IconsPaths.Add(icon.fileName);
                            result.Icons.Add(icon.data);
                        }
                    }
                }
                else if (source.Texture.Count > 0 && !(source.Texture.Last().href is null or ""))
                {
                    var icon = CommonGenerators.ImageFileFromKey(source.Texture.Last().href.Replace(XmlConstants.TextureXPointer, default(string)!), database, additionalData.Container);

                    if (icon.fileName != null && icon.data != null)
                    {
                        result.IconsPaths.Add(icon.fileName);
                        result.Icons.Add(icon.data);
                    }
                }
            }

            if (source.NameFileRef != null)
            {
                foreach(var nameReference in source.NameFileRef.Where(nameRef => !(nameRef.href is null or "")))
                {
                    // Unlike texture references, name and description hrefs go to the lookup as
                    // written, with no pointer removal or lowercasing.
                    var name = CommonGenerators.TextFileFromKey(nameReference.href!, database, additionalData.Container);

                    if (name.fileKey != null && name.fileText != null)
                    {
                        result.NamesPaths.Add(name.fileKey);
                        result.Names.Add(name.fileText);
                    }
                }
            }

            if (source.DescriptionFileRef != null)
            {
                foreach(var descriptionReference in source.DescriptionFileRef.Where(descRef => !(descRef.href is null or "")))
                {
                    var description = CommonGenerators.TextFileFromKey(descriptionReference.href!, database, additionalData.Container);

                    if (description.fileKey != null && description.fileText != null)
                    {
                        result.DescsPaths.Add(description.fileKey);
                        result.Descs.Add(description.fileText);
                    }
                }
            }

            return result;
        }
    }
}
