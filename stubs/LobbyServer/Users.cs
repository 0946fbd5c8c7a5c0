// Stand-in for the game's server: the registered users and their standing in each game version,
// kept in memory for as long as the server runs.
using System.Security.Cryptography;
using Enums;
using HeroesVLobby.Enums;
using HeroTypeEnum;
using LobbyServiceContracts;

namespace LobbyServer;

public class User
{
    public long Id { get; init; }
    public string Email { get; init; }
    public string Name { get; init; }
    public string Password { get; init; }
    public string Token { get; set; }
    public Dictionary<GameVersion, Standing> Standings { get; } = new();
}

/// <summary>
/// A user's games in one game version. Every user starts at 1000; the castle and hero are those
/// of the last game reported.
/// </summary>
public class Standing
{
    public long Rating { get; set; } = 1000;
    public long Games { get; set; }
    public long Wins { get; set; }
    public CastleType Castle { get; set; }
    public HeroType Hero { get; set; }
}

public class Users
{
    private readonly object gate = new();
    private readonly List<User> users = new();

    /// <summary>
    /// Null when the email or the name is taken.
    /// </summary>
    public User Register(string email, string name, string password)
    {
        lock (gate)
        {
            if (users.Any(e => string.Equals(e.Email, email, StringComparison.OrdinalIgnoreCase) || e.Name == name))
            {
                return null;
            }

            var user = new User { Id = users.Count + 1, Email = email, Name = name, Password = password, Token = NewToken() };
            users.Add(user);
            return user;
        }
    }

    /// <summary>
    /// Each login gives the user a new token; null when the email or the password is wrong.
    /// </summary>
    public User Login(string email, string password)
    {
        lock (gate)
        {
            var user = users.FirstOrDefault(e => string.Equals(e.Email, email, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != password)
            {
                return null;
            }

            user.Token = NewToken();
            return user;
        }
    }

    /// <summary>
    /// The user whose token the "authorization: Bearer {token}" header carries, if any.
    /// </summary>
    public User ByAuthorization(string authorization)
    {
        var token = authorization?.StartsWith("Bearer ") == true ? authorization["Bearer ".Length..] : null;
        lock (gate)
        {
            return string.IsNullOrEmpty(token) ? null : users.FirstOrDefault(e => e.Token == token);
        }
    }

    public User ById(long id)
    {
        lock (gate)
        {
            return users.FirstOrDefault(e => e.Id == id);
        }
    }

    /// <summary>
    /// Counts a finished game for one of its players.
    /// </summary>
    public void Record(long userId, GameVersion gameVersion, long ratingChange, bool isWin, CastleType castle, HeroType hero)
    {
        lock (gate)
        {
            var standing = StandingOf(ById(userId), gameVersion);
            standing.Rating += ratingChange;
            standing.Games++;
            standing.Wins += isWin ? 1 : 0;
            standing.Castle = castle;
            standing.Hero = hero;
        }
    }

    /// <summary>
    /// Every user's standing in the game version, best rating first.
    /// </summary>
    public List<LeaderboardUserModel> Leaderboard(GameVersion gameVersion)
    {
        lock (gate)
        {
            return users.Select(e => (User: e, Standing: e.Standings.GetValueOrDefault(gameVersion) ?? new Standing()))
                        .OrderByDescending(e => e.Standing.Rating)
                        .ThenBy(e => e.User.Name, StringComparer.Ordinal)
                        .Select((e, i) => new LeaderboardUserModel
                        {
                            Position = i + 1,
                            UserId = e.User.Id,
                            UserName = e.User.Name,
                            Rating = e.Standing.Rating,
                            GamesCount = e.Standing.Games,
                            HeroType = e.Standing.Hero,
                            CastleType = e.Standing.Castle,
                            WinRate = e.Standing.Games == 0 ? 0 : 100.0 * e.Standing.Wins / e.Standing.Games,
                            UserType = UserType.Regular
                        })
                        .ToList();
        }
    }

    /// <summary>
    /// The game versions the user has played.
    /// </summary>
    public List<GameVersion> PlayedVersions(long userId)
    {
        lock (gate)
        {
            return ById(userId)?.Standings.Keys.ToList() ?? [];
        }
    }

    private static Standing StandingOf(User user, GameVersion gameVersion)
    {
        if (!user.Standings.TryGetValue(gameVersion, out var standing))
        {
            standing = new Standing();
            user.Standings.Add(gameVersion, standing);
        }

        return standing;
    }

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
}
