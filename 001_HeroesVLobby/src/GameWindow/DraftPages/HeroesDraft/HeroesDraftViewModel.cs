/*
 * Shows the heroes draft: a pool of heroes and a list of match-ups, both rebuilt from each game
 * state, plus pick and ban buttons and a turn message. Picking comes first, and banning a match-up
 * follows once the pick stage is finished.
 */
using DraftModels;
using HeroesVLobby.GameWindow.Models;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using System.Collections.ObjectModel;

namespace HeroesVLobby.GameWindow.DraftPages.HeroesDraft
{
    public class HeroesDraftViewModel : IGameWindowUpdater
    {
        public ObservableCollection<HeroUiModel> HeroModels { get; set; }

        public ObservableCollection<HeroesMatchUpUiModel> HeroesMatchUpModels { get; set; }

        public Prop<string> Message { get; set; }

        public Prop<bool> IsPickButtonEnabled { get; set; } = new();

        public Prop<bool> IsBanButtonEnabled { get; set; } = new();

        public RelayCommand BanCommand { get; set; }

        public RelayCommand PickCommand { get; set; }

        public HeroesDraftViewModel()
        {
            HeroModels = new ObservableCollection<HeroUiModel>();
            HeroesMatchUpModels = new ObservableCollection<HeroesMatchUpUiModel>();
            Message = new Prop<string>();
        }

        public void Update(GameState gameState)
        {
            var heroesDraftModel = gameState.HeroesDraftModel;

            HeroModels.Clear();
            HeroesMatchUpModels.Clear();

            foreach (var heroModel in heroesDraftModel.HeroesPool)
            {
                HeroModels.Add(heroModel.ToHeroUiModelModel());
            }

            foreach (var matchUpModel in heroesDraftModel.MatchUps)
            {
                HeroesMatchUpModels.Add(matchUpModel.ToHeroesMatchUpUiModel());
            }

            // Pads the match-up list with enabled, unchecked placeholders up to four entries. With
            // one match-up from the state, three placeholders are added; with four or more, none
            // are.
            while (HeroesMatchUpModels.Count < 4)
            {
                HeroesMatchUpModels.Add(new HeroesMatchUpUiModel() { IsEnabled = true, IsChecked = new Prop<bool>()});
            }

            var isUserTurn = heroesDraftModel.ActiveUserId == ConnectionInformation.Id;

            // Pick and ban never hold at the same time. On the user's turn, pick is on until the
            // pick stage finishes and ban is on after it; off the user's turn, both are off.
            IsPickButtonEnabled.Value = isUserTurn && !heroesDraftModel.PickStageIsFinished;
            IsBanButtonEnabled.Value = isUserTurn && heroesDraftModel.PickStageIsFinished;

            Message.Value = isUserTurn ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CHOOSE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/OPPONENT_CHOOSING");
            Message.Value += " ";
            Message.Value += heroesDraftModel.PickStageIsFinished ? "матчап для блокоировки" : " своего героя";
        }

        /// <summary>
        /// Unchecks every hero and match-up, placeholders included, and keeps the lists themselves.
        /// </summary>
        public void ResetSelection()
        {
            foreach (HeroUiModel hero in HeroModels)
            {
                hero.IsChecked.Value = false;
            }
            foreach (HeroesMatchUpUiModel matchUp in HeroesMatchUpModels)
            {
                matchUp.IsChecked.Value = false;
            }
        }
    }
}
