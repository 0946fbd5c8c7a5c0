using System.Collections.Generic;
using System.Linq;
using Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;

namespace HeroesVLobby.Configs;

public static class BinConfigExtensions
{
    /// <summary>
    /// The downloaded files to copy into the game folder for a version: the files of that version
    /// and the files of its whole directory. Of the language variants of one file, the user's
    /// language is taken, else the variant without a language; other languages are left out.
    /// </summary>
    public static IEnumerable<LocalFileInfo> GetFilesToSetup(this BinConfig binConfig, GameVersion gameVersion)
    {
        var language = KernelHelper.UserSettings.Language;
        var directory = ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(gameVersion)?.GameVersionDirectory
                        ?? binConfig.LocalFiles.Values.FirstOrDefault(e => e.GameVersion == gameVersion && e.GameVersionDirectory != null)?.GameVersionDirectory;

        return binConfig.LocalFiles.Values
            .Where(e => e.GameVersion == gameVersion || e.GameVersion == null && e.GameVersionDirectory != null && e.GameVersionDirectory == directory)
            .Where(e => e.LanguageType == null || e.LanguageType == language)
            .GroupBy(e => (e.FileName, e.GameVersion))
            .Select(e => e.FirstOrDefault(file => file.LanguageType == language) ?? e.First())
            .ToList();
    }
}
