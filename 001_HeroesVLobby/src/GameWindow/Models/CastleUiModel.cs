using DraftModels;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.Models;

/// <summary>
/// A castle of the pick-ban page.
/// </summary>
public class CastleUiModel
{
    public global::Enums.CastleType CastleType { get; set; }

    public bool IsEnabled { get; set; }

    public Prop<bool> IsChecked { get; set; } = new();
}

public static class CastleUiModelExtensions
{
    public static CastleUiModel ToCastleUiModel(this CastleModel castleModel)
    {
        return new CastleUiModel
        {
            CastleType = castleModel.CastleType,
            IsEnabled = castleModel.IsEnabled
        };
    }
}
