using System.Text.RegularExpressions;
using Enums;

namespace HeroesVLobby.Extensions;

public static class GameVersionExtensions
{
    /// <summary>
    /// The version's name as it is, e.g. "RisingTide".
    /// </summary>
    public static string GetShortName(this GameVersion gameVersion)
    {
        return gameVersion.ToString();
    }

    /// <summary>
    /// The version's name split into words, e.g. "Rising Tide".
    /// </summary>
    public static string GetFullName(this GameVersion gameVersion)
    {
        return Regex.Replace(gameVersion.ToString(), "(?<=[a-z])(?=[A-Z0-9])", " ");
    }
}
