/*
 * Sidebar tab that switches the main window to the profile view. It is enabled only outside
 * offline mode.
 */
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.ProfileWindow;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class ProfileTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("Profile");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/PROFILE");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => true;
    public Prop<bool> IsEnabled => new() { Value = !ConnectionInformation.IsOfflineMode };
    /// <summary>
    /// Runs before navigation on click, so the profile page is refreshed for the logged-in user's
    /// id and not for a profile opened earlier.
    /// </summary>
    public override void PreloadData() => KernelHelper.Get<ProfileWindowStore>().UpdatePage(ConnectionInformation.Id);
    public void ExecuteOnClick() => KernelHelper.ChangeMainWindowView(KernelHelper.Get<ProfileWindowStore>());
}
