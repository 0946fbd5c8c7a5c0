using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.Models;

/// <summary>
/// A pair of heroes of the heroes draft, banned as one.
/// </summary>
public class HeroesMatchUpUiModel
{
    public HeroTypeEnum.HeroType FirstHero { get; set; }

    public HeroTypeEnum.HeroType SecondHero { get; set; }

    public bool IsEnabled { get; set; }

    public Prop<bool> IsChecked { get; set; }
}
