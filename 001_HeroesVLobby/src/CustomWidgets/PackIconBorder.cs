using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// The place of an icon. No icon set ships, so it draws nothing but its own border and background.
/// </summary>
public class PackIconBorder : Border
{
    public static readonly DependencyProperty PackIconKindProperty =
        DependencyProperty.Register(nameof(PackIconKind), typeof(PackIconKind), typeof(PackIconBorder));

    public PackIconKind PackIconKind
    {
        get => (PackIconKind)GetValue(PackIconKindProperty);
        set => SetValue(PackIconKindProperty, value);
    }
}
