using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Enums;
using HeroTypeEnum;

namespace HOMM5Service.Contracts.Extensions;

public static class CastleTypeExtensions
{
    /// <summary>
    /// The castles a player can play, in CastleType order.
    /// </summary>
    public static IReadOnlyList<CastleType> AllCastleTypes { get; } = new[]
    {
        CastleType.Humans, CastleType.Inferno, CastleType.Necropolis, CastleType.Elves,
        CastleType.Liga, CastleType.Mages, CastleType.Dwarfs, CastleType.Horde
    };

    /// <summary>
    /// The castle's heroes outside the campaigns (numbers n01 to n49, n = the castle's number).
    /// </summary>
    public static List<HeroType> GetHeroTypes(this CastleType castleType) => HeroesOf(castleType, false);

    /// <summary>
    /// The castle's campaign heroes (numbers n50 to n99).
    /// </summary>
    public static List<HeroType> GetCampaignHeroTypes(this CastleType castleType) => HeroesOf(castleType, true);

    private static List<HeroType> HeroesOf(CastleType castleType, bool campaign) =>
        Enum.GetValues<HeroType>()
            .Where(e => e != HeroType.Unknown && (int) e / 100 == (int) castleType && (int) e % 100 >= 50 == campaign)
            .ToList();
}

public static class HeroTypeExtensions
{
    /// <summary>
    /// The castle whose number is the hero's hundreds; Undefined for Unknown.
    /// </summary>
    public static CastleType GetCastleType(this HeroType heroType) => (CastleType) ((int) heroType / 100);
}

public static class GameVersionDirectoryExtensions
{
    /// <summary>
    /// The member's name with its words spaced: EnglishSod gives "English Sod".
    /// </summary>
    public static string GetDisplayName(this GameVersionDirectory directory) =>
        Regex.Replace(directory.ToString(), "(?<=[a-z0-9])(?=[A-Z])", " ");
}
