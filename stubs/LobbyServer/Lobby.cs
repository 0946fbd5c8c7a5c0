// Stand-in for the game's server: the lobby kept in memory, its online list, chat, search queue,
// match offers and games. It has none of the real server's draft rules: each draft stage takes the
// smallest steps that reach both halves of the client's page, the turn passing between the players.
// One lock guards it all; each session's messages go out through its outbox.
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
    /// <summary>The heroes each player picked in the heroes draft, the first user's first.</summary>
    public List<HeroType>[] PickedHeroes { get; } = [new(), new()];
}

public class Lobby(Users users, ILogger<Lobby> logger)
{
    /// <summary>How long a match offer waits for both answers (the client counts down 30 s).</summary>
    private static readonly TimeSpan matchTimeout = TimeSpan.FromSeconds(30);
    /// <summary>How long a game is played before the players are asked for its result.</summary>
    private static readonly TimeSpan resultDelay = TimeSpan.FromSeconds(5);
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
    /// Every player is told that the match is canceled. The decliner, or on a timeout whoever did
    /// not accept, leaves the search; the others are queued again.
    /// </summary>
    private void CancelMatch(Match match, Session decliner)
    {
        matches.Remove(match.Id);
        foreach (var player in match.Players)
        {
            player.Send(new ResponseMessage { MatchCanceled = new Common.Empty() });
            if (player == decliner)
            {
                player.Queued = null;
                SetStatus(player, UserStatus.Online, player.GameVersion);
                continue;
            }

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
    /// Both votes lead to the stage of the draft type voted (the first user's vote where they
    /// differ), the stage's turns to InProgress, which goes on to WaitingForResult by itself or on
    /// the first result report, and two equal reports to Finished. A selection that doesn't fit the
    /// game's status, or a stage's turn by the other player, is ignored.
    /// </summary>
    private void Select(Session session, Game game, UserSelection selection)
    {
        var state = game.State;
        var status = state.Status;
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
                if (ActiveUserId(state) != user.UserId || !Draft(game, user, selection))
                {
                    return;
                }
                break;
            default:
                return;
        }

        if (state.Status == GameStatus.InProgress && status != GameStatus.InProgress)
        {
            AwaitResult(game);
        }

        SendState(game);
    }

    /// <summary>
    /// A few seconds into the game, unless a report came first, the players are asked for its result.
    /// </summary>
    private void AwaitResult(Game game)
    {
        _ = Task.Delay(resultDelay).ContinueWith(_ =>
        {
            lock (gate)
            {
                if (game.State.Status == GameStatus.InProgress)
                {
                    game.State.Status = GameStatus.WaitingForResult;
                    SendState(game);
                }
            }
        });
    }

    private static long? ActiveUserId(GameState state) => state.StrikingModel?.ActiveUserId ?? state.HeroesDraftModel?.ActiveUserId
        ?? state.PickBanModel?.ActiveUserId ?? state.StrikeoutModel?.ActiveUserId ?? state.BargainingModel?.ActiveUserId;

    /// <summary>
    /// A turn of the stage, after which the other player acts; false, with nothing changed, for a
    /// selection that doesn't fit the stage. The last turn sets the players' castles (and heroes,
    /// where drafted) from what was chosen and the status to InProgress.
    /// </summary>
    private static bool Draft(Game game, UserModel user, UserSelection selection)
    {
        var state = game.State;
        var opponent = user.IsFirstUser ? state.SecondUser : state.FirstUser;
        return selection.MessageCase switch
        {
            Case.PickedCastle or Case.BannedCastle when state.PickBanModel != null => PickBan(state, user, opponent, selection),
            Case.PickedHero or Case.BannedMatchUp when state.HeroesDraftModel != null => HeroesDraft(game, user, opponent, selection),
            Case.BannedPairId when state.StrikeoutModel != null && state.StrikingModel == null => Strikeout(state, opponent, selection.BannedPairId),
            Case.BannedCreatures when state.StrikingModel != null => Striking(state, user, opponent, selection.BannedCreatures),
            Case.PickedCreatures or Case.BannedCreatures when state.BargainingModel != null => Bargaining(state, user, opponent, selection),
            _ => false
        };
    }

    /// <summary>
    /// Picks from the pool while more than two of its castles are enabled (the client's rule), then
    /// one ban each of a castle the opponent picked; each player plays the first castle left.
    /// </summary>
    private static bool PickBan(GameState state, UserModel user, UserModel opponent, UserSelection selection)
    {
        var model = state.PickBanModel;
        var isPickStage = model.CastlesPool.Count(e => e.IsEnabled) > 2;
        var castle = selection.MessageCase == Case.PickedCastle
            ? model.CastlesPool.FirstOrDefault(e => isPickStage && e.IsEnabled && e.CastleType == selection.PickedCastle)
            : (user.IsFirstUser ? model.SecondUserSelection : model.FirstUserSelection)
                .FirstOrDefault(e => !isPickStage && e.IsEnabled && e.CastleType == selection.BannedCastle);
        if (castle == null)
        {
            return false;
        }

        castle.IsEnabled = false;
        if (isPickStage)
        {
            (user.IsFirstUser ? model.FirstUserSelection : model.SecondUserSelection).Add(new CastleModel { CastleType = castle.CastleType, IsEnabled = true });
        }

        model.ActiveUserId = opponent.UserId;
        if (model.FirstUserSelection.Any(e => !e.IsEnabled) && model.SecondUserSelection.Any(e => !e.IsEnabled))
        {
            Play(state, model.FirstUserSelection.First(e => e.IsEnabled).CastleType, model.SecondUserSelection.First(e => e.IsEnabled).CastleType);
        }

        return true;
    }

    /// <summary>
    /// Two heroes picked each give the four match-ups of a first user's hero and a second user's;
    /// after one ban each the first match-up left is played.
    /// </summary>
    private static bool HeroesDraft(Game game, UserModel user, UserModel opponent, UserSelection selection)
    {
        var model = game.State.HeroesDraftModel;
        if (selection.MessageCase == Case.PickedHero)
        {
            var hero = model.HeroesPool.FirstOrDefault(e => !model.PickStageIsFinished && e.IsEnabled && e.HeroType == selection.PickedHero);
            if (hero == null)
            {
                return false;
            }

            hero.IsEnabled = false;
            game.PickedHeroes[user.IsFirstUser ? 0 : 1].Add(hero.HeroType);
            model.PickStageIsFinished = game.PickedHeroes.All(e => e.Count == 2);
            if (model.PickStageIsFinished)
            {
                model.MatchUps.AddRange(game.PickedHeroes[0].SelectMany(first => game.PickedHeroes[1]
                    .Select(second => new HeroesMatchUpModel { FirstHero = first, SecondHero = second, IsEnabled = true })));
            }
        }
        else
        {
            var matchUp = model.MatchUps.FirstOrDefault(e => e.IsEnabled && e.FirstHero == selection.BannedMatchUp.FirstHero
                                                             && e.SecondHero == selection.BannedMatchUp.SecondHero);
            if (matchUp == null)
            {
                return false;
            }

            matchUp.IsEnabled = false;
            if (model.MatchUps.Count(e => !e.IsEnabled) == 2)
            {
                var played = model.MatchUps.First(e => e.IsEnabled);
                game.State.FirstUser.HeroType = played.FirstHero;
                game.State.SecondUser.HeroType = played.SecondHero;
                Play(game.State, played.FirstHero.GetCastleType(), played.SecondHero.GetCastleType());
            }
        }

        model.ActiveUserId = opponent.UserId;
        return true;
    }

    /// <summary>
    /// After one pair banned each, the creature striking of files.json's creatures follows.
    /// </summary>
    private static bool Strikeout(GameState state, UserModel opponent, long pairId)
    {
        var model = state.StrikeoutModel;
        var pair = model.Pairs.FirstOrDefault(e => !e.IsBanned && e.Number == pairId);
        if (pair == null)
        {
            return false;
        }

        pair.IsBanned = true;
        model.ActiveUserId = opponent.UserId;
        if (model.Pairs.Count(e => e.IsBanned) == 2)
        {
            state.StrikingModel = new StrikingModel { ActiveUserId = opponent.UserId };
            state.StrikingModel.Creatures.AddRange(FileGrpcService.Data.Creatures.Select(e => new StrikingCreatureModel
            {
                IsEnabled = true, CreatureType = e.CreatureType, CreatureName = e.CreatureName, ImageName = e.ImageName, Level = e.Level
            }));
        }

        return true;
    }

    /// <summary>
    /// The struck creatures are disabled and join the striker's selection; after one strike each
    /// the castles of the first pair not banned are played.
    /// </summary>
    private static bool Striking(GameState state, UserModel user, UserModel opponent, CreatureSelection selection)
    {
        var model = state.StrikingModel;
        var struck = model.Creatures.Where(e => e.IsEnabled && selection.CreatureTypes.Contains(e.CreatureType)).ToList();
        if (struck.Count == 0)
        {
            return false;
        }

        struck.ForEach(e => e.IsEnabled = false);
        (user.IsFirstUser ? model.FirstUserSelection : model.SecondUserSelection).AddRange(struck.Select(e => e.Clone()));
        model.ActiveUserId = opponent.UserId;
        if (model.FirstUserSelection.Count > 0 && model.SecondUserSelection.Count > 0)
        {
            var pair = state.StrikeoutModel.Pairs.First(e => !e.IsBanned);
            Play(state, pair.FirstCastle, pair.SecondCastle);
        }

        return true;
    }

    /// <summary>
    /// Creatures chosen from the player's allowed list move to the player's pickable list, or,
    /// banned, to the opponent's banned list; after one pick and one ban each the bargaining is
    /// finished and each player plays the castle of their side.
    /// </summary>
    private static bool Bargaining(GameState state, UserModel user, UserModel opponent, UserSelection selection)
    {
        var model = state.BargainingModel;
        var allowed = user.IsFirstUser ? model.FirstUserAllowedCreatures : model.SecondUserAllowedCreatures;
        var creatureTypes = (selection.PickedCreatures ?? selection.BannedCreatures).CreatureTypes;
        var chosen = allowed.Where(e => creatureTypes.Contains(e.Creature.CreatureType)).ToList();
        if (model.IsFinished || chosen.Count == 0)
        {
            return false;
        }

        chosen.ForEach(e => allowed.Remove(e));
        (selection.MessageCase == Case.PickedCreatures
            ? user.IsFirstUser ? model.FirstUserPickableCreatures : model.SecondUserPickableCreatures
            : user.IsFirstUser ? model.SecondUserBannedCreatures : model.FirstUserBannedCreatures).AddRange(chosen);
        model.ActiveUserId = opponent.UserId;
        model.IsFinished = new[] { model.FirstUserPickableCreatures, model.SecondUserPickableCreatures,
            model.FirstUserBannedCreatures, model.SecondUserBannedCreatures }.All(e => e.Count > 0);
        if (model.IsFinished)
        {
            Play(state, model.FirstCastle, model.SecondCastle);
        }

        return true;
    }

    private static void Play(GameState state, CastleType firstUserCastle, CastleType secondUserCastle)
    {
        state.FirstUser.CastleType = firstUserCastle;
        state.SecondUser.CastleType = secondUserCastle;
        state.Status = GameStatus.InProgress;
    }

    /// <summary>
    /// Fills the model of the draft type from the castle list (and files.json's creatures for the
    /// bargaining), the first user acting first. The heroes draft, which has no status of its own,
    /// is shown with PickBanVote; a full random draw gives each player a castle and starts the game.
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
                state.PickBanModel.CastlesPool.AddRange(shuffled.Take(6).Select(e => new CastleModel { CastleType = e, IsEnabled = true }));
                break;
            case DraftType.Bargaining:
                state.Status = GameStatus.BargainingVote;
                state.BargainingModel = new BargainingModel
                {
                    FirstCastle = shuffled[0], SecondCastle = shuffled[1], TargetCastle = shuffled[0],
                    ActiveUserId = activeUserId, IsStarted = true
                };
                var creatures = FileGrpcService.Data.Creatures.Select(e => new BargainingCreatureModel { IsSelectable = true, Creature = e }).ToList();
                state.BargainingModel.FirstUserAllowedCreatures.AddRange(creatures);
                state.BargainingModel.SecondUserAllowedCreatures.AddRange(creatures.Select(e => e.Clone()));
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
                Play(state, shuffled[0], shuffled[1]);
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
