/*
 * Shows the striking-out stage: every creature in the pool plus each user's selection, rebuilt as
 * new UI models from each game state. A single ban button is on only during the local user's turn.
 * The message always asks for creatures to block, and only its prefix changes with the turn.
 */
using Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.GameWindow.Models;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using System.Collections.ObjectModel;
using DraftModels;

namespace HeroesVLobby.GameWindow.DraftPages.StrikingOut
{
    public class StrikingViewModel : IGameWindowUpdater
    {
        public ObservableCollection<CreatureUiModel> FirstUserCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> SecondUserCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> AllCreatures { get; set; } = new();

        public Prop<string> Message { get; set; } = new();

        public Prop<bool> IsButtonEnabled { get; set; } = new();

        public RelayCommand BanCommand { get; set; }

        public void Update(GameState state)
        {
            var strikingState = state.StrikingModel;

            // The lists are cleared before refilling, so each state replaces the previous one in
            // full.
            AllCreatures.Clear();
            FirstUserCreatures.Clear();
            SecondUserCreatures.Clear();

            // Only pool creatures copy IsEnabled from the state. The two selection lists below do
            // not set it and keep CreatureUiModel's default.
            foreach (var model in strikingState.Creatures)
            {
                var creatureModel = new CreatureUiModel()
                {
                    IsEnabled = model.IsEnabled,
                    CreatureType = model.CreatureType.ToCreatureType(),
                    CreatureName = model.CreatureName,
                    Image = ResourceProvider.Resource($"/Resources/Images/Creatures/{model.ImageName}"),
                    Level = model.Level,
                    LoreStage = model.AvailableLoreStages,
                    Available = model.Available,
                };
                AllCreatures.Add(creatureModel);
            }

            foreach (var model in strikingState.FirstUserSelection)
            {
                var creatureModel = new CreatureUiModel()
                {
                    CreatureType = model.CreatureType.ToCreatureType(),
                    CreatureName = model.CreatureName,
                    Image = ResourceProvider.Resource($"/Resources/Images/Creatures/{model.ImageName}"),
                    Level = model.Level,
                    LoreStage = model.AvailableLoreStages,
                    Available = model.Available,
                };
                FirstUserCreatures.Add(creatureModel);
            }

            foreach (var model in strikingState.SecondUserSelection)
            {
                var creatureModel = new CreatureUiModel()
                {
                    CreatureType = model.CreatureType.ToCreatureType(),
                    CreatureName = model.CreatureName,
                    Image = ResourceProvider.Resource($"/Resources/Images/Creatures/{model.ImageName}"),
                    Level = model.Level,
                    LoreStage = model.AvailableLoreStages,
                    Available = model.Available,
                };
                SecondUserCreatures.Add(creatureModel);
            }
            // The button depends only on whose turn it is. Unlike the other draft pages here,
            // there is no check for a pick stage or a finished flag.
            var isUserTurn = strikingState.ActiveUserId == ConnectionInformation.Id;
            IsButtonEnabled.Value = isUserTurn;

            // The suffix is the same in every state; only the prefix differs between the user's
            // turn and the opponent's.
            Message.Value = isUserTurn ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CHOOSE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/OPPONENT_CHOOSING");
            Message.Value += " ";
            Message.Value += AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CREATURES_FOR_BLOCK");
        }

        /// <summary>
        /// Turns the button off and unchecks only the pool creatures, leaving both selection lists
        /// untouched. The button stays off until the next Update.
        /// </summary>
        public void ResetSelection()
        {
            IsButtonEnabled.Value = false;
            foreach (CreatureUiModel creature in AllCreatures)
            {
                creature.IsChecked.Value = false;
            }
        }
    }
}
