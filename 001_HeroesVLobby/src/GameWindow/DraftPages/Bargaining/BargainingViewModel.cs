/*
 * Mirrors the bargaining stage of a game state into six bindable creature lists: allowed, pickable
 * and banned for each of the two users. It also sets the pick and ban button flags, the
 * list-enable flags and a turn message. Update rebuilds every list from scratch on each state, so
 * a creature's check or filter flag is lost until ResetSelection or the name filter sets it again.
 * The code-behind forwards name-box edits to OnNameFilterChanged, which hides allowed creatures by
 * name. PickCommand and BanCommand get no value in this class.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.GameWindow.Models;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using DraftModels;

namespace HeroesVLobby.GameWindow.DraftPages.Bargaining
{
    public class BargainingViewModel : IGameWindowUpdater
    {
        /// <summary>
        /// Update clears each of the six creature lists and refills it in the order the state lists
        /// the creatures.
        /// </summary>
        public ObservableCollection<CreatureUiModel> FirstUserAllowedCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> SecondUserAllowedCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> FirstUserPickableCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> SecondUserPickableCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> FirstUserBannedCreatures { get; set; } = new();

        public ObservableCollection<CreatureUiModel> SecondUserBannedCreatures { get; set; } = new();

        public Prop<string> Message { get; set; } = new();

        public Prop<bool> IsBargainingStarted { get; set; } = new();

        public Prop<bool> IsPickButtonEnabled {get; set; } = new();

        public Prop<bool> IsBanButtonEnabled { get; set; } = new();

        public RelayCommand PickCommand { get; set; }

        public RelayCommand BanCommand { get; set; }

        /// <summary>
        /// Both allowed-list flags start true, and Update then narrows them to the local user's own
        /// side.
        /// </summary>
        public Prop<bool> IsFirstUserAllowedListEnabled { get; set; } = new() { Value = true };

        public Prop<bool> IsSecondUserAllowedListEnabled { get; set; } = new() { Value = true };

        public void Update(GameState state)
        {
            var bargainingState = state.BargainingModel;

            // Clearing before refilling keeps creatures from an earlier state out of the lists,
            // and every update creates new CreatureUiModel objects.
            FirstUserAllowedCreatures.Clear();
            SecondUserAllowedCreatures.Clear();

            FirstUserPickableCreatures.Clear();
            SecondUserPickableCreatures.Clear();

            FirstUserBannedCreatures.Clear();
            SecondUserBannedCreatures.Clear();

            foreach (BargainingCreatureModel creature in bargainingState.FirstUserAllowedCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                FirstUserAllowedCreatures.Add(creatureModel);
            }
            foreach (BargainingCreatureModel creature in bargainingState.SecondUserAllowedCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                SecondUserAllowedCreatures.Add(creatureModel);
            }

            foreach (BargainingCreatureModel creature in bargainingState.FirstUserPickableCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                FirstUserPickableCreatures.Add(creatureModel);
            }
            foreach (BargainingCreatureModel creature in bargainingState.SecondUserPickableCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                SecondUserPickableCreatures.Add(creatureModel);
            }

            foreach (BargainingCreatureModel creature in bargainingState.FirstUserBannedCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                FirstUserBannedCreatures.Add(creatureModel);
            }
            foreach (BargainingCreatureModel creature in bargainingState.SecondUserBannedCreatures)
            {
                var creatureModel = ConvertBargainingCreatureModel(creature);
                SecondUserBannedCreatures.Add(creatureModel);
            }

            // It is the local user's turn only when the active user id equals the local connection
            // id. Pick and ban follow one rule, so both are off once bargaining is finished, even
            // on the user's turn.
            var isUserTurn = bargainingState.ActiveUserId == ConnectionInformation.Id;
            IsPickButtonEnabled.Value = !bargainingState.IsFinished && isUserTurn;
            IsBanButtonEnabled.Value = !bargainingState.IsFinished && isUserTurn;

            // Each user may only work with their own allowed list: a side's flag is true only when
            // that side's user id is the local connection id.
            IsFirstUserAllowedListEnabled.Value = state.FirstUser.UserId == ConnectionInformation.Id;
            IsSecondUserAllowedListEnabled.Value = state.SecondUser.UserId == ConnectionInformation.Id;

            IsBargainingStarted.Value = bargainingState.IsStarted;

            // The message is a prefix, a space and a suffix. The suffix asks to add a creature
            // when there is no active user, and to choose creatures otherwise.
            Message.Value = isUserTurn ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CHOOSE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/OPPONENT_CHOOSING");
            Message.Value += " ";
            Message.Value += bargainingState.ActiveUserId == null ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/BARGAINING/ADD_CREATURE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CHOOSE_CREATURES");
        }

        /// <summary>
        /// Returns the page to its look before bargaining: buttons off, started flag false,
        /// pickable and banned lists emptied. The allowed lists stay and only lose their check
        /// marks.
        /// </summary>
        public void ResetSelection()
        {
            IsPickButtonEnabled.Value = false;
            IsBanButtonEnabled.Value = false;
            IsBargainingStarted.Value = false;

            FirstUserPickableCreatures.Clear();
            SecondUserPickableCreatures.Clear();
            FirstUserBannedCreatures.Clear();
            SecondUserBannedCreatures.Clear();

            foreach (CreatureUiModel creature in FirstUserAllowedCreatures)
            {
                creature.IsChecked.Value = false;
            }

            foreach (CreatureUiModel creature in SecondUserAllowedCreatures)
            {
                creature.IsChecked.Value = false;
            }
        }

        /// <summary>
        /// Makes every allowed creature visible again by clearing its name-filter flag. The text
        /// box is not touched, so its text and the lists can disagree until the next edit.
        /// </summary>
        public void ResetSearchFilter()
        {
            foreach (CreatureUiModel creature in FirstUserAllowedCreatures)
            {
                creature.IsFilteredByName.Value = false;
            }

            foreach (CreatureUiModel creature in SecondUserAllowedCreatures)
            {
                creature.IsFilteredByName.Value = false;
            }
        }

        /// <summary>
        /// Scans both users' allowed lists and marks a creature as filtered when its name does not
        /// contain the box text, ignoring case. For example, "dra" keeps "Dragon" visible, and an
        /// empty box matches every name, so nothing is filtered.
        /// </summary>
        public void OnNameFilterChanged(object sender, TextChangedEventArgs e)
        {
            var text = ((TextBox)sender).Text;
            foreach (CreatureUiModel creature in FirstUserAllowedCreatures.Concat(SecondUserAllowedCreatures))
            {
                creature.IsFilteredByName.Value = !creature.CreatureName.Contains(text, StringComparison.OrdinalIgnoreCase);
            }

        }

        /// <summary>
        /// Copies one state creature into a UI model. IsSelectable becomes IsEnabled, and the image
        /// is looked up in the creature images folder by the creature's image name.
        /// </summary>
        private CreatureUiModel ConvertBargainingCreatureModel(BargainingCreatureModel model)
        {
            return new CreatureUiModel
            {
                IsEnabled = model.IsSelectable,
                CreatureType = model.Creature.CreatureType.ToCreatureType(),
                CreatureName = model.Creature.CreatureName,
                Image = ResourceProvider.Resource($"/Resources/Images/Creatures/{model.Creature.ImageName}"),
                Level = model.Creature.Level,
                LoreStage = model.Creature.LoreStage,
                Available = model.Creature.Available,
                Stats = model.Creature.Stats,
            };
        }
    }
}
