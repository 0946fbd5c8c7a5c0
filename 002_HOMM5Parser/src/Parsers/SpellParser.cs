/*
 * Reads the spell table and follows each entry's href to a separate spell file. The file is
 * deserialized into a Spell and converted into a SpellDataModel whose container is the resolved
 * spell file key.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class SpellParser : IParser<SpellDataModel>
    {
        private const string spellsXdbKey = "/gamemechanics/reftables/undividedspells.xdb";
        /// <summary>
        /// This serializer is reused for every spell file, while the table serializer is created on
        /// each call.
        /// </summary>
        private readonly XmlSerializer spellSerializer = new(typeof(Spell));

        public List<SpellDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(SpellsTable));
            var doc = XDocument.Parse(database.GetTextFile(spellsXdbKey)!);
            var spellsTable = (SpellsTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<SpellDataModel>();

            foreach (var spell in spellsTable.objects)
            {
                // The null-conditional check skips entries that have no object or an empty href.
                if (!string.IsNullOrEmpty(spell.Obj?.href))
                {
                    // The pointer text is removed and the key is lowercased, then the key is
                    // passed to GetActualKey together with the table key. A null result skips the
                    // spell.
                    var changedKey = database.GetActualKey(spell.Obj.href.Replace(XmlConstants.SpellXPointer, default(string)!).ToLower(), spellsXdbKey);

                    if (changedKey != null)
                    {
                        string spellText = database.GetTextFile(changedKey)!;

                        var spellDoc = XDocument.Parse(spellText);
                        var spellRecord = (Spell)spellSerializer.Deserialize(spellDoc.CreateReader())!;

                        var convertedSpell = spellRecord.Convert(new CommonSharedData(spell.ID, changedKey), database);

                        converted.Add(convertedSpell);
                    }
                }
            }

            return converted;
        }
    }
}
