/*
 * Two-way WPF converter between a CastlePair and the image path of its second castle. Forward, a
 * null pair gives null. Backward, a path string is mapped to a castle type by
 * CastleImagePaths.GetCastleType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DraftModels;
using HeroesVLobby.Configs.ImagePaths;
using HOMM5.Localization;

namespace HeroesVLobby.Converters.CastleConverters
{
    public class SecondCastleTypeConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var castlePair = (CastlePair)value;

            if (castlePair == null)
            {
                return null;
            }
            else
            {
                return CastleImagePaths.GetImagePath(castlePair.SecondCastle);
            }
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value throws on this cast, while null returns null before the lookup.
            var imagePath = (string)value;

            if (imagePath == null)
            {
                return null;
            }

            return CastleImagePaths.GetCastleType(imagePath);
        }
    }
}
