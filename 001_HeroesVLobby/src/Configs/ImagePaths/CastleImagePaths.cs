using System;
using System.Collections.Generic;
using System.Linq;
using Enums;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Configs.ImagePaths;

/// <summary>
/// Castle pictures of the Assets folder, one per castle type: Assets\Castles\&lt;CastleType&gt;.png.
/// </summary>
public static class CastleImagePaths
{
    public static readonly Dictionary<CastleType, string> PathByCastleType = Enum.GetValues<CastleType>()
        .ToDictionary(e => e, e => $@"{PathHelper.AssetsDirectory}\Castles\{e}.png");

    public static string GetImagePath(CastleType castleType)
    {
        return PathByCastleType.GetValueOrDefault(castleType);
    }

    /// <summary>
    /// The castle type whose picture is at the path; the default castle type for any other path.
    /// </summary>
    public static CastleType GetCastleType(string imagePath)
    {
        return PathByCastleType.FirstOrDefault(e => e.Value == imagePath).Key;
    }
}
