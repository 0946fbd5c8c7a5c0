using Enums;
using HeroTypeEnum;
using HOMM5Service.Contracts.Extensions;

namespace DraftModels.Tests;

public class ContractsExtensionsTests
{
    [Fact]
    public void EachCastleOffersItsOwnHeroesAndCampaignHeroesApart()
    {
        foreach (var castle in CastleTypeExtensions.AllCastleTypes)
        {
            var heroes = castle.GetHeroTypes();
            var campaign = castle.GetCampaignHeroTypes();

            Assert.NotEmpty(heroes);
            Assert.All(heroes.Concat(campaign), hero => Assert.Equal(castle, hero.GetCastleType()));
            Assert.Empty(heroes.Intersect(campaign));
        }

        Assert.Contains(HeroType.Godric, CastleType.Humans.GetCampaignHeroTypes());
        Assert.DoesNotContain(HeroType.Godric, CastleType.Humans.GetHeroTypes());
        Assert.Empty(CastleType.Undefined.GetHeroTypes());
        Assert.Equal(CastleType.Undefined, HeroType.Unknown.GetCastleType());
    }
}
