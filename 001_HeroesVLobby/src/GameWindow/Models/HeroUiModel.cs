/*
 * Wraps a HeroModel for display. The conversion copies HeroType and IsEnabled and gives each
 * wrapper its own IsChecked Prop, so checked state is never shared between entries.
 */
using DraftModels;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.Models;

public class HeroUiModel
{
    public HeroTypeEnum.HeroType HeroType { get; set; }

    public bool IsEnabled { get; set; }

    public Prop<bool> IsChecked { get; set; }
}

public static class HeroUiModelModelExtensions
{
    public static HeroUiModel ToHeroUiModelModel(this HeroModel heroModel)
    {
        return new HeroUiModel
        {
            HeroType = heroModel.HeroType,
            IsEnabled = heroModel.IsEnabled,
            IsChecked = new Prop<bool>()
        };
    }
}
