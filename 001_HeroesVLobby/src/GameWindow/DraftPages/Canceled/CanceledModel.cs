/*
 * Update ignores the game state, so this model holds no state.
 */
namespace HeroesVLobby.GameWindow.DraftPages.Canceled
{
    public class CanceledModel : IGameWindowUpdater
    {
        public void Update(DraftModels.GameState gameState)
        {
        }
    }
}
