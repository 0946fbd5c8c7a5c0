/*
 * Sidebar tab that switches the main window to the lobby view. It is selectable and enabled only
 * outside offline mode.
 */
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.LobbyWindow;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class LobbyTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("Lobby");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/LOBBY");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => true;
    /// <summary>
    /// A new prop is built on every read from the offline flag at that moment.
    /// </summary>
    public Prop<bool> IsEnabled => new() { Value = !ConnectionInformation.IsOfflineMode };
    public void ExecuteOnClick() => KernelHelper.ChangeMainWindowView(KernelHelper.Get<LobbyWindowStore>());
}
