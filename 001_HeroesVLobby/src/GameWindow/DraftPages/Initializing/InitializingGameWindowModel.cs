/*
 * Update ignores the game state, so this model holds no state.
 */
using DraftModels;

namespace HeroesVLobby.GameWindow.DraftPages.Initializing
{
    public class InitializingGameWindowModel : IGameWindowUpdater
    {
        public void Update(GameState gameState)
        {
        }
    }
}
