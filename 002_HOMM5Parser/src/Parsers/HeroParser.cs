/*
 * Gathers heroes from eight hero group files, each of which lists links to individual hero files.
 * In a first pass every linked file is read, deserialized into AdvMapHeroShared and collected. A
 * second pass converts the collected heroes into HeroDataModel objects. Output order follows the
 * group list, then each group's link order.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class HeroParser : IParser<HeroDataModel>
    {
        private readonly IReadOnlyList<string> possibleHeroesGroups = new List<string>()
        {
            "Academy",
            "Dungeon_Standart",
            "Fortress",
            "Haven_Standart",
            "Inferno_Standart",
            "Necropolis_Standart",
            "Preserve_Standart",
            "Stronghold",
        };

        private readonly XmlSerializer heroSerializer = new(typeof(AdvMapHeroShared));

        public List<HeroDataModel> Parse(FilesDatabase database)
        {
            List<CollectedHeroObject> collectedHeroes = new();
            
            foreach (var heroesGroup in possibleHeroesGroups)
            {
                // Example: the group "Academy" is read from
                // "/mapobjects/_(advmapsharedgroup)/heroes/academy.xdb". If a group file is
                // missing, XDocument.Parse throws.
                var doc = XDocument.Parse(database.GetTextFile($"/MapObjects/_(AdvMapSharedGroup)/Heroes/{heroesGroup}.xdb".ToLower())!);
                var serializer = new XmlSerializer(typeof(AdvMapSharedGroup));
                var advMapGroup = (AdvMapSharedGroup)serializer.Deserialize(doc.CreateReader())!;

                foreach (var link in advMapGroup.links)
                {
                    // The hero pointer text is removed and the key is lowercased. This key then
                    // serves as both the Id and the container for the hero.
                    var heroKey = link.href.Replace(XmlConstants.AdvHeroXPointer, default(string)!).ToLower();

                    var document = database.GetTextFile(heroKey);

                    // A link whose hero file is missing is skipped instead of failing the whole
                    // parse.
                    if (document != null)
                    {
                        // The text passes through FixStringLeadingBytes, with tags kept, before
                        // XML parsing.
                        var doc2 = XDocument.Parse(document.FixStringLeadingBytes(removeTags: false));
                        var heroObject = (AdvMapHeroShared)heroSerializer.Deserialize(doc2.CreateReader())!;

                        var collectedObject = new CollectedHeroObject
                        {
                            hero = heroObject,
                            sharedData = new CommonSharedData(heroKey, heroKey)
                        };

                        collectedHeroes.Add(collectedObject);
                    }
                }
            }

            List<HeroDataModel> heroes = new();

            foreach(var heroObject in collectedHeroes)
            {
                var iHero = heroObject.hero.Convert(heroObject.sharedData, database);

                heroes.Add(iHero);
            }

            return heroes;
        }
    }
}
