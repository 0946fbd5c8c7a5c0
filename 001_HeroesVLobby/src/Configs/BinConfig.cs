/*
 * Two plain state classes: BinConfig keeps setup flags, a map of LocalFileInfo keyed by long, and
 * a set of strings to delete. Both collections start empty, not null, unless a caller assigns
 * null.
 */
using System.Collections.Generic;
using Enums;

namespace HeroesVLobby.Configs;

public class BinConfig
{
    public bool IsCertificateInstalled { get; set; }

    public bool IsVpnConfigured { get; set; }

    public bool IsBinRefreshed { get; set; }

    public Dictionary<long, LocalFileInfo> LocalFiles { get; set; } = new();

    public HashSet<string> FilesToDelete { get; set; } = new();
}

public class LocalFileInfo
{
    public long Version { get; set; }

    public string FilePath { get; set; }

    public string GameFilePath { get; set; }

    public string FileName { get; set; }

    public FolderType FolderType { get; set; }

    /// <summary>
    /// These three nullable properties stay null unless set, so readers must check HasValue first.
    /// </summary>
    public GameVersionDirectory? GameVersionDirectory { get; set; }

    public GameVersion? GameVersion { get; set; }

    public LanguageType? LanguageType { get; set; }
}
