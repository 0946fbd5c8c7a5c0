using System;
using System.Globalization;
using System.Windows.Data;

namespace HeroesVLobby.Converters;

/// <summary>
/// Hands the selected game version (a GameVersion?) to the drop-down's item panel and back; any
/// other value goes back as no version.
/// </summary>
public class GameVersionDropDownSelectedValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value as global::Enums.GameVersion?;
    }
}
