using HOMM5.Parser.Parsers.Common;

namespace HOMM5.Parser.Parsers
{
    /// <summary>
    /// Reads one kind of game data from the file store and converts it to data models.
    /// </summary>
    public interface IParser<T>
    {
        List<T> Parse(FilesDatabase database);
    }
}
