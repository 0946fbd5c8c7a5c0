/*
 * Holds one row of the lobby's online-user list: the user's fixed identity fields, a bindable
 * status text that LobbyWindowStore rewrites, the raw status and game version used for sorting,
 * and the shared open-profile command.
 */
using System.Net.Sockets;
using System.Windows.Controls;
using Enums;
using HeroesVLobby.Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.LobbyWindow;

public class UserItemModel
{
    public UserItemModel(RelayCommand relayCommand)
    {
        OpenProfileCommand = relayCommand;
        Status = new Prop<string>();
    }

    public long UserId { get; set; }
    public string UserName { get; set; }
    public Prop<string> Status { get; set; }
    public UserStatus UserStatus { get; set; }
    public GameVersion GameVersion { get; set; }
    public UserType UserType { get; set; }
    public long? AvatarId { get; set; }
    public RelayCommand OpenProfileCommand { get; set; }
}
