using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Extensions;

/// <summary>
/// Icons kept as application resources (ImageSource) under their names. A missing icon is null,
/// so it shows blank.
/// </summary>
public static class Resources
{
    public static ImageSource Icon(string name)
    {
        return ResorcesHelper.GetResource<ImageSource>(name);
    }
}

/// <summary>
/// Pictures compiled into the client as Resource items, by their path inside the project, e.g.
/// "/Resources/Images/Creatures/x.png". A missing picture is null, so it shows blank.
/// </summary>
public static class ResourceProvider
{
    public static ImageSource Resource(string path)
    {
        try
        {
            return new BitmapImage(new Uri("pack://application:,,," + path));
        }
        catch (Exception)
        {
            return null;
        }
    }
}
