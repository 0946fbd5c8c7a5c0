/*
 * This sidebar entry opens the lobby website through explorer and does not change the main view.
 * It is never selectable and always enabled, so SideBarManager runs its click but keeps the
 * current selection.
 */
using System.Diagnostics;
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class SkeelWheelTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("WebsiteIcon");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/SITE");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => false;
    public Prop<bool> IsEnabled => new()
    {
        Value = true
    };
    public void ExecuteOnClick() => Process.Start("explorer", "https://lobby.example");
}
