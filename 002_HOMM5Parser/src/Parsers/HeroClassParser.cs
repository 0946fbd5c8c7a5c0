/*
 * Reads the hero class table and converts each entry with a non-null object into a
 * HeroClassDataModel, using the entry's ID and the lowercased table key as shared data.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class HeroClassParser : IParser<HeroClassDataModel>
    {
        /// <summary>
        /// The key is stored in mixed case, but every use lowercases it, so the lookup key and the
        /// container key agree.
        /// </summary>
        private const string heroClassXdbKey = "/GameMechanics/RefTables/HeroClass.xdb";

        public List<HeroClassDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(HeroClassTable));
            var doc = XDocument.Parse(database.GetTextFile(heroClassXdbKey.ToLower())!);
            var heroClassTable = (HeroClassTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<HeroClassDataModel>();

            if (heroClassTable.objects == null)
            {
                // An empty object list returns an empty result.
                return converted;
            }

            foreach (var heroClass in heroClassTable.objects)
            {
                // Entries without an object are dropped.
                if (heroClass.obj != null)
                {
                    var convertedheroClass = heroClass.obj.Convert(new CommonSharedData(heroClass.ID, heroClassXdbKey.ToLower()), database);
                    converted.Add(convertedheroClass);
                }
            }

            return converted;
        }
    }
}
