/*
 * One-way WPF converter that turns a CastlePair into the image path of its first castle through
 * CastleImagePaths.GetImagePath. A null pair gives null, and converting back always gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DraftModels;
using HeroesVLobby.Configs.ImagePaths;

namespace HeroesVLobby.Converters.CastleConverters
{
    public class FirstCastleTypeConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is a direct cast, so a non-null value of another type throws
            // InvalidCastException before the null check is reached.
            var castlePair = (CastlePair)value;

            if (castlePair == null)
            {
                return null;
            }
            else
            {
                return CastleImagePaths.GetImagePath(castlePair.FirstCastle);
            }
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
