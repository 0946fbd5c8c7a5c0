/*
 * Sidebar tab that switches the main window to the current game view.
 */
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.GameWindow;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class GameTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("CurrentGame");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/CURRENT_GAME");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => true;
    /// <summary>
    /// Online, this returns the shared IsGameInitialized prop itself, so the tab's enabled state
    /// follows it. Offline, it returns a new prop fixed at false, so the tab is disabled.
    /// </summary>
    public Prop<bool> IsEnabled => !ConnectionInformation.IsOfflineMode ? ConnectionInformation.IsGameInitialized : new Prop<bool>
    {
        Value = false
    };
    public void ExecuteOnClick() => KernelHelper.ChangeMainWindowView(KernelHelper.Get<GameWindowStore>());
}
