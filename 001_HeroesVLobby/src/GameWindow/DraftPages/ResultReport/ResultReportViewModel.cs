/*
 * Collects a match result: each player's castle and hero and the winner's colour. It sends that
 * result to the server as a GameResultSelection over the gRPC connection. Update fills unset
 * selections from the game state and stores GameVersion and GameResultModel. FillHeroTypes and
 * FillReportCommand later read those stored values. Picking a castle rebuilds that player's hero
 * list. FillReportCommand copies a report that another user has already sent. CancelGameCommand
 * asks for confirmation and then sends a cancellation request.
 */
using System.Collections.ObjectModel;
using DraftModels;
using Enums;
using HeroesVLobby.CustomWidgets.ImageSelector;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using HOMM5Service.Contracts.Extensions;
using LobbyServiceContracts;

namespace HeroesVLobby.GameWindow.DraftPages.ResultReport;

public class ResultReportViewModel : IGameWindowUpdater
{
    /// <summary>
    /// Built once from every castle type in CastleTypeExtensions.AllCastleTypes, so both castle
    /// pickers share one list.
    /// </summary>
    public ObservableCollection<ImageSelectorModel> Castles { get; set; }

    public Prop<ImageSelectorModel> FirstUserSelectedCastle { get; set; }
    
    public RelayCommand FirstUserSelectedCastleCommand { get; set; }

    public Prop<ImageSelectorModel> SecondUserSelectedCastle { get; set; }

    public RelayCommand SecondUserSelectedCastleCommand { get; set; }

    public ObservableCollection<ImageSelectorModel> FirstUserHeroes { get; set; }

    public Prop<ImageSelectorModel> FirstUserSelectedHero { get; set; }

    /// <summary>
    /// Set by FillHeroTypes: true only while FirstUserHeroes has at least one entry.
    /// </summary>
    public Prop<bool> IsFirstUserHeroSelectionEnabled { get; set; }

    public ObservableCollection<ImageSelectorModel> SecondUserHeroes { get; set; }

    public Prop<ImageSelectorModel> SecondUserSelectedHero { get; set; }

    public Prop<bool> IsSecondUserSelectionEnabled { get; set; }

    /// <summary>
    /// Winner choice: the report sends FirstColor when IsFirstColorSelected is true and SecondColor
    /// otherwise.
    /// </summary>
    public Prop<ColorType> FirstColor { get; set; }

    public Prop<ColorType> SecondColor { get; set; }

    public Prop<bool> IsFirstColorSelected { get; set; }
    
    public Prop<bool> IsSecondColorSelected { get; set; }

    public RelayCommand SubmitCommand { get; set; }

    public Prop<bool> IsSubmitButtonEnabled { get; set; }
    
    public RelayCommand FillReportCommand { get; set; }

    public Prop<bool> IsFillReportButtonEnabled { get; set; }

    public RelayCommand CancelGameCommand { get; set; }

    public Prop<bool> IsCancelGameButtonEnabled { get; set; }

    private GameVersion GameVersion { get; set; }
    
    /// <summary>
    /// Last report received in Update; FillReportCommand copies from it and uses its UserId to
    /// exclude this client's own report.
    /// </summary>
    private GameResultModel GameResultModel { get; set; }

    public ResultReportViewModel()
    {
        Castles = new ObservableCollection<ImageSelectorModel>(CastleTypeExtensions.AllCastleTypes.Select(e => e.ToImageSelectorModel()));
        FirstUserSelectedCastle = new Prop<ImageSelectorModel>
        {
            Value = CastleType.Undefined.ToImageSelectorModel()
        };
        SecondUserSelectedCastle = new Prop<ImageSelectorModel>
        {
            Value = CastleType.Undefined.ToImageSelectorModel()
        };

        FirstUserHeroes = new ObservableCollection<ImageSelectorModel>();
        FirstUserSelectedHero = new Prop<ImageSelectorModel>
        {
            Value = HeroTypeEnum.HeroType.Unknown.ToImageSelectorModel()
        };
        IsFirstUserHeroSelectionEnabled = new Prop<bool>();

        SecondUserHeroes = new ObservableCollection<ImageSelectorModel>();
        SecondUserSelectedHero = new Prop<ImageSelectorModel>
        {
            Value = HeroTypeEnum.HeroType.Unknown.ToImageSelectorModel()
        };
        IsSecondUserSelectionEnabled = new Prop<bool>();

        FirstColor = new Prop<ColorType>
        {
            Value = ColorType.Red
        };
        SecondColor = new Prop<ColorType>
        {
            Value = ColorType.Blue
        };
        IsFirstColorSelected = new Prop<bool>();
        IsSecondColorSelected = new Prop<bool>();

        IsSubmitButtonEnabled = new Prop<bool>();
        IsFillReportButtonEnabled = new Prop<bool>();
        IsCancelGameButtonEnabled = new Prop<bool>();

        // Gets the clicked castle model as its parameter. It ignores anything that is not an
        // ImageSelectorModel or has no Id, and otherwise rebuilds the first player's hero list for
        // that castle.
        FirstUserSelectedCastleCommand = new RelayCommand(e =>
            {
                if (e is not ImageSelectorModel model ||
                    model.Id == null)
                {
                    return;
                }

                FillHeroTypes((CastleType) model.Id.Value, FirstUserHeroes, IsFirstUserHeroSelectionEnabled);
            }
        );
        SecondUserSelectedCastleCommand = new RelayCommand(e =>
            {
                if (e is not ImageSelectorModel model ||
                    model.Id == null)
                {
                    return;
                }

                FillHeroTypes((CastleType) model.Id.Value, SecondUserHeroes, IsSecondUserSelectionEnabled);
            }
        );

        // Can run only when all four castle and hero Ids are nonzero and one colour is checked.
        // For example, with only IsSecondColorSelected true, the winner sent is SecondColor, which
        // starts as Blue.
        SubmitCommand = new RelayCommand(e =>
            {
                var request = new GameResultSelection
                {
                    FirstUserCastle = (CastleType) (int) FirstUserSelectedCastle.Value.Id!,
                    SecondUserCastle = (CastleType) (int) SecondUserSelectedCastle.Value.Id!,
                    FirstUserHero = (HeroTypeEnum.HeroType) (int) FirstUserSelectedHero.Value.Id!,
                    SecondUserHero = (HeroTypeEnum.HeroType) (int) SecondUserSelectedHero.Value.Id!,
                    WinnerColorType = IsFirstColorSelected.Value ? FirstColor.Value : SecondColor.Value
                };

                KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage
                {
                    UserSelection = new UserSelection
                    {
                        GameResultSelection = request
                    }
                });

                // Stops another send from the button; Update sets this flag again on the next game
                // state.
                IsSubmitButtonEnabled.Value = false;
            },
            e => FirstUserSelectedCastle.Value.Id != 0
                 && SecondUserSelectedCastle.Value.Id != 0
                 && FirstUserSelectedHero.Value.Id != 0
                 && SecondUserSelectedHero.Value.Id != 0
                 && (IsFirstColorSelected.Value || IsSecondColorSelected.Value));
        
        // Can run only when a report selection exists and came from a different user. A Red winner
        // checks the first colour and any other colour checks the second.
        FillReportCommand = new RelayCommand(e =>
            {
                if (GameResultModel?.GameResultSelection == null)
                {
                    return;
                }

                FirstUserSelectedCastle.Value = GameResultModel.GameResultSelection.FirstUserCastle.ToImageSelectorModel();
                SecondUserSelectedCastle.Value = GameResultModel.GameResultSelection.SecondUserCastle.ToImageSelectorModel();
                FirstUserSelectedHero.Value = GameResultModel.GameResultSelection.FirstUserHero.ToImageSelectorModel();
                SecondUserSelectedHero.Value = GameResultModel.GameResultSelection.SecondUserHero.ToImageSelectorModel();

                if (GameResultModel.GameResultSelection.WinnerColorType == ColorType.Red)
                {
                    IsFirstColorSelected.Value = true;
                    IsSecondColorSelected.Value = false;
                }
                else
                {
                    IsFirstColorSelected.Value = false;
                    IsSecondColorSelected.Value = true;
                }
            },
            e => GameResultModel?.GameResultSelection != null && GameResultModel?.UserId != ConnectionInformation.Id);

        CancelGameCommand = new RelayCommand(e =>
            {
                var header = AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/RESULT_REPORT/CANCELLATION_REQUEST/HEADER");
                var message = AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/RESULT_REPORT/CANCELLATION_REQUEST/MESSAGE");
                // Any answer other than Accept, including closing the dialog, leaves the game
                // running and sends nothing.
                if (DialogManager.Warn(header, message, NativeDialogButtons.Accept | NativeDialogButtons.Reject) !=
                    NativeDialogResult.Accept)
                {
                    return;
                }
                
                KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage
                {
                    UserSelection = new UserSelection
                    {
                        CancelGameRequest = new Common.Empty()
                    }
                });

                // The can-execute check reads this same flag, so the command stays unavailable
                // until Update turns it back on.
                IsCancelGameButtonEnabled.Value = false;
            },
            e => IsCancelGameButtonEnabled.Value);
    }

    /// <summary>
    /// Clears both hero lists and puts castle and hero selections back to Undefined and Unknown.
    /// Colour choices and the stored report are left as they are.
    /// </summary>
    public void Reset()
    {
        FirstUserHeroes.Clear();
        SecondUserHeroes.Clear();

        FirstUserSelectedCastle.Value = CastleType.Undefined.ToImageSelectorModel();
        SecondUserSelectedCastle.Value = CastleType.Undefined.ToImageSelectorModel();
        FirstUserSelectedHero.Value = HeroTypeEnum.HeroType.Unknown.ToImageSelectorModel();
        SecondUserSelectedHero.Value = HeroTypeEnum.HeroType.Unknown.ToImageSelectorModel();
    }

    /// <summary>
    /// Fills only those selections whose Id is null or 0, so choices the user has already made
    /// survive repeated updates.
    /// </summary>
    public void Update(GameState gameState)
    {
        GameVersion = gameState.GameVersion;
        GameResultModel = gameState.GameResultModel;
        var firstUser = gameState.FirstUser;
        var secondUser = gameState.SecondUser;

        if (FirstUserSelectedCastle.Value.Id.GetValueOrDefault() == 0)
        {
            // Prefers the player's own castle. If that is Neutral or Undefined, it derives the
            // castle from a known hero. For example, Neutral with a known hero gives that hero's
            // castle.
            if (firstUser.CastleType != CastleType.Neutral && firstUser.CastleType != CastleType.Undefined)
            {
                FirstUserSelectedCastle.Value = firstUser.CastleType.ToImageSelectorModel();
            } 
            else if (firstUser.HeroType != HeroTypeEnum.HeroType.Unknown)
            {
                FirstUserSelectedCastle.Value = firstUser.HeroType.GetCastleType().ToImageSelectorModel();
            }
        }

        if (SecondUserSelectedCastle.Value.Id.GetValueOrDefault() == 0)
        {
            if (secondUser.CastleType != CastleType.Neutral && secondUser.CastleType != CastleType.Undefined)
            {
                SecondUserSelectedCastle.Value = secondUser.CastleType.ToImageSelectorModel();
            }
            else if (secondUser.HeroType != HeroTypeEnum.HeroType.Unknown)
            {
                SecondUserSelectedCastle.Value = secondUser.HeroType.GetCastleType().ToImageSelectorModel();
            }
        }

        // Rebuilds the hero lists for whatever castle is now selected, whether the user chose it
        // or it came from the state above.
        if (FirstUserSelectedCastle.Value?.Id != null)
        {
            FillHeroTypes((CastleType) FirstUserSelectedCastle.Value.Id.Value, FirstUserHeroes, IsFirstUserHeroSelectionEnabled);
        }
        if (SecondUserSelectedCastle.Value?.Id != null)
        {
            FillHeroTypes((CastleType) SecondUserSelectedCastle.Value.Id.Value, SecondUserHeroes, IsSecondUserSelectionEnabled);
        }
        
        // A hero is filled in only when none is selected and the game state names a known hero.
        if (FirstUserSelectedHero.Value.Id.GetValueOrDefault() == 0 && firstUser.HeroType != HeroTypeEnum.HeroType.Unknown)
        {
            FirstUserSelectedHero.Value = firstUser.HeroType.ToImageSelectorModel();
        }

        if (SecondUserSelectedHero.Value.Id.GetValueOrDefault() == 0 && secondUser.HeroType != HeroTypeEnum.HeroType.Unknown)
        {
            SecondUserSelectedHero.Value = secondUser.HeroType.ToImageSelectorModel();
        }
        
        // Both buttons depend on the last report not having come from this client. Fill also needs
        // a report selection to exist.
        IsSubmitButtonEnabled.Value = gameState.GameResultModel?.UserId != ConnectionInformation.Id;
        IsFillReportButtonEnabled.Value = gameState.GameResultModel?.UserId != ConnectionInformation.Id
                                          && gameState.GameResultModel?.GameResultSelection != null;

        var gameStateUserModel = gameState.GetGameStateUserModel();
        // Cancellation is offered only in Fair searches and only until this user has requested it.
        IsCancelGameButtonEnabled.Value = gameState.SearchType == SearchType.Fair && !gameStateUserModel.IsCancellationRequested;
    }

    /// <summary>
    /// Replaces the list with the castle's regular heroes. For the Complete, RisingTide, AgeOfWar
    /// and JadeStone versions it also appends campaign heroes; other versions get regular heroes
    /// only.
    /// </summary>
    private void FillHeroTypes(CastleType castleType, ObservableCollection<ImageSelectorModel> heroes, Prop<bool> isEnabled)
    {
        heroes.Clear();
        castleType.GetHeroTypes().ForEach(e => heroes.Add(e.ToImageSelectorModel())); 
        switch (GameVersion)
        {
            case GameVersion.Complete:
            case GameVersion.RisingTide:
            case GameVersion.AgeOfWar:
            case GameVersion.JadeStone:
                castleType.GetCampaignHeroTypes().ForEach(e => heroes.Add(e.ToImageSelectorModel()));
                break;
        }

        // An empty list leaves that player's hero picker disabled.
        isEnabled.Value = heroes.Count > 0;
    }
}
