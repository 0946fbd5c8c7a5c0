// Stand-in for the game's server: the lobby session stream and the leaderboard and profile calls,
// answered from the lobby and the users kept in memory.
using Grpc.Core;
using LobbyServiceContracts;

namespace LobbyServer;

public class LobbyGrpcService(Lobby lobby, Users users) : LobbyService.LobbyServiceBase
{
    /// <summary>
    /// Opened with the headers "authorization" (Bearer token of a login) and "id" (the user's id);
    /// the user is online while the stream is open.
    /// </summary>
    public override async Task Connect(IAsyncStreamReader<RequestMessage> requestStream,
        IServerStreamWriter<ResponseMessage> responseStream, ServerCallContext context)
    {
        var user = users.ByAuthorization(context.RequestHeaders.GetValue("authorization"));
        var id = context.RequestHeaders.GetValue("id");
        if (user == null || (id != null && id != user.Id.ToString()))
        {
            throw new RpcException(new Status(StatusCode.Unauthenticated, "Log in first"));
        }

        var session = lobby.Join(user);
        var writing = Task.Run(async () =>
        {
            await foreach (var message in session.Outbox.Reader.ReadAllAsync(context.CancellationToken))
            {
                await responseStream.WriteAsync(message);
            }
        });
        try
        {
            await foreach (var message in requestStream.ReadAllAsync(context.CancellationToken))
            {
                lobby.Handle(session, message);
            }
        }
        finally
        {
            lobby.Leave(session);
            await writing.ContinueWith(_ => { });
        }
    }

    /// <summary>
    /// Every user's row in the game version; CurrentUser is the caller's row when the
    /// "authorization" header names a user.
    /// </summary>
    public override Task<LeaderboardResponse> GetLeaderboard(LeaderboardRequest request, ServerCallContext context)
    {
        var rows = users.Leaderboard(request.GameVersion);
        var caller = users.ByAuthorization(context.RequestHeaders.GetValue("authorization"));
        var response = new LeaderboardResponse { CurrentUser = rows.FirstOrDefault(e => e.UserId == caller?.Id) };
        response.Users.AddRange(rows);
        return Task.FromResult(response);
    }

    /// <summary>
    /// The user's name and row in each game version played.
    /// </summary>
    public override Task<ProfileResponse> GetProfile(ProfileRequest request, ServerCallContext context)
    {
        var user = users.ById(request.UserId) ?? throw new RpcException(new Status(StatusCode.NotFound, "No such user"));
        var response = new ProfileResponse { UserName = user.Name };
        response.Ratings.AddRange(users.PlayedVersions(request.UserId)
                                       .Select(e => users.Leaderboard(e).First(row => row.UserId == request.UserId)));
        return Task.FromResult(response);
    }
}
