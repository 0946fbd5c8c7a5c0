/*
 * Swaps the client's own files for an update's extracted files. The two indexes from
 * IndexAllFilesRecursively are matched by relative path in ReplaceOldFiles, which sets each
 * replaced file aside with the .old suffix before moving the new one in. CleanupOldFiles deletes
 * those at a later start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.SelfUpdate;

public class UpdateHelper : IUpdateHelper
{
    /// <summary>
    /// Suffix of a replaced file, kept until the next start because it may still be in use.
    /// </summary>
    private const string oldFileSuffix = ".old";

    public void CleanupOldFiles()
    {
        foreach (var oldFile in Directory.EnumerateFiles(PathHelper.ClientPath, "*" + oldFileSuffix, SearchOption.AllDirectories).ToList())
        {
            try
            {
                File.Delete(oldFile);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                // Still in use: it goes at a later start.
            }
        }

        if (Directory.Exists(PathHelper.TempLauncherPath))
        {
            Directory.Delete(PathHelper.TempLauncherPath, true);
        }
    }

    public Task<Dictionary<string, string>> IndexAllFilesRecursively(string rootDir)
    {
        return Task.Run(() => Directory.EnumerateFiles(rootDir, "*", SearchOption.AllDirectories)
            .ToDictionary(e => Path.GetRelativePath(rootDir, e), e => e, StringComparer.OrdinalIgnoreCase));
    }

    public void ReplaceOldFiles(Dictionary<string, string> oldFiles, Dictionary<string, string> newFiles)
    {
        foreach (var (relativePath, newFile) in newFiles)
        {
            var target = Path.Combine(PathHelper.ClientPath, relativePath);
            if (oldFiles.TryGetValue(relativePath, out var oldFile) && File.Exists(oldFile))
            {
                // Overwrite is true, so a .old file left by an earlier update does not block the
                // rename.
                File.Move(oldFile, oldFile + oldFileSuffix, true);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Move(newFile, target, true);
        }

        // Runs after every move; the extraction folder goes with whatever it still holds.
        Directory.Delete(PathHelper.TempLauncherPath, true);
    }
}
