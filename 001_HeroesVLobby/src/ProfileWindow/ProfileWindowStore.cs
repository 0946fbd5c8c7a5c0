using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Grpc.Core;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.LeaderboardWindow;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using LobbyServiceContracts;

namespace HeroesVLobby.ProfileWindow;

/// <summary>
/// The profile screen: one user's name and standings, asked from the server.
/// </summary>
public class ProfileWindowStore
{
    private readonly LobbyService.LobbyServiceClient lobbyClient;
    private long? userId;

    public ProfileWindowStore(LobbyService.LobbyServiceClient lobbyClient)
    {
        this.lobbyClient = lobbyClient;
    }

    public Prop<string> UserName { get; } = new();
    public ObservableCollection<LeaderboardItem> Ratings { get; } = new();

    /// <summary>
    /// Shows the given user: the page empties at once and fills when the server answers. A failed
    /// call is shown in an error dialog.
    /// </summary>
    public void UpdatePage(long userId)
    {
        this.userId = userId;
        UserName.Value = null;
        Ratings.Clear();
        _ = Load(userId);
    }

    /// <summary>
    /// Loads the shown user again; nothing before a user was shown.
    /// </summary>
    public void Refresh()
    {
        if (userId.HasValue)
        {
            UpdatePage(userId.Value);
        }
    }

    private async Task Load(long id)
    {
        try
        {
            var response = await lobbyClient.GetProfileAsync(new ProfileRequest { UserId = id }, ConnectionInformation.AuthHeader);
            // A later UpdatePage has asked for another user meanwhile.
            if (id != userId)
            {
                return;
            }

            var isCurrentUser = id == ConnectionInformation.Id;
            foreach (var rating in response.Ratings)
            {
                Ratings.Add(rating.ToLeaderboardItem(isCurrentUser));
            }

            UserName.Value = response.UserName;
        }
        catch (RpcException ex)
        {
            DialogManager.Error("Error", ex.Status.Detail, NativeDialogButtons.Accept);
        }
    }
}
