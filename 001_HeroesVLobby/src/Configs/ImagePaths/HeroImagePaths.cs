using System;
using System.Collections.Generic;
using System.Linq;
using HeroTypeEnum;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Configs.ImagePaths;

/// <summary>
/// Hero pictures of the Assets folder, one per hero type: Assets\Heroes\&lt;HeroType&gt;.png. The
/// picture of the default hero type stands for an unknown hero.
/// </summary>
public static class HeroImagePaths
{
    public static readonly Dictionary<HeroType, string> HeroPathsByType = Enum.GetValues<HeroType>()
        .ToDictionary(e => e, e => $@"{PathHelper.AssetsDirectory}\Heroes\{e}.png");

    public static string GetImagePath(HeroType heroType)
    {
        return HeroPathsByType.GetValueOrDefault(heroType) ?? HeroPathsByType[default];
    }
}
