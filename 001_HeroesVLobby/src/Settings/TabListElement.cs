using System.Collections.Generic;
using System.Windows;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Settings;

/// <summary>
/// A tab of the settings, shown by TabListItem, with its rows.
/// </summary>
public class TabListElement
{
    public Prop<bool> IsSelected { get; set; } = new();

    public string Title { get; set; }

    public string TooltipText { get; set; }

    public object Icon { get; set; }

    public List<SettingElement> SettingsElements { get; set; } = new();
}

/// <summary>
/// A row of a settings tab, shown by SettingElementRow: a title, a description and the control
/// that changes the setting.
/// </summary>
public class SettingElement
{
    public string Text { get; set; }

    public string Description { get; set; }

    public FrameworkElement InternalControl { get; set; }
}
