// Stand-in for the game's server: sign-in and registration against the users kept in memory. The
// roles come from the lists of emails in appsettings.json, the VPN credentials from its
// VpnCredentials section.
using AuthContracts;
using Grpc.Core;

namespace LobbyServer;

public class AuthGrpcService(Users users, IConfiguration configuration) : AuthService.AuthServiceBase
{
    public override Task<LoginResponse> Login(LoginRequest request, ServerCallContext context)
    {
        var user = users.Login(request.Email, request.Password)
                   ?? throw new RpcException(new Status(StatusCode.Unauthenticated, "Wrong email or password"));
        return Task.FromResult(Response(user));
    }

    public override Task<LoginResponse> Register(RegisterRequest request, ServerCallContext context)
    {
        if (string.IsNullOrWhiteSpace(request.Email) || string.IsNullOrWhiteSpace(request.UserName) || string.IsNullOrEmpty(request.Password))
        {
            throw new RpcException(new Status(StatusCode.InvalidArgument, "Email, user name and password are required"));
        }

        var user = users.Register(request.Email.Trim(), request.UserName.Trim(), request.Password)
                   ?? throw new RpcException(new Status(StatusCode.AlreadyExists, "The email or the user name is taken"));
        return Task.FromResult(Response(user));
    }

    private LoginResponse Response(User user)
    {
        var isSuperAdmin = HasRole("SuperAdmins", user);
        var response = new LoginResponse
        {
            Id = user.Id,
            AuthToken = user.Token,
            UserName = user.Name,
            IsSuperAdmin = isSuperAdmin,
            IsModerator = HasRole("Moderators", user),
            VpnCredentials = configuration.GetSection("VpnCredentials").Get<VpnCredentials>() ?? new VpnCredentials()
        };
        if (isSuperAdmin)
        {
            response.UserAdminModes.AddRange(FileGrpcService.Data.GameVersionConfigurations.Select(e => e.GameVersion));
        }

        return response;
    }

    private bool HasRole(string role, User user)
    {
        return configuration.GetSection(role).Get<string[]>()?.Contains(user.Email, StringComparer.OrdinalIgnoreCase) == true;
    }
}
