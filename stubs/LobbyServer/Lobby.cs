// Stand-in for the game's server: the lobby kept in memory, its online list, chat, search queue,
// match offers and games. It has none of the real server's draft rules: a game takes one plain step
// per selection. One lock guards it all; each session's messages go out through its outbox.
using System.Threading.Channels;
using DraftModels;
using Enums;
using HeroesVLobby.Enums;
using HeroTypeEnum;
using HOMM5Service.Contracts.Extensions;
using LobbyServiceContracts;
using Case = DraftModels.UserSelection.MessageOneofCase;

namespace LobbyServer;

public class Session(User user)
{
    public User User { get; } = user;
    public Channel<ResponseMessage> Outbox { get; } = Channel.CreateUnbounded<ResponseMessage>();
    public UserStatus Status { get; set; }
    public GameVersion GameVersion { get; set; }
    /// <summary>The search request while the user searches, else null.</summary>
    public QueueRequest Queued { get; set; }
    public Game Game { get; set; }

    public void Send(ResponseMessage message) => Outbox.Writer.TryWrite(message);
}

public record Match(string Id, Session[] Players, QueueRequest Request)
{
    public HashSet<Session> Accepted { get; } = new();
}

public record Game(Session[] Players, GameState State)
{
    public Dictionary<long, GameResultSelection> Reports { get; } = new();
}

public class Lobby(Users users, ILogger<Lobby> logger)
{
    /// <summary>How long a match offer waits for both answers (the client counts down 30 s).</summary>
    private static readonly TimeSpan matchTimeout = TimeSpan.FromSeconds(30);
    private const long ratingStep = 25;

    private static readonly IReadOnlyList<CastleType> castles = CastleTypeExtensions.AllCastleTypes;

    private readonly object gate = new();
    private readonly Dictionary<long, Session> sessions = new();
    private readonly List<Session> queue = new();
    private readonly Dictionary<string, Match> matches = new();

    /// <summary>
    /// Puts the user online, in place of an earlier session of the same user, and sends the new
    /// session the online list.
    /// </summary>
    public Session Join(User user)
    {
        lock (gate)
        {
            if (sessions.TryGetValue(user.Id, out var earlier))
            {
                Leave(earlier);
            }

            var session = new Session(user);
            sessions.Add(user.Id, session);
            foreach (var other in sessions.Values.Where(e => e != session))
            {
                session.Send(new ResponseMessage { UserStatusChanged = Row(other) });
            }

            SetStatus(session, UserStatus.Online, default);
            return session;
        }
    }

    /// <summary>
    /// Takes the user offline: the search ends, a pending match is declined, a game is left.
    /// </summary>
    public void Leave(Session session)
    {
        lock (gate)
        {
            if (sessions.GetValueOrDefault(session.User.Id) != session)
            {
                return;
            }

            sessions.Remove(session.User.Id);
            StopSearch(session);
            if (session.Game != null)
            {
                EndGame(session.Game, GameStatus.Canceled, session);
            }

            session.Outbox.Writer.TryComplete();
            Broadcast(new ResponseMessage { UserDisconnected = new UserInfo { Id = session.User.Id } });
        }
    }

    public void Handle(Session session, RequestMessage message)
    {
        lock (gate)
        {
            if (sessions.GetValueOrDefault(session.User.Id) != session)
            {
                return;
            }

            switch (message.MessageCase)
            {
                case RequestMessage.MessageOneofCase.NewLobbyChatItem:
                    var chatItem = message.NewLobbyChatItem;
                    chatItem.UserId = session.User.Id;
                    chatItem.Name = session.User.Name;
                    chatItem.DateTime = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.UtcNow);
                    Broadcast(new ResponseMessage { NewLobbyChatItem = chatItem });
                    break;
                case RequestMessage.MessageOneofCase.QueueRequest when session.Game == null:
                    StopSearch(session);
                    session.Queued = message.QueueRequest;
                    SetStatus(session, UserStatus.InSearch, message.QueueRequest.GameVersion);
                    Enqueue(session);
                    break;
                case RequestMessage.MessageOneofCase.CancelSearch when session.Game == null:
                    StopSearch(session);
                    SetStatus(session, UserStatus.Online, session.GameVersion);
                    break;
                case RequestMessage.MessageOneofCase.MatchFoundResponse:
                    Answer(session, message.MatchFoundResponse);
                    break;
                case RequestMessage.MessageOneofCase.UserSelection when session.Game != null:
                    Select(session, session.Game, message.UserSelection);
                    break;
            }
        }
    }

    /// <summary>
    /// Offers a match with the first user queued for the same game version and search type, or
    /// queues the user.
    /// </summary>
    private void Enqueue(Session session)
    {
        var other = queue.FirstOrDefault(e => e.Queued.GameVersion == session.Queued.GameVersion
                                              && e.Queued.SearchType == session.Queued.SearchType);
        if (other == null)
        {
            queue.Add(session);
            return;
        }

        queue.Remove(other);
        var match = new Match(Guid.NewGuid().ToString(), [other, session], other.Queued);
        matches.Add(match.Id, match);
        foreach (var player in match.Players)
        {
            player.Send(new ResponseMessage { MatchFound = match.Id });
        }

        _ = Task.Delay(matchTimeout).ContinueWith(_ =>
        {
            lock (gate)
            {
                if (matches.ContainsKey(match.Id))
                {
                    CancelMatch(match, null);
                }
            }
        });
    }

    /// <summary>
    /// An answer for a match that is no longer pending (started, canceled, or not the user's) is
    /// ignored: the client declines again whenever it hides the offer.
    /// </summary>
    private void Answer(Session session, MatchFoundResponse response)
    {
        if (!matches.TryGetValue(response.MatchGuid, out var match) || !match.Players.Contains(session))
        {
            return;
        }

        if (!response.IsAccepted)
        {
            CancelMatch(match, session);
            return;
        }

        match.Accepted.Add(session);
        if (match.Accepted.Count == match.Players.Length)
        {
            matches.Remove(match.Id);
            StartGame(match);
        }
    }

    /// <summary>
    /// The decliner, or on a timeout whoever did not accept, leaves the search; the others are
    /// queued again.
    /// </summary>
    private void CancelMatch(Match match, Session decliner)
    {
        matches.Remove(match.Id);
        foreach (var player in match.Players)
        {
            if (player == decliner)
            {
                player.Queued = null;
                SetStatus(player, UserStatus.Online, player.GameVersion);
                continue;
            }

            player.Send(new ResponseMessage { MatchCanceled = new Common.Empty() });
            if (decliner == null && !match.Accepted.Contains(player))
            {
                player.Queued = null;
                player.Send(new ResponseMessage { SearchState = false });
                SetStatus(player, UserStatus.Online, player.GameVersion);
            }
            else if (player.Queued != null)
            {
                Enqueue(player);
            }
        }
    }

    private void StopSearch(Session session)
    {
        queue.Remove(session);
        foreach (var match in matches.Values.Where(e => e.Players.Contains(session)).ToList())
        {
            CancelMatch(match, session);
        }

        session.Queued = null;
    }

    private void StartGame(Match match)
    {
        var state = new GameState
        {
            GameVersion = match.Request.GameVersion,
            AmountOfPlayers = AmountOfPlayers.Two,
            SearchType = match.Request.SearchType,
            Status = GameStatus.DraftTypeVote,
            FirstUser = new UserModel { UserId = match.Players[0].User.Id, UserName = match.Players[0].User.Name, IsFirstUser = true },
            SecondUser = new UserModel { UserId = match.Players[1].User.Id, UserName = match.Players[1].User.Name }
        };
        var game = new Game(match.Players, state);
        foreach (var player in match.Players)
        {
            player.Queued = null;
            player.Game = game;
            SetStatus(player, UserStatus.InGame, state.GameVersion);
        }

        SendState(game);
    }

    /// <summary>
    /// One step per selection: both votes lead to the stage of the draft type voted (the first
    /// user's vote where they differ), any selection of that stage to InProgress, the first result
    /// report to WaitingForResult, and two equal reports to Finished. A selection that doesn't
    /// fit the game's status is ignored.
    /// </summary>
    private void Select(Session session, Game game, UserSelection selection)
    {
        var state = game.State;
        var user = state.FirstUser.UserId == session.User.Id ? state.FirstUser : state.SecondUser;
        switch (selection.MessageCase)
        {
            case Case.LeaveGame:
                EndGame(game, GameStatus.Canceled, session);
                return;
            case Case.Complaint:
                logger.LogInformation("Complaint from {User} in the game of {First} and {Second}", session.User.Name,
                    state.FirstUser.UserName, state.SecondUser.UserName);
                return;
            case Case.CancelGameRequest:
                user.IsCancellationRequested = true;
                if (state.FirstUser.IsCancellationRequested && state.SecondUser.IsCancellationRequested)
                {
                    EndGame(game, GameStatus.Canceled, null);
                    return;
                }
                break;
            case Case.DraftType when state.Status == GameStatus.DraftTypeVote:
                if (user.IsFirstUser)
                {
                    state.FirstUserDraftType = selection.DraftType;
                }
                else
                {
                    state.SecondUserDraftType = selection.DraftType;
                }

                if (state.FirstUserDraftType != DraftType.None && state.SecondUserDraftType != DraftType.None)
                {
                    EnterStage(state, state.FirstUserDraftType);
                }
                break;
            case Case.GameResultSelection when state.Status is GameStatus.InProgress or GameStatus.WaitingForResult:
                game.Reports[session.User.Id] = selection.GameResultSelection;
                state.GameResultModel = new GameResultModel { UserId = session.User.Id, GameResultSelection = selection.GameResultSelection };
                state.Status = GameStatus.WaitingForResult;
                if (game.Reports.Count == game.Players.Length && game.Reports.Values.Distinct().Count() == 1)
                {
                    Finish(game, selection.GameResultSelection);
                    return;
                }
                break;
            case not (Case.None or Case.DraftType or Case.GameResultSelection)
                when state.Status is GameStatus.PickBanVote or GameStatus.BargainingVote or GameStatus.StrikeoutVote:
                if (selection.MessageCase == Case.PickedCastle)
                {
                    user.CastleType = selection.PickedCastle;
                }
                else if (selection.MessageCase == Case.PickedHero)
                {
                    user.HeroType = selection.PickedHero;
                }

                state.Status = GameStatus.InProgress;
                break;
            default:
                return;
        }

        SendState(game);
    }

    /// <summary>
    /// Fills the model of the draft type from the castle list, the first user acting first. The
    /// heroes draft, which has no status of its own, is shown with PickBanVote; a full random
    /// draw gives each player a castle and starts the game.
    /// </summary>
    private static void EnterStage(GameState state, DraftType draftType)
    {
        var shuffled = castles.ToArray();
        Random.Shared.Shuffle(shuffled);
        var activeUserId = state.FirstUser.UserId;
        state.DraftType = draftType;
        switch (draftType)
        {
            case DraftType.PickBan:
                state.Status = GameStatus.PickBanVote;
                state.PickBanModel = new PickBanModel { ActiveUserId = activeUserId };
                state.PickBanModel.CastlesPool.AddRange(castles.Select(e => new CastleModel { CastleType = e, IsEnabled = true }));
                break;
            case DraftType.Bargaining:
                state.Status = GameStatus.BargainingVote;
                state.BargainingModel = new BargainingModel
                {
                    FirstCastle = shuffled[0], SecondCastle = shuffled[1], TargetCastle = shuffled[0],
                    ActiveUserId = activeUserId, IsStarted = true
                };
                break;
            case DraftType.Strikeout:
                state.Status = GameStatus.StrikeoutVote;
                state.StrikeoutModel = new StrikeoutModel { ActiveUserId = activeUserId };
                state.StrikeoutModel.Pairs.AddRange(Enumerable.Range(0, 5).Select(i => new CastlePair
                {
                    Number = i + 1, FirstCastle = shuffled[i], SecondCastle = shuffled[(i + 5) % shuffled.Length]
                }));
                break;
            case DraftType.HeroesDraft:
                state.Status = GameStatus.PickBanVote;
                state.HeroesDraftModel = new HeroesDraftModel { ActiveUserId = activeUserId };
                state.HeroesDraftModel.HeroesPool.AddRange(castles.SelectMany(e => e.GetHeroTypes())
                    .Select(e => new HeroModel { HeroType = e, IsEnabled = true }));
                break;
            default:
                state.Status = GameStatus.InProgress;
                state.FirstUser.CastleType = shuffled[0];
                state.SecondUser.CastleType = shuffled[1];
                break;
        }
    }

    /// <summary>
    /// The first user plays red: the player of the winning colour gains 25 rating, the other
    /// loses 25.
    /// </summary>
    private void Finish(Game game, GameResultSelection result)
    {
        var state = game.State;
        foreach (var user in new[] { state.FirstUser, state.SecondUser })
        {
            var isWin = user.IsFirstUser == (result.WinnerColorType == ColorType.Red);
            user.RatingChange = isWin ? ratingStep : -ratingStep;
            user.CastleType = user.IsFirstUser ? result.FirstUserCastle : result.SecondUserCastle;
            user.HeroType = user.IsFirstUser ? result.FirstUserHero : result.SecondUserHero;
            users.Record(user.UserId, state.GameVersion, user.RatingChange.Value, isWin, user.CastleType, user.HeroType);
        }

        EndGame(game, GameStatus.Finished, null);
    }

    /// <summary>
    /// Sends the last state to the players, except one who left, and sets them Online.
    /// </summary>
    private void EndGame(Game game, GameStatus status, Session leaver)
    {
        game.State.Status = status;
        foreach (var player in game.Players)
        {
            player.Game = null;
            if (player != leaver)
            {
                player.Send(new ResponseMessage { GameState = game.State.Clone() });
            }

            SetStatus(player, UserStatus.Online, game.State.GameVersion);
        }
    }

    private static void SendState(Game game)
    {
        foreach (var player in game.Players)
        {
            player.Send(new ResponseMessage { GameState = game.State.Clone() });
        }
    }

    /// <summary>
    /// Announces the change to everyone online; a session that has left announces nothing.
    /// </summary>
    private void SetStatus(Session session, UserStatus status, GameVersion gameVersion)
    {
        if (sessions.GetValueOrDefault(session.User.Id) != session)
        {
            return;
        }

        session.Status = status;
        session.GameVersion = gameVersion;
        Broadcast(new ResponseMessage { UserStatusChanged = Row(session) });
    }

    private void Broadcast(ResponseMessage message)
    {
        foreach (var session in sessions.Values)
        {
            session.Send(message);
        }
    }

    private static OnlineUserModel Row(Session session) => new()
    {
        Id = session.User.Id,
        UserName = session.User.Name,
        UserType = UserType.Regular,
        Status = session.Status,
        GameVersion = session.GameVersion
    };
}
