/*
 * Program reads all its lists from the first overload's result, and vanilla creatures from the
 * second with ParsingTarget.Creatures alone.
 */
using HOMM5.Parser.Parsers.Common;

namespace HOMM5.Parser;

public interface IParsingManager
{
    ParsingResultModel Parse(FilesDatabase filesDatabase);

    ParsingResultModel Parse(FilesDatabase filesDatabase, params ParsingTarget[] parsingTargets);
}
