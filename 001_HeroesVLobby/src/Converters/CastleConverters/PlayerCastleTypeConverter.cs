/*
 * Multi-value WPF converter that picks a player's picture and loads it as a BitmapImage. GetPath
 * tries, in order, a known hero image, then a known castle image, then the online user's avatar
 * looked up through LobbyWindowStore. It falls back to the random-castle image when no id is
 * bound, and to the unknown-hero image otherwise. Convert returns null when the chosen path is not
 * an existing file or not a valid URI.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Enums;
using HeroesVLobby.Configs.ImagePaths;
using HeroesVLobby.IoC;
using HeroesVLobby.LobbyWindow;
using HeroTypeEnum;

namespace HeroesVLobby.Converters.CastleConverters;

public class PlayerCastleTypeConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var path = GetPath(values);

        if (!File.Exists(path) || !Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out var uri))
        {
            return null;
        }

        return new BitmapImage(uri);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    private static string GetPath(object[] values)
    {
        CastleType? castleType = null;
        HeroType? heroType = null;
        long? id = null;

        // Values are read by position as castle, hero and id, and an `as` cast of the wrong type
        // gives null. With one or no bound value all three stay null, so the random-castle image
        // is returned.
        if (values.Length > 1)
        {
            castleType = values[0] as CastleType?;
            heroType = values[1] as HeroType?;
            id = values[2] as long?;
        }

        if (heroType.HasValue && heroType.Value != HeroType.Unknown &&
            HeroImagePaths.HeroPathsByType.TryGetValue(heroType.Value, out var heroImagePath))
        {
            return heroImagePath;
        }

        if (castleType.HasValue &&
            castleType.Value != CastleType.Undefined &&
            CastleImagePaths.PathByCastleType.TryGetValue(castleType.Value, out var castleImagePath))
        {
            return castleImagePath;
        }

        if (!id.HasValue || !long.TryParse(id.ToString(), out var userId))
        {
            return CastleImagePaths.GetImagePath(CastleType.Random);
        }

        var lobbyWindowStore = KernelHelper.Get<LobbyWindowStore>();
        lobbyWindowStore.OnlineUsersById.TryGetValue(userId, out var userItemModel);

        // This matches a found user whose AvatarId is non-null. A user missing from
        // OnlineUsersById leaves userItemModel null, so control falls through to the unknown-hero
        // image.
        if (userItemModel is {AvatarId: { }})
        {
            if(AvatarImagePaths.AvatarsById.TryGetValue(userItemModel.AvatarId.Value, out var avatarImagePath))
            {
                return avatarImagePath;
            }
        }

        return HeroImagePaths.GetImagePath(HeroType.Unknown);
    }
}
