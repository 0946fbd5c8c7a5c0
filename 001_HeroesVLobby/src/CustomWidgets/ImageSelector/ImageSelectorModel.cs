using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Enums;
using HeroesVLobby.Configs.ImagePaths;
using HeroTypeEnum;

namespace HeroesVLobby.CustomWidgets.ImageSelector;

/// <summary>
/// One choice of an ImageSelector. Id is the number of the castle or hero; 0 (Unknown) is none.
/// Two models are equal when their Ids are, so a model built afresh finds its item in a list.
/// </summary>
public class ImageSelectorModel
{
    public int? Id { get; set; }

    public string Name { get; set; }

    public ImageSource Image { get; set; }

    public override bool Equals(object obj) => obj is ImageSelectorModel other && other.Id == Id;

    public override int GetHashCode() => Id.GetHashCode();
}

public static class ImageSelectorModelExtensions
{
    public static ImageSelectorModel ToImageSelectorModel(this CastleType castleType) =>
        Create((int)castleType, castleType.ToString(), CastleImagePaths.GetImagePath(castleType));

    public static ImageSelectorModel ToImageSelectorModel(this HeroType heroType) =>
        Create((int)heroType, heroType.ToString(), HeroImagePaths.GetImagePath(heroType));

    private static ImageSelectorModel Create(int id, string name, string imagePath) => new()
    {
        Id = id,
        Name = name,
        // A picture that is not on disk stays blank.
        Image = File.Exists(imagePath) ? new BitmapImage(new Uri(Path.GetFullPath(imagePath))) : null
    };
}
