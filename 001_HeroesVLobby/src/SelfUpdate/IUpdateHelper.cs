using System.Collections.Generic;
using System.Threading.Tasks;

namespace HeroesVLobby.SelfUpdate;

/// <summary>
/// Replaces the client's own files during a self-update. An index maps each file's path relative
/// to the indexed folder to its full path.
/// </summary>
public interface IUpdateHelper
{
    /// <summary>
    /// Removes what an earlier update left behind: the replaced files and the extraction folder.
    /// </summary>
    void CleanupOldFiles();

    Task<Dictionary<string, string>> IndexAllFilesRecursively(string rootDir);

    /// <summary>
    /// Moves each new file over the file with the same relative path. A replaced file is renamed
    /// first, since a running program's files can be renamed but not overwritten.
    /// </summary>
    void ReplaceOldFiles(Dictionary<string, string> oldFiles, Dictionary<string, string> newFiles);
}
