/*
 * Loads the artifacts table and deserializes it into an ArtifactsTable. Every entry with a
 * non-null object becomes an ArtifactDataModel, with the entry's ID and the table key passed as
 * shared data.
 */
using HOMM5.Parser.Converters;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;
using HOMM5.Parser.XmlObjects;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers
{
    public class ArtifactParser : IParser<ArtifactDataModel>
    {
        private const string artifactsXdbKey = "/gamemechanics/reftables/artifacts.xdb";

        public List<ArtifactDataModel> Parse(FilesDatabase database)
        {
            var serializer = new XmlSerializer(typeof(ArtifactsTable));
            // The key is already lowercase, so it is used unchanged both for the lookup and as the
            // container.
            var doc = XDocument.Parse(database.GetTextFile(artifactsXdbKey)!);
            var artifacts = (ArtifactsTable)serializer.Deserialize(doc.CreateReader())!;

            var converted = new List<ArtifactDataModel>();

            // A table with no objects gives an empty result, and entries without an object are
            // skipped below.
            if (artifacts.objects == null)
            {
                return converted;
            }

            foreach (var artifact in artifacts.objects)
            {
                if (artifact.obj != null)
                {
                    var convertedArtifact = artifact.obj.Convert(new CommonSharedData(artifact.ID, artifactsXdbKey), database);
                    converted.Add(convertedArtifact);
                }
            }

            return converted;
        }
    }
}
