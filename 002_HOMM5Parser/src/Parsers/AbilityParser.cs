/*
 * Reads the combat abilities table from the FilesDatabase and deserializes it into an
 * AbilitiesTable. Each entry that carries an object becomes an AbilityDataModel, tagged with the
 * entry's ID and with the table key as its container.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class AbilityParser : IParser<AbilityDataModel>
    {
        private const string abilitiesXdbKey = "/gamemechanics/reftables/combatabilities.xdb";

        public List<AbilityDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(AbilitiesTable));
            // The text is null-forgiven, so if the file is absent, XDocument.Parse receives null
            // and throws.
            var doc = XDocument.Parse(database.GetTextFile(abilitiesXdbKey)!);
            var abilities = (AbilitiesTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<AbilityDataModel>();

            if (abilities.objects == null)
            {
                // A table with no objects yields an empty list rather than null.
                return converted;
            }

            foreach (var ability in abilities.objects)
            {
                if (ability.obj != null)
                {
                    var convertedAbility = ability.obj.Convert(new CommonSharedData(ability.ID, abilitiesXdbKey), database);
                    converted.Add(convertedAbility);
                }
            }

            return converted;
        }
    }
}
