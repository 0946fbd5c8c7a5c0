/*
 * Works out which server files the client still needs for the user's selected game versions, then
 * rebuilds the shared list of playable versions. Unless updates are disabled in the app config,
 * CheckUpdates asks the file service for file versions and keeps the entry SelectByLanguage picks
 * for each file name and game version. It skips any file whose local copy exists and is at least
 * as new. It then refills ConnectionInformation.AvailableGameVersions and refreshes six stores,
 * returning the pending files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enums;
using FileServiceContracts;
using HeroesVLobby.Configs;
using HeroesVLobby.IoC;
using HeroesVLobby.LeaderboardWindow;
using HeroesVLobby.LobbyWindow.SearchTabs;
using HeroesVLobby.ProfileWindow;
using HeroesVLobby.Settings;
using HeroesVLobby.StatisticsWindow;

namespace HeroesVLobby.Managers;

public class GameVersionManager : IGameVersionManager
{
  public List<FileVersionModel> CheckUpdates()
  {
    var updates = new List<FileVersionModel>();
    var selectedGameVersions = KernelHelper.UserSettings.SelectedGameVersions;
    if (!KernelHelper.AppConfig.IsUpdateDisabled)
    {
      // Directories of the selected versions are sent too, because entries with a directory but no
      // game version are handled below.
      var gameVersionDirectories = ConnectionInformation.GameVersionConfigurations.Where(e => selectedGameVersions.Contains(e.Key))
                                                        .Select(e => e.Value.GameVersionDirectory)
                                                        .ToHashSet();
      var versionsRequest = new GetFileVersionsRequest { GameVersions            = { selectedGameVersions }, GameVersionDirectories = { gameVersionDirectories } };
      var versions        = KernelHelper.Get<FileService.FileServiceClient>().GetFileVersions(versionsRequest);
      var s               = KernelHelper.BinConfig;
      // One group per file name and game version can hold several entries; a null pick means the
      // file is left out.
      foreach (var fileVersions in versions.Models.GroupBy(e => (FileName: e.FileName, e.GameVersion)))
      {
        var fileVersion = fileVersions.ToList().SelectByLanguage();
        if (null != fileVersion)
        {
          var localFile = s.LocalFiles.GetValueOrDefault(fileVersion.Id);
          // A missing local record makes the comparison false, so the file is queued; a local
          // version equal to the server's is skipped only while the file still exists.
          if (localFile?.Version >= fileVersion.Version && File.Exists(localFile.FilePath)) continue;
          updates.Add(fileVersion);
        }
      }
    }

    // When updates are disabled, updates is empty, so every active selected version becomes
    // available.
    ConnectionInformation.AvailableGameVersions.Clear();
    var notUpdatedDirectories = updates.Where(e => !e.GameVersionHasValue && e.GameVersionDirectoryHasValue)
                                       .Select(e => e.GameVersionDirectory)
                                       .ToHashSet();
    var notUpdatedGameVersions = updates.Select(e => e.GameVersion)
                                        .ToHashSet();
    // A version is dropped if it has a pending file of its own or its directory has a pending
    // directory-wide file; DisplayNumber sets the list order.
    var gameVersions = ConnectionInformation.GameVersionConfigurations.Where(e => e.Value.IsActive && !notUpdatedDirectories.Contains(e.Value.GameVersionDirectory) && !notUpdatedGameVersions.Contains(e.Value.GameVersion))
                                            .OrderBy(e => e.Value.DisplayNumber)
                                            .Select(e => e.Key);
    foreach (var gameVersion in gameVersions)
    {
      if (selectedGameVersions.Contains(gameVersion))
      {
        ConnectionInformation.AvailableGameVersions.Add(gameVersion);
      }
    }

    // These refreshes come after the list is rebuilt, so each store reads the new available
    // versions.
    KernelHelper.Get<ModeSelector>()
                .Refresh();
    KernelHelper.Get<NormalSearchStore>()
                .Refresh();
    KernelHelper.Get<RankedSearchStore>()
                .Refresh();
    KernelHelper.Get<StatisticsWindowStore>()
                .Refresh();
    KernelHelper.Get<ProfileWindowStore>()
                .Refresh();
    KernelHelper.Get<LeaderboardWindowStore>()
                .Refresh();
    return updates;
  }
}
