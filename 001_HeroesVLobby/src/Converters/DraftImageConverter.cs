using System;
using System.Globalization;
using System.Windows.Data;
using HeroesVLobby.CustomWidgets.ImageSelector;

namespace HeroesVLobby.Converters;

/// <summary>
/// The picture of a castle (Enums.CastleType) or a hero (HeroTypeEnum.HeroType), for the draft
/// pages; blank when the picture is not on disk.
/// </summary>
public class DraftImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value switch
        {
            global::Enums.CastleType castleType => castleType.ToImageSelectorModel().Image,
            HeroTypeEnum.HeroType heroType => heroType.ToImageSelectorModel().Image,
            _ => null
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
