/*
 * Sidebar tab that switches the main window to the statistics view. It is enabled only outside
 * offline mode.
 */
using System.Windows.Media;
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.StatisticsWindow;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.Sidebar.SideBarElements;

internal class StatisticsTab : SideBarElementBase, ISideBarElement
{
    public ImageSource Icon => Resources.Icon("StatsIcon");
    public string Text => AppLocalization.ClientQueryString("CLIENT/SIDE_BAR/STATISTICS");
    public Prop<bool> IsSelected { get; set; } = new();
    public bool IsSelectable => true;
    public Prop<bool> IsEnabled => new() { Value = !ConnectionInformation.IsOfflineMode };
    /// <summary>
    /// SideBarElement calls this before navigating, so loading the statistics store starts before
    /// ExecuteOnClick swaps the view.
    /// </summary>
    public override void PreloadData() => KernelHelper.Get<StatisticsWindowStore>().Preload();
    public void ExecuteOnClick() => KernelHelper.ChangeMainWindowView(KernelHelper.Get<StatisticsWindowStore>());
}
