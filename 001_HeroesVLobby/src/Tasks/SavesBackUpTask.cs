using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using HeroesVLobby.Helpers;
using Serilog;

namespace HeroesVLobby.Tasks;

/// <summary>
/// Backs up two game profile folders in the background, starting when it is created. Each folder
/// that exists is zipped into the backup folder, and only its newest archives, up to count, are
/// kept.
/// </summary>
public class SavesBackUpTask
{
    /// <param name="backUpDirectory">Where the archives go; null for SavesBackUp beside the client.</param>
    public SavesBackUpTask(string firstSourceDir, string secondSourceDir, int count, string backUpDirectory)
    {
        backUpDirectory ??= PathHelper.GetClientPathFor("SavesBackUp");

        Task.Run(() =>
        {
            BackUp(firstSourceDir, backUpDirectory, count);
            BackUp(secondSourceDir, backUpDirectory, count);
        });
    }

    /// <summary>
    /// Archives are named after the game folder holding the profiles, e.g. "Universe Mod_20240131_204500.zip".
    /// </summary>
    private static void BackUp(string sourceDir, string backUpDirectory, int count)
    {
        if (!Directory.Exists(sourceDir))
        {
            return;
        }

        try
        {
            var name = Path.GetFileName(Path.GetDirectoryName(sourceDir));
            Directory.CreateDirectory(backUpDirectory);
            ZipFile.CreateFromDirectory(sourceDir, Path.Combine(backUpDirectory, $"{name}_{DateTime.Now:yyyyMMdd_HHmmss}.zip"));

            foreach (var oldArchive in Directory.GetFiles(backUpDirectory, $"{name}_*.zip").OrderByDescending(e => e).Skip(count))
            {
                File.Delete(oldArchive);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, $"Saves back up of {sourceDir} failed");
        }
    }
}
