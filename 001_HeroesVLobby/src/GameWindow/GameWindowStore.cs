using System.Collections.ObjectModel;
using DraftModels;
using HeroesVLobby.Enums;
using HeroesVLobby.GameWindow.DraftPages.Bargaining;
using HeroesVLobby.GameWindow.DraftPages.Canceled;
using HeroesVLobby.GameWindow.DraftPages.DraftVote;
using HeroesVLobby.GameWindow.DraftPages.Finished;
using HeroesVLobby.GameWindow.DraftPages.HeroesDraft;
using HeroesVLobby.GameWindow.DraftPages.InProgress;
using HeroesVLobby.GameWindow.DraftPages.Initializing;
using HeroesVLobby.GameWindow.DraftPages.PickBan;
using HeroesVLobby.GameWindow.DraftPages.ResultReport;
using HeroesVLobby.GameWindow.DraftPages.StrikingOut;
using HeroesVLobby.GameWindow.Models;
using HeroesVLobby.IoC;
using HeroesVLobby.LobbyWindow;
using HeroesVLobby.Managers;
using HeroesVLobby.Models;
using HeroesVLobby.Sidebar;
using HeroesVLobby.Sidebar.SideBarElements;
using HeroesVLobby.Wrappers;
using LobbyServiceContracts;
using GameStatus = Enums.GameStatus;

namespace HeroesVLobby.GameWindow;

/// <summary>
/// The game tab: the current game's status, search type and version, its chat, and the draft page
/// shown for the status. Every game state the server pushes comes through Update.
/// </summary>
public class GameWindowStore
{
    public Prop<GameStatus> CurrentGameStatus { get; set; } = new();

    public Prop<SearchType> SearchType { get; set; } = new();

    public Prop<global::Enums.GameVersion?> GameVersion { get; set; } = new();

    public ObservableCollection<ChatItemModel> ChatItems { get; set; } = new();

    public Prop<object> CurrentView { get; set; } = new();

    private InitializingGameWindowModel initializing;
    private DraftVoteModel draftVote;
    private PickBanViewModel pickBan;
    private BargainingViewModel bargaining;
    private StrikingOutModel strikingOut;
    private StrikingViewModel striking;
    private HeroesDraftViewModel heroesDraft;
    private InProgressModel inProgress;
    private ResultReportPreviewModel resultReportPreview;
    private FinishedModel finished;
    private CanceledModel canceled;

    public GameWindowStore()
    {
        ResetGameWindow();
    }

    /// <summary>
    /// Before a new search: empties the chat and starts every page afresh, showing Initializing.
    /// </summary>
    public void ResetGameWindow()
    {
        ChatItems.Clear();
        CurrentGameStatus.Value = GameStatus.Initializing;
        initializing = new InitializingGameWindowModel();
        draftVote = new DraftVoteModel();
        draftVote.AcceptCommand = SendCommand(() => new UserSelection { DraftType = draftVote.GetDraftType() }, null);
        pickBan = new PickBanViewModel();
        pickBan.PickCommand = SendCommand(() => pickBan.CastleModels.FirstOrDefault(e => e.IsChecked.Value) is { } castle
            ? new UserSelection { PickedCastle = castle.CastleType } : null, pickBan.ResetSelection);
        pickBan.BanCommand = SendCommand(() => pickBan.GetBanSelection() is { } castleType
            ? new UserSelection { BannedCastle = castleType } : null, pickBan.ResetSelection);
        bargaining = new BargainingViewModel();
        bargaining.PickCommand = SendCommand(() => new UserSelection { PickedCreatures = CheckedCreatures(bargaining.FirstUserAllowedCreatures, bargaining.SecondUserAllowedCreatures) }, bargaining.ResetSelection);
        bargaining.BanCommand = SendCommand(() => new UserSelection { BannedCreatures = CheckedCreatures(bargaining.FirstUserAllowedCreatures, bargaining.SecondUserAllowedCreatures) }, bargaining.ResetSelection);
        strikingOut = new StrikingOutModel();
        strikingOut.AcceptCommand = SendCommand(() => strikingOut.GetBanId() is { } pairId
            ? new UserSelection { BannedPairId = pairId } : null, strikingOut.ResetSelection);
        striking = new StrikingViewModel();
        striking.BanCommand = SendCommand(() => new UserSelection { BannedCreatures = CheckedCreatures(striking.AllCreatures) }, striking.ResetSelection);
        heroesDraft = new HeroesDraftViewModel();
        heroesDraft.PickCommand = SendCommand(() => heroesDraft.HeroModels.FirstOrDefault(e => e.IsChecked.Value) is { } hero
            ? new UserSelection { PickedHero = hero.HeroType } : null, heroesDraft.ResetSelection);
        heroesDraft.BanCommand = SendCommand(() => heroesDraft.HeroesMatchUpModels.FirstOrDefault(e => e.IsChecked.Value) is { } matchUp
            ? new UserSelection { BannedMatchUp = new HeroesMatchUpModel { FirstHero = matchUp.FirstHero, SecondHero = matchUp.SecondHero, IsEnabled = matchUp.IsEnabled } }
            : null, heroesDraft.ResetSelection);
        inProgress = new InProgressModel();
        resultReportPreview = new ResultReportPreviewModel();
        finished = new FinishedModel();
        canceled = new CanceledModel();
        CurrentView.Value = initializing;
    }

    /// <summary>
    /// A game state from the server. The first one of a game opens it: the game tab is enabled and
    /// shown, the VPN opens and the search ends. Then the page of the status is updated and shown.
    /// </summary>
    public void Update(GameState gameState)
    {
        if (!ConnectionInformation.IsGameInitialized.Value)
        {
            ConnectionInformation.IsGameInitialized.Value = true;
            _ = KernelHelper.Get<IVpnManager>().OpenVpnConnection();
            KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(false);
            SideBarManager.Navigate(KernelHelper.Get<GameTab>());
        }

        var previousStatus = CurrentGameStatus.Value;
        CurrentGameStatus.Value = gameState.Status;
        SearchType.Value = gameState.SearchType;
        GameVersion.Value = gameState.GameVersion;

        if (gameState.Status == GameStatus.WaitingForResult)
        {
            // The report starts afresh once, when the stage begins; later states (the opponent's
            // report) only update it, so the user's own choices stay.
            if (previousStatus == GameStatus.WaitingForResult)
            {
                resultReportPreview.ResultReportViewModel.Update(gameState);
                return;
            }

            resultReportPreview.Update(gameState);
            CurrentView.Value = KernelHelper.UserSettings.IsResultReportPreviewNeverShowAgain
                ? resultReportPreview.ResultReportViewModel
                : resultReportPreview;
            return;
        }

        var page = GetPage(gameState);
        page.Update(gameState);
        CurrentView.Value = page;
    }

    /// <summary>
    /// The heroes draft and the creature striking have no status of their own: they come as the
    /// pick-ban and the strikeout stages whose state carries their model.
    /// </summary>
    private IGameWindowUpdater GetPage(GameState gameState)
    {
        return gameState.Status switch
        {
            GameStatus.DraftTypeVote => draftVote,
            GameStatus.PickBanVote => gameState.HeroesDraftModel != null ? heroesDraft : pickBan,
            GameStatus.BargainingVote => bargaining,
            GameStatus.StrikeoutVote => gameState.StrikingModel != null ? striking : strikingOut,
            GameStatus.InProgress or GameStatus.Launched or GameStatus.SavingLauched => inProgress,
            GameStatus.Finished => finished,
            GameStatus.Canceled => canceled,
            _ => initializing
        };
    }

    /// <summary>
    /// Sends the page's selection, if there is one, then clears the page's check marks.
    /// </summary>
    private static RelayCommand SendCommand(Func<UserSelection> getSelection, Action resetSelection)
    {
        return new RelayCommand(_ =>
        {
            var selection = getSelection();
            if (selection == null)
            {
                return;
            }

            KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage { UserSelection = selection });
            resetSelection?.Invoke();
        });
    }

    private static CreatureSelection CheckedCreatures(params IEnumerable<CreatureUiModel>[] lists)
    {
        return new CreatureSelection { CreatureTypes = { lists.SelectMany(e => e).Where(e => e.IsChecked.Value).Select(e => e.CreatureType) } };
    }
}
