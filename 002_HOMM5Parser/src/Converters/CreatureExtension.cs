/*
 * Builds a CreatureDataModel from a deserialized creature record. Stats are copied directly. The
 * separate CreatureVisual document that the record points to is then loaded and deserialized to
 * obtain the name, description and 128-pixel icon. Finally, abilities implied by the stats (large
 * size, shots, flying, mana) are appended to the ability list unless already present.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Converters
{
    public static class CreatureExtension
    {
        /// <summary>
        /// A single serializer for CreatureVisual is created once and reused for every creature
        /// converted.
        /// </summary>
        private static readonly XmlSerializer visualSerializer = new(typeof(CreatureVisual));

        public static CreatureDataModel Convert(this Creature source, CommonSharedData additionalData, FilesDatabase database)
        {
            // source.MagicElement must be non-null, since First and Second are read from it while
            // the model is initialized.
            var obj = new CreatureDataModel()
            {
                Id = additionalData.Id,
                GameId = additionalData.Id,
                Attack = source.AttackSkill,
                Defence = source.DefenceSkill,
                Shots = source.Shots,
                MinDamage = source.MinDamage,
                MaxDamage = source.MaxDamage,
                KnownSpells = source.KnownSpells,
                Initiative = source.Initiative,
                Speed = source.Speed,
                ManaPoints = source.SpellPoints,
                Cost = source.Cost,
                Size = source.CombatSize,
                Abilities = source.Abilities,
                Experience = source.Exp,
                Power = source.Power,
                Level = source.CreatureTier,
                Grow = source.WeeklyGrowth,
                Range = source.Range,
                FirstElement = source.MagicElement.First,
                SecondElement = source.MagicElement.Second,
                PairCreature = source.PairCreature,
                Town = source.CreatureTown,
                Health = source.Health,
                BaseCreature = source.BaseCreature
            };

            // The visual reference is optional; without it the name, description and icon stay
            // unset.
            if (source.Visual != null && source.Visual.href != null && source.Visual.href != string.Empty)
            {
                // The CreatureVisual xpointer suffix is stripped and the path lowercased before
                // the lookup, and the returned text is parsed as XML before deserialization.
                XDocument xmlContent = XDocument.Parse(database.GetTextFile(source.Visual.href.Replace("#xpointer(/CreatureVisual)", string.Empty).ToLower()));
                CreatureVisual visual = (CreatureVisual)visualSerializer.Deserialize(xmlContent.CreateReader());
                // Text references from the visual file are lowercased before resolution, while the
                // icon path below only loses its Texture suffix.
                if (visual.CreatureNameFileRef != null && visual.CreatureNameFileRef.href != null && visual.CreatureNameFileRef.href != string.Empty)
                    (obj.NamePath, obj.Name) = visual.CreatureNameFileRef.href.ToLower().TextFileFromKey(database, additionalData.Container);
                if (visual.DescriptionFileRef != null && visual.DescriptionFileRef.href != null && visual.DescriptionFileRef.href != string.Empty)
                    (obj.DescPath, obj.Desc) = visual.DescriptionFileRef.href.ToLower().TextFileFromKey(database, additionalData.Container);
                if (visual.Icon128 != null && visual.Icon128.href != null && visual.Icon128.href != string.Empty)
                    (obj.IconPath, obj.Icon) = visual.Icon128.href.Replace("#xpointer(/Texture)", string.Empty).ImageFileFromKey(database, additionalData.Container);
            }

            // A combat size of 2 marks a large creature. Each Contains check keeps an implied
            // ability from being listed twice, and Abilities must be non-null here.
            if (obj.Size == 2 && !obj.Abilities.Contains("ABILITY_LARGE_CREATURE"))
                obj.Abilities.Add("ABILITY_LARGE_CREATURE");

            // Any positive shot count implies a shooter; for example, Shots = 12 adds
            // ABILITY_SHOOTER.
            if (obj.Shots > 0 && !obj.Abilities.Contains("ABILITY_SHOOTER"))
                obj.Abilities.Add("ABILITY_SHOOTER");

            if (source.Flying && !obj.Abilities.Contains("ABILITY_FLYER"))
                obj.Abilities.Add("ABILITY_FLYER");

            // Positive SpellPoints, copied into ManaPoints above, mark the creature as a caster.
            if (obj.ManaPoints > 0 && !obj.Abilities.Contains("ABILITY_CASTER"))
                obj.Abilities.Add("ABILITY_CASTER");

            return obj;
        }
    }
}
