using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using LobbyServiceContracts;
using GameVersion = Enums.GameVersion;
using GameVersionDirectory = Enums.GameVersionDirectory;

namespace HeroesVLobby.LeaderboardWindow;

/// <summary>
/// The leaderboard screen: its rows for the chosen game version, asked from the server, and the
/// user's own row. Each filter list starts with the empty choice; the empty version asks the
/// server with no version set.
/// </summary>
public class LeaderboardWindowStore
{
    private readonly LobbyService.LobbyServiceClient lobbyClient;

    public LeaderboardWindowStore(LobbyService.LobbyServiceClient lobbyClient)
    {
        this.lobbyClient = lobbyClient;
        // A directory choice refills the versions; the version selected then reloads the rows.
        GameVersionDirectoryChangedCommand = new RelayCommand(_ => RefreshGameVersions());
        // A cleared list selects nothing, which asks for nothing.
        GameVersionChangedCommand = new RelayCommand(_ => Preload(), e => e != null);
    }

    public ObservableCollection<LeaderboardItem> Items { get; } = new();
    public Prop<LeaderboardItem> CurrentUser { get; } = new();
    public ObservableCollection<object> GameVersionDirectories { get; } = new();
    public Prop<object> SelectedGameVersionDirectory { get; } = new();
    public RelayCommand GameVersionDirectoryChangedCommand { get; }
    public ObservableCollection<object> GameVersions { get; } = new();
    public Prop<object> SelectedGameVersion { get; } = new();
    public RelayCommand GameVersionChangedCommand { get; }

    /// <summary>
    /// Asks for the leaderboard of the selected version and shows it when it comes. A failed call is
    /// shown in an error dialog and leaves the rows as they were.
    /// </summary>
    public void Preload()
    {
        _ = Load();
    }

    /// <summary>
    /// Rebuilds the filters from the available versions, keeping each choice that is still offered.
    /// </summary>
    public void Refresh()
    {
        var directory = SelectedGameVersionDirectory.Value;
        GameVersionDirectories.RefreshGameVersionDirectories();
        SelectedGameVersionDirectory.Value = directory != null && GameVersionDirectories.Contains(directory) ? directory : KernelHelper.NullItem;
        RefreshGameVersions();
    }

    private void RefreshGameVersions()
    {
        var gameVersion = SelectedGameVersion.Value;
        GameVersions.RefreshGameVersions(SelectedGameVersionDirectory.Value as GameVersionDirectory?);
        SelectedGameVersion.Value = gameVersion != null && GameVersions.Contains(gameVersion) ? gameVersion : GameVersions.FirstOrDefault();
    }

    private async Task Load()
    {
        try
        {
            var request = new LeaderboardRequest { GameVersion = SelectedGameVersion.Value as GameVersion? ?? default };
            var response = await lobbyClient.GetLeaderboardAsync(request, ConnectionInformation.AuthHeader);

            // Back on the UI thread, which called Preload.
            Items.Clear();
            foreach (var user in response.Users)
            {
                Items.Add(user.ToLeaderboardItem(user.UserId == ConnectionInformation.Id));
            }

            CurrentUser.Value = response.CurrentUser?.ToLeaderboardItem(true);
        }
        catch (RpcException ex)
        {
            DialogManager.Error("Error", ex.Status.Detail, NativeDialogButtons.Accept);
        }
    }
}
