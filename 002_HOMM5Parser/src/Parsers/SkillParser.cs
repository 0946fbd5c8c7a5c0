/*
 * Reads the skills table and converts each entry that holds a Skill into a SkillDataModel.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class SkillParser : IParser<SkillDataModel>
    {
        private const string heroSkillsXdbKey = "/GameMechanics/RefTables/Skills.xdb";

        public List<SkillDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(SkillsTable));
            // The mixed-case key is lowercased for the lookup, but the container passed below uses
            // the key as written.
            var doc = XDocument.Parse(database.GetTextFile(heroSkillsXdbKey.ToLower())!);
            var skillsTable = (SkillsTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<SkillDataModel>();

            foreach (var skill in skillsTable.objects)
            {
                // Entries without a Skill are skipped. SkillExtension uses the entry's ID as both
                // Id and GameId.
                if (skill.Skill != null)
                {
                    var convertedSkill = skill.Skill.Convert(new CommonSharedData(skill.ID, heroSkillsXdbKey), database);
                    converted.Add(convertedSkill);
                }
            }

            return converted;
        }
    }
}
