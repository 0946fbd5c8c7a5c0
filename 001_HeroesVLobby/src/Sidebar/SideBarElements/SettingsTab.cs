/*
 * Sidebar tab that switches the main window to the settings view, where the theme and language
 * selectors live. It is selectable and always enabled, including in offline mode.
 */
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.Settings;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class SettingsTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("Settings");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/SETTINGS");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => true;
    public Prop<bool> IsEnabled => new()
    {
        Value = true
    };
    public void ExecuteOnClick() => KernelHelper.ChangeMainWindowView(KernelHelper.Get<SettingsWindowStore>());
}
