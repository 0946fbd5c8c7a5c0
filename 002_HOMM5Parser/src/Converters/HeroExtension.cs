/*
 * Builds a HeroDataModel from a shared adventure-map hero record. The hero's internal name becomes
 * its Id, and the shared data id is kept as Xdb. The specialization name, description and icon,
 * the face texture, and the editable name and biography are each resolved through the files
 * database only when their href is present.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System;

namespace HOMM5.Parser.Converters
{
    public static class HeroExtension
    {
        public static HeroDataModel Convert(this AdvMapHeroShared source, CommonSharedData additionalData, FilesDatabase database)
        {
            // Id comes from InternalName rather than from the shared data. Because Editable may be
            // null, base skills, perks and spells become null instead of throwing.
            var obj = new HeroDataModel()
            {
                Id = source.InternalName,
                InternalName = source.InternalName,
                Xdb = additionalData.Id,
                ClassId = source.Class,
                SpecId = source.Specialization,
                PrimarySkill = source.PrimarySkill,
                Town = source.TownType,
                BaseSkills = source.Editable?.skills,
                BasePerks = source.Editable?.perkIDs,
                BaseSpells = source.Editable?.spellIDs
            };

            // These lookups pass additionalData.Id as the second argument, whereas the other
            // converters pass additionalData.Container.
            if (source.SpecializationNameFileRef != null && source.SpecializationNameFileRef.href != null && source.SpecializationNameFileRef.href != string.Empty)
                (obj.SpecNamePath, obj.SpecName) = source.SpecializationNameFileRef.href.TextFileFromKey(database, additionalData.Id);
            if (source.SpecializationDescFileRef != null && source.SpecializationDescFileRef.href != null && source.SpecializationDescFileRef.href != string.Empty)
                (obj.SpecDescPath, obj.SpecDesc) = source.SpecializationDescFileRef.href.TextFileFromKey(database, additionalData.Id);
            if (source.SpecializationIcon != null && source.SpecializationIcon.href != null && source.SpecializationIcon.href != string.Empty)
                (obj.SpecIconPath, obj.SpecIcon) = source.SpecializationIcon.href.Replace("#xpointer(/Texture)", string.Empty).ImageFileFromKey(database, additionalData.Id);
            if (source.FaceTexture != null && source.FaceTexture.href != null && source.FaceTexture.href != string.Empty)
                (obj.IconPath, obj.Icon) = source.FaceTexture.href.Replace("#xpointer(/Texture)", string.Empty).ImageFileFromKey(database, additionalData.Id);
            // Name and biography sit under Editable, so they are resolved only when that block
            // exists; otherwise they stay unset.
            if (source.Editable != null)
            {
                if (source.Editable.NameFileRef != null && source.Editable.NameFileRef.href != null && source.Editable.NameFileRef.href != string.Empty)
                    (obj.NamePath, obj.Name) = source.Editable.NameFileRef.href.TextFileFromKey(database, additionalData.Id);
                if (source.Editable.BiographyFileRef != null && source.Editable.BiographyFileRef.href != null && source.Editable.BiographyFileRef.href != string.Empty)
                    (obj.BioPath, obj.Bio) = source.Editable.BiographyFileRef.href.TextFileFromKey(database, additionalData.Id);
            }

            return obj;
        }
    }
}
