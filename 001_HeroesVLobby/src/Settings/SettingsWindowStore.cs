using System.Collections.ObjectModel;
using System.Linq;
using Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Settings;

/// <summary>
/// The settings screen: the tabs TabsConfiguration builds, the selected one, and the saved game
/// version that the SettingsWindow's buttons read.
/// </summary>
public class SettingsWindowStore
{
    public SettingsWindowStore()
    {
        // Built once: the rows' controls are shared instances, so the tabs are never rebuilt.
        Tabs = TabsConfiguration.CreateTabs();
        SelectedTab = new Prop<TabListElement> { Value = Tabs.FirstOrDefault(e => e.IsSelected.Value) };
        SelectedVersion = new Prop<GameVersion?>();
        Refresh();
    }

    public ObservableCollection<TabListElement> Tabs { get; }

    public Prop<TabListElement> SelectedTab { get; }

    public Prop<GameVersion?> SelectedVersion { get; }

    /// <summary>
    /// Selects the given tab and deselects the others; null leaves none selected.
    /// </summary>
    public void ActivateTab(TabListElement tab)
    {
        foreach (var element in Tabs)
        {
            element.IsSelected.Value = element == tab;
        }

        SelectedTab.Value = tab;
    }

    /// <summary>
    /// Reads the saved game version again, after ModeSelector has set one up.
    /// </summary>
    public void Refresh()
    {
        SelectedVersion.Value = KernelHelper.UserSettings.GameVersion;
    }
}
