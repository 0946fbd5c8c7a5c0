using DraftModels;

namespace HeroesVLobby.GameWindow;

/// <summary>
/// A page of the game window: GameWindowStore hands it each game state of its stage.
/// </summary>
public interface IGameWindowUpdater
{
    void Update(GameState gameState);
}
