using System;
using System.Globalization;
using System.Windows.Data;
using HeroesVLobby.CustomWidgets;

namespace HeroesVLobby.Converters;

/// <summary>
/// The icon of a game version. No icon set ships and no version has its own icon, so every version
/// gets the game's launch icon; the parameter (the icon's size) changes nothing.
/// </summary>
public class GameVersionIconConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return PackIconKind.Launch;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
