/*
 * Carries an entity's identifier together with the container key that converters pass to every
 * file lookup.
 */
namespace HOMM5.Parser.Parsers.Common
{
    public class CommonSharedData
    {
        public string Id { get; set; }
        public string Container { get; set; }

        public CommonSharedData(string id, string container)
        {
            Id = id;
            Container = container;
        }
    }
}
