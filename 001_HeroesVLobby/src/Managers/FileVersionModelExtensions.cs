using System.Collections.Generic;
using System.Linq;
using FileServiceContracts;
using HeroesVLobby.IoC;

namespace HeroesVLobby.Managers;

public static class FileVersionModelExtensions
{
    /// <summary>
    /// Of the language variants of one file, the one in the user's language, else the one without
    /// a language; null when there is neither.
    /// </summary>
    public static FileVersionModel SelectByLanguage(this List<FileVersionModel> fileVersions)
    {
        var language = KernelHelper.UserSettings.Language;
        return fileVersions.FirstOrDefault(e => e.LanguageTypeHasValue && e.LanguageType == language)
               ?? fileVersions.FirstOrDefault(e => !e.LanguageTypeHasValue);
    }
}
