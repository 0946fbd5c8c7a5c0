using System;
using System.Globalization;
using System.Windows.Data;
using HeroesVLobby.Extensions;

namespace HeroesVLobby.Converters;

/// <summary>
/// A game version's name in words ("Rising Tide"); empty when no version is selected.
/// </summary>
public class GameVersionDropDownTitleConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is global::Enums.GameVersion gameVersion ? gameVersion.GetFullName() : string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
