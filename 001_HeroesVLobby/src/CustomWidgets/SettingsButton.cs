using System.Windows.Controls;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// The button of a settings row; a click runs the row's action. Its icon is blank.
/// </summary>
public class SettingsButton : Button
{
    public SettingsButton(Action onClick)
    {
        Width = 40;
        Click += (_, _) => onClick();
    }
}
