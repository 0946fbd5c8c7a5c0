using System.Collections.Generic;
using Enums;
using HeroesVLobby.Enums;

namespace HeroesVLobby.Configs;

/// <summary>
/// The user's choices, kept in usersettings.json beside the client and written on each save.
/// </summary>
public class UserSettings
{
    public string GameDirectoryPath { get; set; }

    public GameVersion GameVersion { get; set; }

    public LanguageType Language { get; set; } = LanguageType.English;

    public ColorTheme ColorTheme { get; set; }

    public bool IsVpnDisabled { get; set; }

    public bool IsWideScreenMode { get; set; }

    /// <summary>
    /// Versions whose files the user downloads. A set, so adding a version twice keeps one.
    /// </summary>
    public HashSet<GameVersion> SelectedGameVersions { get; set; } = new();

    /// <summary>
    /// Match sound volume from 0 to 100. Null until the user moves the slider; readers then use 50.
    /// </summary>
    public long? Volume { get; set; }

    public GameVersion ChatTab { get; set; }

    /// <summary>
    /// The last search the user started. Null until the first search.
    /// </summary>
    public SearchTabSelection SearchTabSelection { get; set; }

    public bool IsResultReportPreviewNeverShowAgain { get; set; }
}
