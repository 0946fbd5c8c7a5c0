/*
 * Backs the normal search tab. The store holds the directory, version, player-count and tag
 * selections the view binds to, restores them from saved user settings, and starts a queue search.
 * Refresh fills the directory list and picks a directory, RefreshGameVersions then fills that
 * directory's versions and picks one, and FillAmountOfPlayers rebuilds the player counts that
 * version allows. Finding a game resets the game window, saves the current choices, sends a queue
 * request over the gRPC connection and puts the lobby into searching state.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using HeroesVLobby.Configs;
using HeroesVLobby.GameWindow;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using LobbyServiceContracts;
using AmountOfPlayers = Enums.AmountOfPlayers;
using GameVersion = Enums.GameVersion;
using GameVersionDirectory = Enums.GameVersionDirectory;
using MessageBox = System.Windows.MessageBox;

namespace HeroesVLobby.LobbyWindow.SearchTabs;

/// <summary>
///     Interaction logic for NormalSearch.xaml
/// </summary>
public partial class NormalSearch
{
    public NormalSearch()
    {
        InitializeComponent();
    }
}

public class NormalSearchStore
{
    public NormalSearchStore()
    {
        // The selector starts disabled and is only enabled once FillAmountOfPlayers finds more
        // than one allowed count.
        IsAmountOfPlayersSelectorEnabled = new Prop<bool> { Value = false };

        // FillAmountOfPlayers keeps the saved count where the chosen version allows it.
        SelectedAmountOfPlayers = new Prop<AmountOfPlayers?>
            { Value = KernelHelper.UserSettings.SearchTabSelection?.AmountOfPlayers };
        GameVersionDirectories = new ObservableCollection<GameVersionDirectory>();
        SelectedGameVersionDirectory = new Prop<GameVersionDirectory>();
        // Changing the directory reloads its versions and, through RefreshGameVersions, the player
        // counts as well.
        GameVersionDirectoryChangedCommand = new RelayCommand(_ => { RefreshGameVersions(); });
        GameVersions = new ObservableCollection<GameVersion>();
        SelectedGameVersion = new Prop<GameVersion?>();
        IsFindGameEnabled = new Prop<bool>();
        AmountOfPlayers = new ObservableCollection<AmountOfPlayers>();
        Tag = new Prop<string> { Value = KernelHelper.UserSettings.SearchTabSelection?.Tag };

        // The second lambda is the can-execute check, which holds only while a version is
        // selected.
        FindGameCommand = new RelayCommand(_ =>
        {
            KernelHelper.Get<GameWindowStore>().ResetGameWindow();

            KernelHelper.UpdateUserSettings(userSettings =>
            {
                // Creates the selection on first use, so a user with no saved search still gets
                // one stored.
                userSettings.SearchTabSelection ??= new SearchTabSelection();
                userSettings.SearchTabSelection.SearchType = Enums.SearchType.Normal;
                userSettings.SearchTabSelection.GameVersionDirectory = SelectedGameVersionDirectory.Value;
                userSettings.SearchTabSelection.GameVersion = SelectedGameVersion.Value.GetValueOrDefault();
                // A missing player count is saved and sent as Two.
                userSettings.SearchTabSelection.AmountOfPlayers =
                    SelectedAmountOfPlayers.Value.GetValueOrDefault(global::Enums.AmountOfPlayers.Two);
                // A null tag is saved and sent as an empty string.
                userSettings.SearchTabSelection.Tag = Tag.Value ?? string.Empty;
            });

            // The request repeats the values that were just saved, so the stored selection matches
            // what was queued.
            KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage
            {
                QueueRequest = new QueueRequest
                {
                    GameVersion = SelectedGameVersion.Value.GetValueOrDefault(),
                    SearchType = Enums.SearchType.Normal,
                    Tag = Tag.Value ?? string.Empty,
                    AmountOfPlayers = SelectedAmountOfPlayers.Value.GetValueOrDefault(global::Enums.AmountOfPlayers.Two)
                }
            });
            // Switches the lobby into searching state straight after sending, without waiting for
            // a reply.
            KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(true);
        }, _ => SelectedGameVersion?.Value != null);

        // Picking a version rebuilds the allowed player counts.
        GameVersionChangedCommand = new RelayCommand(_ => FillAmountOfPlayers());
    }

    public Prop<bool> IsFindGameEnabled { get; set; }
    public ObservableCollection<GameVersionDirectory> GameVersionDirectories { get; set; }
    public Prop<GameVersionDirectory> SelectedGameVersionDirectory { get; set; }
    public RelayCommand GameVersionDirectoryChangedCommand { get; set; }
    public ObservableCollection<GameVersion> GameVersions { get; set; }
    public Prop<GameVersion?> SelectedGameVersion { get; set; }
    public Prop<bool> IsAmountOfPlayersSelectorEnabled { get; set; }
    public ObservableCollection<AmountOfPlayers> AmountOfPlayers { get; set; }
    public Prop<AmountOfPlayers?> SelectedAmountOfPlayers { get; set; }
    public RelayCommand GameVersionChangedCommand { get; set; }
    public RelayCommand FindGameCommand { get; set; }
    public Prop<string> Tag { get; set; }

    /// <summary>
    /// Does nothing when no version is selected, and the previous list is kept. The listed versions
    /// allow 2, 3 or 4 players and every other version allows only 2. The saved count is kept if
    /// allowed, otherwise the first one is taken. The selector is enabled only when there is more
    /// than one choice.
    /// </summary>
    private void FillAmountOfPlayers()
    {
        // The version may still be empty before Refresh has run.
        if (!SelectedGameVersion.Value.HasValue)
        {
            return;
        }

        GameVersion gameVersion = SelectedGameVersion.Value.Value;

        // Cleared first so that counts from the previous version do not remain.
        AmountOfPlayers.Clear();
        if (gameVersion is GameVersion.HotaBeta or GameVersion.Horn or GameVersion.HotaStable or GameVersion.AbsoluteHota
            or GameVersion.HotaStable5XX or GameVersion.HotaBeta5XX)
        {
            AmountOfPlayers.Add(global::Enums.AmountOfPlayers.Two);
            AmountOfPlayers.Add(global::Enums.AmountOfPlayers.Three);
            AmountOfPlayers.Add(global::Enums.AmountOfPlayers.Four);
        }
        else
        {
            AmountOfPlayers.Add(global::Enums.AmountOfPlayers.Two);
        }

        IsAmountOfPlayersSelectorEnabled.Value = AmountOfPlayers.Count > 1;
        AmountOfPlayers? savedAmountOfPlayers = KernelHelper.UserSettings.SearchTabSelection?.AmountOfPlayers;
        // Example: the saved count is Four but the version allows only Two, so Two is chosen. The
        // list always holds at least Two, so FirstOrDefault here always returns a real count.
        SelectedAmountOfPlayers.Value = savedAmountOfPlayers.HasValue && AmountOfPlayers.Contains(savedAmountOfPlayers.Value)
            ? savedAmountOfPlayers
            : AmountOfPlayers.FirstOrDefault();
    }

    /// <summary>
    /// Must run before the lists are shown, because the constructor leaves the directory and
    /// version lists empty.
    /// </summary>
    public void Refresh()
    {
        CollectionHelpers.RefreshGameVersionDirectories(GameVersionDirectories);
        GameVersionDirectory? savedGameVersionDirectory =
            KernelHelper.UserSettings.SearchTabSelection?.GameVersionDirectory;
        // A saved directory that is not in the refreshed list falls back to EnglishSod.
        SelectedGameVersionDirectory.Value =
            savedGameVersionDirectory.HasValue && GameVersionDirectories.Contains(savedGameVersionDirectory.Value)
                ? savedGameVersionDirectory.Value
                : GameVersionDirectory.EnglishSod;

        RefreshGameVersions();
    }

    private void RefreshGameVersions()
    {
        CollectionHelpers.RefreshGameVersions(GameVersions, SelectedGameVersionDirectory.Value);
        GameVersion? savedGameVersion = KernelHelper.UserSettings.SearchTabSelection?.GameVersion;
        // Keeps the saved version only if the chosen directory offers it; otherwise the first
        // listed version is taken.
        SelectedGameVersion.Value = savedGameVersion.HasValue && GameVersions.Contains(savedGameVersion.Value)
            ? savedGameVersion
            : GameVersions.FirstOrDefault();

        // Runs last so the player counts follow the version that was just selected.
        FillAmountOfPlayers();
    }
}
