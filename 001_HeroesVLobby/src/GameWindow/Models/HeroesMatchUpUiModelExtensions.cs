/*
 * Converts a HeroesMatchUpModel for display by copying both heroes and IsEnabled. Each result gets
 * a new IsChecked Prop, so no two entries share checked state.
 */
using DraftModels;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.Models;

public static class HeroesMatchUpUiModelExtensions
{
    public static HeroesMatchUpUiModel ToHeroesMatchUpUiModel(this HeroesMatchUpModel heroesMatch)
    {
        return new HeroesMatchUpUiModel
        {
            FirstHero = heroesMatch.FirstHero,
            SecondHero = heroesMatch.SecondHero,
            IsEnabled = heroesMatch.IsEnabled,
            IsChecked = new Prop<bool>()
        };
    }
}
