/*
 * Update ignores the game state, so this model holds no state.
 */
namespace HeroesVLobby.GameWindow.DraftPages.InProgress
{
    public class InProgressModel : IGameWindowUpdater
    {
        public void Update(DraftModels.GameState gameState)
        {
        }
    }
}
