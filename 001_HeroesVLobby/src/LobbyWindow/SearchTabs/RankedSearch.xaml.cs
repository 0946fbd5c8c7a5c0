/*
 * Backs the ranked search tab. The store keeps the directory, version and ranked queue mode
 * selections the view binds to, and restores them from saved user settings. Refresh loads the
 * ranked directory list and picks the saved directory or a default, then RefreshGameVersions loads
 * the ranked versions for it. Finding a game first refuses while a ranked restriction is still
 * running and shows when it ends. Otherwise it resets the game window, saves the choices, sends a
 * two-player ranked queue request and puts the lobby into searching state.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using HeroesVLobby.Configs;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.GameWindow;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using LobbyServiceContracts;
using GameVersion = Enums.GameVersion;
using GameVersionDirectory = Enums.GameVersionDirectory;
using MessageBox = System.Windows.MessageBox;

namespace HeroesVLobby.LobbyWindow.SearchTabs;

/// <summary>
///     Interaction logic for RankedSearch.xaml
/// </summary>
public partial class RankedSearch
{
    public RankedSearch()
    {
        InitializeComponent();
    }
}

public class RankedSearchStore
{
    public RankedSearchStore()
    {
        GameVersionDirectories = new ObservableCollection<GameVersionDirectory>();
        SelectedGameVersionDirectory = new Prop<GameVersionDirectory>();
        // Changing the directory reloads only the versions, because ranked has no player-count
        // list to rebuild.
        GameVersionDirectoryChangedCommand = new RelayCommand(_ => { RefreshGameVersions(); });

        GameVersions = new ObservableCollection<GameVersion>();
        SelectedGameVersion = new Prop<GameVersion?>();
        IsFindGameEnabled = new Prop<bool>();
        // The three queue modes are fixed here and never depend on the selected version.
        RankedQueueModes = new ObservableCollection<Enums.RankedQueueMode>
        {
            Enums.RankedQueueMode.One, Enums.RankedQueueMode.Two, Enums.RankedQueueMode.Four
        };
        // Without a saved mode, the selection starts at One.
        SelectedRankedQueueMode = new Prop<Enums.RankedQueueMode>
        {
            Value = KernelHelper.UserSettings.SearchTabSelection?.RankedQueueMode ?? Enums.RankedQueueMode.One
        };

        FindGameCommand = new RelayCommand(_ =>
        {
            // The restriction end is compared in UTC. It is converted to local time only for
            // display, in day.month.year hours:minutes:seconds form.
            if (ConnectionInformation.RankedRestrictionExpirationDate != null &&
                ConnectionInformation.RankedRestrictionExpirationDate > DateTime.UtcNow)
            {
                DialogManager.Error(
                    "Error",
                    AppLocalization.ClientQueryString("CLIENT/LOBBY_WINDOW/RANKED_RESTRICTION",
                        ConnectionInformation.RankedRestrictionExpirationDate.Value.ToLocalTime()
                            .ToString("dd.MM.yyyy HH:mm:ss")),
                    NativeDialogButtons.Accept);
                // Returns before anything is reset, saved or sent.
                return;
            }
            
            KernelHelper.Get<GameWindowStore>().ResetGameWindow();

            KernelHelper.UpdateUserSettings(userSettings =>
            {
                // Only search type, directory, version and queue mode are written. Any saved
                // player count and tag stay as they were and are reused by the normal tab.
                userSettings.SearchTabSelection ??= new SearchTabSelection();
                userSettings.SearchTabSelection.SearchType = Enums.SearchType.Ranked;
                userSettings.SearchTabSelection.GameVersionDirectory = SelectedGameVersionDirectory.Value;
                userSettings.SearchTabSelection.GameVersion = SelectedGameVersion.Value.GetValueOrDefault();
                userSettings.SearchTabSelection.RankedQueueMode = SelectedRankedQueueMode.Value;
            });

            // Ranked requests always ask for two players and carry no tag.
            KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage
            {
                QueueRequest = new QueueRequest
                {
                    GameVersion = SelectedGameVersion.Value.GetValueOrDefault(),
                    SearchType = Enums.SearchType.Ranked,
                    AmountOfPlayers = global::Enums.AmountOfPlayers.Two,
                    RankedQueueMode = SelectedRankedQueueMode.Value,
                }
            });
            KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(true);
        }, _ => SelectedGameVersion?.Value != null && SelectedRankedQueueMode?.Value != null);
    }

    public Prop<bool> IsFindGameEnabled { get; set; }
    public ObservableCollection<GameVersionDirectory> GameVersionDirectories { get; set; }
    public Prop<GameVersionDirectory> SelectedGameVersionDirectory { get; set; }
    public RelayCommand GameVersionDirectoryChangedCommand { get; set; }
    public ObservableCollection<GameVersion> GameVersions { get; set; }
    public Prop<GameVersion?> SelectedGameVersion { get; set; }
    public ObservableCollection<Enums.RankedQueueMode> RankedQueueModes { get; set; }
    public Prop<Enums.RankedQueueMode> SelectedRankedQueueMode { get; set; }
    public RelayCommand FindGameCommand { get; set; }

    /// <summary>
    /// Must run before the lists are shown, because the constructor leaves the directory and
    /// version lists empty.
    /// </summary>
    public void Refresh()
    {
        CollectionHelpers.RefreshRankedGameVersionDirectories(GameVersionDirectories);
        GameVersionDirectory? savedGameVersionDirectory =
            KernelHelper.UserSettings.SearchTabSelection?.GameVersionDirectory;
        // A saved directory missing from the ranked list falls back to EnglishSod.
        SelectedGameVersionDirectory.Value =
            savedGameVersionDirectory.HasValue && GameVersionDirectories.Contains(savedGameVersionDirectory.Value)
                ? savedGameVersionDirectory.Value
                : GameVersionDirectory.EnglishSod;

        RefreshGameVersions();
    }

    private void RefreshGameVersions()
    {
        CollectionHelpers.RefreshRankedGameVersions(GameVersions, SelectedGameVersionDirectory.Value);
        GameVersion? savedGameVersion = KernelHelper.UserSettings.SearchTabSelection?.GameVersion;
        // Keeps the saved version only if the ranked list for this directory contains it;
        // otherwise the first listed version is taken.
        SelectedGameVersion.Value = savedGameVersion.HasValue && GameVersions.Contains(savedGameVersion.Value)
            ? savedGameVersion
            : GameVersions.FirstOrDefault();
    }
}
