/*
 * Copies the two users' names and rating changes from the finished game state into bindable values
 * for the result page.
 */
using DraftModels;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.DraftPages.Finished
{
    public class FinishedModel : IGameWindowUpdater
    {
        public Prop<string> FirstUserName { get; set; } = new();

        public Prop<string> SecondUserName { get; set; } = new();

        public Prop<long?> FirstUserRatingChange { get; set; } = new();

        public Prop<long?> SecondUserRatingChange { get; set; } = new();

        public void Update(GameState gameState)
        {
            FirstUserName.Value = gameState.FirstUser.UserName;
            SecondUserName.Value = gameState.SecondUser.UserName;
            // A missing rating change stays null instead of becoming zero; any other value is cast
            // to long.
            FirstUserRatingChange.Value = gameState.FirstUser.RatingChange == null ? null : (long)gameState.FirstUser.RatingChange;
            SecondUserRatingChange.Value = gameState.SecondUser.RatingChange == null ? null : (long)gameState.SecondUser.RatingChange;
        }
    }
}
