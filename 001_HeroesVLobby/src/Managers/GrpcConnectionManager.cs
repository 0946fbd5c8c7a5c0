using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AuthContracts;
using Common;
using Enums;
using FileServiceContracts;
using Grpc.Core;
using HeroesVLobby.Configs;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.GameWindow;
using HeroesVLobby.IoC;
using HeroesVLobby.LobbyWindow;
using LobbyServiceContracts;
using Serilog;

namespace HeroesVLobby.Managers;

/// <summary>
/// The client's link to the lobby server, over the container's one channel to AppConfig.ServerUrl.
/// After a login, Connect opens the lobby stream; each message the server pushes is handed, in
/// order, to its handler on the UI thread, and WriteMessage sends the user's actions one at a time.
/// </summary>
public class GrpcConnectionManager
{
    private readonly LobbyService.LobbyServiceClient lobbyClient;
    private readonly AuthService.AuthServiceClient authClient;
    private readonly FileService.FileServiceClient fileClient;

    /// <summary>
    /// A request stream takes one write at a time; opening and ending the stream also wait here.
    /// </summary>
    private readonly SemaphoreSlim streamLock = new(1);
    private AsyncDuplexStreamingCall<RequestMessage, ResponseMessage> call;
    private CancellationTokenSource connectionToken;

    public GrpcConnectionManager(LobbyService.LobbyServiceClient lobbyClient, AuthService.AuthServiceClient authClient,
        FileService.FileServiceClient fileClient)
    {
        this.lobbyClient = lobbyClient;
        this.authClient = authClient;
        this.fileClient = fileClient;
    }

    /// <summary>
    /// True when the server accepted the login; the user is then signed in (see SignIn). A refusal
    /// or an unreachable server is shown in an error dialog and gives false.
    /// </summary>
    public Task<bool> Login(string email, string password)
    {
        return SignIn(() => authClient.LoginAsync(new LoginRequest { Email = email, Password = password }), email, password);
    }

    /// <summary>
    /// Registers a new user and signs them in, as Login does.
    /// </summary>
    public Task<bool> Register(string email, string userName, string password)
    {
        return SignIn(() => authClient.RegisterAsync(new RegisterRequest { Email = email, UserName = userName, Password = password }), email, password);
    }

    /// <summary>
    /// Opens the lobby stream with the signed-in user's headers, after emptying the lobby's lists
    /// that the server refills and ending the search and the game, which the server dropped with
    /// the last stream. Call it on the UI thread after a successful Login or Register.
    /// </summary>
    public void Connect()
    {
        KernelHelper.Get<LobbyWindowStore>().ClearCollections();
        ConnectionInformation.IsGameInitialized.Value = false;
        KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(false);

        streamLock.Wait();
        try
        {
            connectionToken?.Cancel();
            call?.Dispose();
            connectionToken = new CancellationTokenSource();
            call = lobbyClient.Connect(ConnectionInformation.ExtendedAuthHeader(), cancellationToken: connectionToken.Token);
            _ = ReadMessages(call.ResponseStream, connectionToken.Token);
        }
        finally
        {
            streamLock.Release();
        }
    }

    /// <summary>
    /// Sends in the background and returns at once. A failed send is logged and shown in an
    /// error dialog; nothing is thrown to the caller.
    /// </summary>
    public void WriteMessage(RequestMessage message)
    {
        _ = Write(message);
    }

    /// <summary>
    /// Ends the lobby stream. No await here needs the UI thread, so the caller may block on it.
    /// </summary>
    public async Task Disconnect()
    {
        await streamLock.WaitAsync().ConfigureAwait(false);
        try
        {
            if (call == null)
            {
                return;
            }

            connectionToken.Cancel();
            call.Dispose();
            call = null;
        }
        finally
        {
            streamLock.Release();
        }
    }

    /// <summary>
    /// Shows the server's text of the given kind for a game version in a dialog.
    /// </summary>
    public void ShowGameVersionDescription(GameVersion gameVersion, GameInfoType gameInfoType)
    {
        _ = ShowGameVersionInfo(gameVersion, gameInfoType);
    }

    /// <summary>
    /// On success fills ConnectionInformation, keeps the credentials and the VPN credentials in
    /// AuthSettings, and loads the game version configurations and the cloud storage credentials.
    /// </summary>
    private async Task<bool> SignIn(Func<AsyncUnaryCall<LoginResponse>> signIn, string email, string password)
    {
        try
        {
            var response = await signIn();

            ConnectionInformation.Id = response.Id;
            ConnectionInformation.AuthToken = response.AuthToken;
            ConnectionInformation.UserName.Value = response.UserName;
            ConnectionInformation.AvatarId.Value = response.AvatarId;
            ConnectionInformation.IsSuperAdmin = response.IsSuperAdmin;
            ConnectionInformation.IsModerator = response.IsModerator;
            ConnectionInformation.UserAdminModes = response.UserAdminModes.ToList();
            ConnectionInformation.RankedRestrictionExpirationDate = response.RankedRestrictionExpirationDate?.ToDateTime();

            var authSettings = KernelHelper.AuthSettings;
            authSettings.VpnCredentials = response.VpnCredentials;
            authSettings.SetCredentials(email, password);
            KernelHelper.SaveAuthSettings();

            var configurations = await fileClient.GetGameVersionConfigurationsAsync(new Empty(), ConnectionInformation.AuthHeader);
            ConnectionInformation.GameVersionConfigurations = configurations.Models.ToDictionary(e => e.GameVersion);
            ConnectionInformation.GoogleCloudCredentials = await fileClient.GetGoogleCloudCredentialsAsync(new Empty(), ConnectionInformation.AuthHeader);
            return true;
        }
        catch (RpcException ex)
        {
            DialogManager.Error("Error", ex.Status.Detail, NativeDialogButtons.Accept);
            return false;
        }
    }

    private async Task ReadMessages(IAsyncStreamReader<ResponseMessage> responseStream, CancellationToken cancellationToken)
    {
        try
        {
            await foreach (var message in responseStream.ReadAllAsync(cancellationToken).ConfigureAwait(false))
            {
                // Queued, not awaited: the reader never waits for the UI thread, and the dispatcher
                // keeps the messages in order.
                _ = App.AppDispatcher.InvokeAsync(() => Handle(message));
            }
        }
        catch (Exception ex)
        {
            // An ended stream throws once Disconnect has cancelled it; only a loss is reported.
            if (!cancellationToken.IsCancellationRequested)
            {
                Log.Error(ex, "The lobby connection was lost");
                DialogManager.Error("Error", "The lobby connection was lost: " + ex.Message, NativeDialogButtons.Accept);
            }
        }
    }

    private static void Handle(ResponseMessage message)
    {
        var lobbyWindowStore = KernelHelper.Get<LobbyWindowStore>();
        switch (message.MessageCase)
        {
            case ResponseMessage.MessageOneofCase.NewLobbyChatItem:
                lobbyWindowStore.AddChatItem(message.NewLobbyChatItem);
                break;
            case ResponseMessage.MessageOneofCase.UserStatusChanged:
                lobbyWindowStore.UpdateUserStatus(message.UserStatusChanged);
                break;
            case ResponseMessage.MessageOneofCase.UserDisconnected:
                lobbyWindowStore.RemoveConnectedUser(message.UserDisconnected);
                break;
            case ResponseMessage.MessageOneofCase.DeleteUserChatItems:
                lobbyWindowStore.DeleteChatItems(message.DeleteUserChatItems);
                break;
            case ResponseMessage.MessageOneofCase.SearchState:
                lobbyWindowStore.ChangeSearchState(message.SearchState);
                break;
            case ResponseMessage.MessageOneofCase.MatchFound:
                KernelHelper.Get<MatchFoundWindow>().OpenWindow(message.MatchFound);
                break;
            case ResponseMessage.MessageOneofCase.MatchCanceled:
                KernelHelper.Get<MatchFoundWindow>().HideWindow();
                break;
            case ResponseMessage.MessageOneofCase.GameState:
                // The game has started: the accepted match offer closes and the main window returns.
                KernelHelper.Get<MatchFoundWindow>().HideWindow();
                KernelHelper.Get<GameWindowStore>().Update(message.GameState);
                break;
            case ResponseMessage.MessageOneofCase.NewGameChatItem:
                KernelHelper.Get<GameWindowStore>().ChatItems.Add(message.NewGameChatItem.ToChatItemModel());
                break;
            case ResponseMessage.MessageOneofCase.RankedRestrictionExpirationDate:
                ConnectionInformation.RankedRestrictionExpirationDate = message.RankedRestrictionExpirationDate.ToDateTime();
                break;
        }
    }

    /// <summary>
    /// A failure is reported after the lock is released: the dialog waits for the UI thread, which
    /// may itself be waiting for the lock (Connect, or a logout blocking on Disconnect).
    /// </summary>
    private async Task Write(RequestMessage message)
    {
        try
        {
            await streamLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (call == null)
                {
                    throw new InvalidOperationException("Not connected to the lobby");
                }

                await call.RequestStream.WriteAsync(message).ConfigureAwait(false);
            }
            finally
            {
                streamLock.Release();
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Sending {MessageCase} failed", message.MessageCase);
            DialogManager.Error("Error", ex.Message, NativeDialogButtons.Accept);
        }
    }

    private async Task ShowGameVersionInfo(GameVersion gameVersion, GameInfoType gameInfoType)
    {
        try
        {
            var request = new GameVersionInfoRequest { GameVersion = gameVersion, GameInfoType = gameInfoType };
            var response = await fileClient.GetGameVersionInfoAsync(request, ConnectionInformation.AuthHeader).ConfigureAwait(false);
            DialogManager.Info(gameVersion.GetFullName(), response.Text, NativeDialogButtons.Accept);
        }
        catch (RpcException ex)
        {
            DialogManager.Error("Error", ex.Status.Detail, NativeDialogButtons.Accept);
        }
    }
}
