/*
 * Holds the draft-type choice for the vote page as one flag per draft type and turns the flags
 * into a DraftType on request. Update reads the game state and enables bargaining only for some
 * game versions. Once the local user has voted, it also marks that vote and locks the controls.
 */
using HeroesVLobby.Extensions;
using HeroesVLobby.Wrappers;
using System.Collections.Generic;

namespace HeroesVLobby.GameWindow.DraftPages.DraftVote
{
    public class DraftVoteModel : IGameWindowUpdater
    {
        public Prop<bool> IsFullRandom { get; set; } = new();

        public Prop<bool> IsPickBan { get; set; } = new();

        public Prop<bool> IsBargaining { get; set; } = new();

        public Prop<bool> IsStrikingOut { get; set; } = new();

        public Prop<bool> IsHeroDraft { get; set; } = new();

        public Prop<bool> IsEnabled { get; set; } = new() { Value = true };

        public Prop<bool> IsBargainingEnabled { get; set; } = new() { Value = true };

        public RelayCommand AcceptCommand { get; set; }

        /// <summary>
        /// Bargaining is offered only for these two game versions, and Update copies that check
        /// into IsBargainingEnabled.
        /// </summary>
        private readonly HashSet<global::Enums.GameVersion> bargainingVersions = new ()
        {
            global::Enums.GameVersion.Pro,
            global::Enums.GameVersion.Standard
        };

        /// <summary>
        /// Checks the flags in a fixed order, so when several are set the earlier one wins:
        /// Bargaining, then PickBan, FullRandom, Strikeout and HeroesDraft. With no flag set the
        /// result is None.
        /// </summary>
        public global::Enums.DraftType GetDraftType()
        {
            if (IsBargaining.Value)
            {
                return global::Enums.DraftType.Bargaining;
            }
            if (IsPickBan.Value)
            {
                return global::Enums.DraftType.PickBan;
            }

            if (IsFullRandom.Value)
            {
                return global::Enums.DraftType.FullRandom;
            }

            if (IsStrikingOut.Value) 
            {
                return global::Enums.DraftType.Strikeout;
            }

            if (IsHeroDraft.Value)
            {
                return global::Enums.DraftType.HeroesDraft;
            }

            return global::Enums.DraftType.None;
        }

        public void Update(DraftModels.GameState gameState)
        {
            var user = gameState.GetGameStateUserModel();

            IsBargainingEnabled.Value = bargainingVersions.Contains(gameState.GameVersion);

            // Reads the local user's own vote: the first user's draft type when the local user is
            // the first user, otherwise the second user's.
            var draftType = gameState.FirstUser.UserId == user.UserId ? gameState.FirstUserDraftType : gameState.SecondUserDraftType;

            // A recorded vote sets its flag and disables the controls, while None re-enables them.
            // Update never sets a draft flag back to false.
            switch (draftType)
            {
                case global::Enums.DraftType.None:
                    IsEnabled.Value = true;
                    break;
                case global::Enums.DraftType.FullRandom:
                    IsFullRandom.Value = true;
                    IsEnabled.Value = false;
                    break;
                case global::Enums.DraftType.PickBan:
                    IsPickBan.Value = true;
                    IsEnabled.Value = false;
                    break;
                case global::Enums.DraftType.Bargaining:
                    IsBargaining.Value = true;
                    IsEnabled.Value = false;
                    break;
                case global::Enums.DraftType.Strikeout:
                    IsStrikingOut.Value = true;
                    IsEnabled.Value = false;
                    break;
                case global::Enums.DraftType.HeroesDraft:
                    IsHeroDraft.Value = true;
                    IsEnabled.Value = false;
                    break;
                default:
                    break;
            }
        }
    }
}
