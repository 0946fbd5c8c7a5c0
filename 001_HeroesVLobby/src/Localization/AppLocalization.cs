using System;
using System.Collections.Generic;
using System.IO;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using Newtonsoft.Json;

namespace HOMM5.Localization;

/// <summary>
/// The client's texts, one JSON file of key/text pairs per language in the Localization folder
/// (English.json, French.json...). The language is read once, at the first text asked for; a
/// change applies after a restart.
/// </summary>
public static class AppLocalization
{
    private const string defaultLanguage = "English";

    private static readonly Lazy<Dictionary<string, string>> texts =
        new(() => Load(PathHelper.GetClientPathFor("Localization"), KernelHelper.UserSettings.Language.ToString()));

    /// <summary>
    /// The text of a key, with {0}, {1}... replaced by the arguments. An unknown key returns the
    /// key itself.
    /// </summary>
    public static string ClientQueryString(string key, params object[] args)
    {
        if (!texts.Value.TryGetValue(key, out var text))
        {
            return key;
        }

        return args.Length == 0 ? text : string.Format(text, args);
    }

    /// <summary>
    /// The English texts, overlaid by the texts of the language when it has a file, so a text the
    /// language lacks reads in English.
    /// </summary>
    private static Dictionary<string, string> Load(string directory, string language)
    {
        var result = Read(Path.Combine(directory, defaultLanguage + ".json"));
        if (language != defaultLanguage)
        {
            foreach (var (key, text) in Read(Path.Combine(directory, language + ".json")))
            {
                result[key] = text;
            }
        }

        return result;
    }

    private static Dictionary<string, string> Read(string path)
    {
        return File.Exists(path)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();
    }
}
