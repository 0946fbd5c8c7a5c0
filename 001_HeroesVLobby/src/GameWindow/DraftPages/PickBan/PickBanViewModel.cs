/*
 * Shows the castle pick and ban stage: the shared castle pool and each user's picked castles,
 * rebuilt from each game state. The stage comes from how many pool castles are still enabled. It
 * decides which button is on and which user's castles can be chosen for a ban. GetBanSelection
 * then reads the checked castle back out for the ban.
 */
using System;
using System.Collections.ObjectModel;
using HeroesVLobby.GameWindow.Models;
using System.Windows.Controls;
using System.Windows;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using HeroesVLobby.Managers;
using DraftModels;
using System.Linq;

namespace HeroesVLobby.GameWindow.DraftPages.PickBan
{
    public class PickBanViewModel : IGameWindowUpdater
    {
        public Prop<string> Message { get; set; }

        public ObservableCollection<CastleUiModel> CastleModels { get; set; }

        public ObservableCollection<CastleUiModel> FirstUserCastles { get; set; }

        public ObservableCollection<CastleUiModel> SecondUserCastles { get; set; }

        public Prop<bool> IsPickButtonEnabled { get; set; } = new();

        public Prop<bool> IsBanButtonEnabled { get; set; } = new();

        public Prop<bool> IsFirstUserCastlesEnabled { get; set; } = new();

        public Prop<bool> IsSecondUserCastlesEnabled { get; set; } = new();

        public RelayCommand BanCommand { get; set; }

        public RelayCommand PickCommand { get; set; }

        public PickBanViewModel()
        {
            CastleModels = new ObservableCollection<CastleUiModel>();
            FirstUserCastles = new ObservableCollection<CastleUiModel>();
            SecondUserCastles = new ObservableCollection<CastleUiModel>();
            Message = new Prop<string>();
        }

        public void Update(GameState gameState)
        {
            PickBanModel pickBanModel = gameState.PickBanModel;

            // All three lists are rebuilt, so check marks are lost on every update.
            CastleModels.Clear();
            FirstUserCastles.Clear();
            SecondUserCastles.Clear();

            foreach (CastleModel castleModel in pickBanModel.CastlesPool)
            {
                CastleModels.Add(castleModel.ToCastleUiModel());
            }

            foreach (CastleModel castleModel in pickBanModel.FirstUserSelection)
            {
                FirstUserCastles.Add(castleModel.ToCastleUiModel());
            }
            foreach (CastleModel castleModel in pickBanModel.SecondUserSelection)
            {
                SecondUserCastles.Add(castleModel.ToCastleUiModel());
            }

            var isUserTurn = pickBanModel.ActiveUserId == ConnectionInformation.Id;

            // The pick stage lasts while more than two enabled castles remain in the pool. With
            // three it is still picking; with two it switches to banning.
            var pickStage = pickBanModel.CastlesPool.Count(x => x.IsEnabled) > 2;

            IsPickButtonEnabled.Value = isUserTurn && pickStage;
            IsBanButtonEnabled.Value = isUserTurn && !pickStage;

            // During a ban turn only the opponent's castles can be chosen. The first user's list
            // is enabled for any local user who is not the first user, and likewise for the
            // second.
            IsFirstUserCastlesEnabled.Value = IsBanButtonEnabled.Value && ConnectionInformation.Id != gameState.FirstUser.UserId;
            IsSecondUserCastlesEnabled.Value = IsBanButtonEnabled.Value && ConnectionInformation.Id != gameState.SecondUser.UserId;

            Message.Value = isUserTurn ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CHOOSE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/OPPONENT_CHOOSING");
            Message.Value += " ";
            Message.Value += pickStage ? AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/YOUR_CASTLE") : AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/PICK_BAN/CASTLE_FOR_BLOCK");
        }

        /// <summary>
        /// Unchecks castles in the pool and in both users' lists, and leaves the buttons and lists
        /// as they are.
        /// </summary>
        public void ResetSelection()
        {
            foreach (CastleUiModel castle in CastleModels)
            {
                castle.IsChecked.Value = false;
            }

            foreach (CastleUiModel castle in FirstUserCastles)
            {
                castle.IsChecked.Value = false;
            }

            foreach (CastleUiModel castle in SecondUserCastles)
            {
                castle.IsChecked.Value = false;
            }
        }

        /// <summary>
        /// Returns the first checked castle in the first user's list, otherwise the first checked
        /// one in the second user's list, or null when nothing is checked.
        /// </summary>
        public global::Enums.CastleType? GetBanSelection()
        {
            var selectedCastle = FirstUserCastles.FirstOrDefault(x => x.IsChecked.Value);

            if (selectedCastle == null)
            {
                selectedCastle = SecondUserCastles.FirstOrDefault(x => x.IsChecked.Value);
                return selectedCastle?.CastleType;
            }

            return selectedCastle.CastleType;
        }
}
}
