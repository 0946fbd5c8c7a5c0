/*
 * Reads the creatures table and follows each record's href to a separate creature file. That file
 * is deserialized into a Creature and converted into a CreatureDataModel. Unlike the ability and
 * artifact parsers, the container passed on is the creature file's own key.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class CreatureParser : IParser<CreatureDataModel>
    {
        private const string creaturesXdbKey = "/gamemechanics/reftables/creatures.xdb";

        public List<CreatureDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(CreaturesTable));
            var doc = XDocument.Parse(database.GetTextFile(creaturesXdbKey)!);
            var creaturesTable = (CreaturesTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<CreatureDataModel>();

            if (creaturesTable.objects == null)
            {
                return converted;
            }

            foreach (var record in creaturesTable.objects)
            {
                System.Diagnostics.Trace.WriteLine($"entity {record.ID} {record.Obj.href}");

                // Example: an href of "Dir\\Name.xdb" followed by the creature pointer text
                // becomes "dir/name.xdb". Backslashes turn into slashes, the pointer text is
                // removed and the result is lowercased.
                string changedKey = record.Obj.href.Replace('\\', '/').Replace(XmlConstants.CreatureXPointer, default(string)!).ToLower();

                if (!string.IsNullOrEmpty(changedKey))
                {
                    var xmlCreatureDoc = XDocument.Parse(database.GetTextFile(changedKey)!);
                    var xmlCreature = (Creature)creatureSerializer.Deserialize(xmlCreatureDoc.CreateReader())!;
                    // The creature file is read and deserialized before this ID check, so a record
                    // without an ID still needs a readable file.
                    if (record.ID != null)
                    {
                        var convertedCreature = xmlCreature.Convert(new CommonSharedData(record.ID, changedKey), database);
                        converted.Add(convertedCreature);
                    }
                }
            }

            return converted;
        }

        /// <summary>
        /// Instance field initializers run at construction, so this serializer is ready before
        /// Parse no matter where it is declared.
        /// </summary>
        private readonly XmlSerializer creatureSerializer = new(typeof(Creature));
    }
}
