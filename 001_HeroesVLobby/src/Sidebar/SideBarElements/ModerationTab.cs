/*
 * Sidebar tab that opens the moderation view. It appears only when SetDefaultMenu finds a super
 * admin or moderator, and once shown it is always enabled and selectable.
 */
using System.Windows.Media;
using HeroesVLobby.AdminWindows;
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class ModerationTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("ModerationIcon");

    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/MODERATION");
    public Prop<bool> IsSelected { get; set; } = new();

    public bool IsSelectable => true;

    public Prop<bool> IsEnabled => new()
    {
        Value = true
    };

    public void ExecuteOnClick()
    {
        KernelHelper.ChangeMainWindowView(KernelHelper.Get<ModerationWindowStore>());
    }
}
