/*
 * Opens and closes a VPN connection through an injected IVpnConnector and reports progress in
 * ConnectionInformation.VpnConnectionStatus. Opening starts a long-running worker that connects,
 * checks every 30 seconds while connected, retries every 2 seconds otherwise, and forces a
 * reconnect after more than five failed checks. A normal close is delayed by 30 minutes and is
 * cancelled by a new open; a forced close disconnects at once. A one-slot semaphore serializes
 * opening, close scheduling, disconnecting and the worker's failure handling. The token sources
 * are static and shared across instances.
 */
using HeroesVLobby.Configs;
using HeroesVLobby.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Properties;
using LobbyServiceContracts;
using Serilog;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using HeroesVLobby.Сmd;
using HOMM5.Localization;

namespace HeroesVLobby.Managers;

public class VpnManager : IVpnManager, IDisposable
{
    private readonly IVpnConnector vpnConnector;
    public const string universeConnectionName = "Heroes_V_Lobby_Server";
    private string currentConnectionName;
    private static CancellationTokenSource? workerToken;
    private static CancellationTokenSource? disconnectionToken;
    /// <summary>
    /// Not reentrant: a method that holds the semaphore must not call Disconnect, because
    /// Disconnect waits on the same semaphore.
    /// </summary>
    private readonly SemaphoreSlim semaphoreSlim = new(1);

    public VpnManager(IVpnConnector vpnConnector)
    {
        this.vpnConnector = vpnConnector;
    }

    public async Task OpenVpnConnection()
    {
        if (KernelHelper.UserSettings.IsVpnDisabled)
        {
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Disabled;
            return;
        }

        if (!KernelHelper.BinConfig.IsVpnConfigured)
        {
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.IsNotConfigured;
            return;
        }

        await semaphoreSlim.WaitAsync();

        try
        {
            // Cancels a pending delayed close, so reopening within 30 minutes keeps the current
            // connection.
            disconnectionToken?.Cancel();

            // Already connecting or connected, so nothing starts. The finally block still releases
            // the semaphore.
            if (ConnectionInformation.VpnConnectionStatus.Value is VpnConnectionStatus.Connected or VpnConnectionStatus.Connecting)
            {
                return;
            }

            workerToken?.Cancel();
            workerToken = new CancellationTokenSource();

            currentConnectionName = universeConnectionName;

            // StartNew with a Task-returning lambda yields Task<Task>. Awaiting only the outer
            // task means this method returns while the worker keeps running.
            await Task.Factory.StartNew(() => VpnConnectionWorker(workerToken.Token, currentConnectionName), TaskCreationOptions.LongRunning);
        }
        finally
        {
            semaphoreSlim.Release();
        }
    }

    public async Task CloseVpnConnection(bool force = false)
    {
        if (KernelHelper.UserSettings.IsVpnDisabled)
        {
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Disabled;
            return;
        }

        if (!KernelHelper.BinConfig.IsVpnConfigured)
        {
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.IsNotConfigured;
            return;
        }

        if (!force)
        {
            await semaphoreSlim.WaitAsync();

            try
            {
                disconnectionToken?.Cancel();
                disconnectionToken = new CancellationTokenSource();

                // The same Task<Task> pattern applies: the semaphore is released at once, while
                // the 30-minute wait runs on its own.
                await Task.Factory.StartNew(async () =>
                {
                    // Captures this source, so a later close that replaces the static field
                    // cancels this wait rather than being confused with it.
                    var token = disconnectionToken;
                    await Task.Delay(TimeSpan.FromMinutes(30), token.Token);

                    // Covers a cancellation that arrives just as the delay finishes. A
                    // cancellation during the delay throws instead and ends the task.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    await Disconnect();
                });
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }
        else
        {
            // A forced close skips the delay. Disconnect takes the semaphore itself.
            await Disconnect();
        }
    }

    private async Task Disconnect()
    {
        await semaphoreSlim.WaitAsync();

        try
        {
            workerToken?.Cancel();
            workerToken = null;

            // The status is set to Disconnected before the connector call, even if that call later
            // fails.
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Disconnected;

            // Null when no connection has been opened yet, so there is nothing to disconnect.
            if (currentConnectionName != null)
            {
                await vpnConnector.Disconnect(currentConnectionName);
            }
        }
        finally
        {
            semaphoreSlim.Release();
        }
    }

    public async Task RefreshVpnConfig()
    {
        if (!Directory.Exists(PathHelper.VpnDirectory))
        {
            return;
        }

        var authSettings = KernelHelper.AuthSettings;

        var config = VpnConfigTemplate.CreateVpnConfig().FillVpnCredentials(authSettings.VpnCredentials);

        // Stops the connector's Windows service and waits 5 seconds before overwriting the config
        // file.
        vpnConnector.StopWindowsService();
        await Task.Delay(TimeSpan.FromSeconds(5));

        await File.WriteAllTextAsync(PathHelper.VpnClientConfig, config);
    }

    public void Dispose()
    {
        // Only the disabled setting is checked here, unlike the open and close methods.
        if (KernelHelper.UserSettings.IsVpnDisabled)
        {
            return;
        }

        workerToken?.Cancel();
        workerToken = null;
        ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Disconnected;
        vpnConnector.DeactivateConnector();
    }

    private async Task VpnConnectionWorker(CancellationToken cancellationToken, string connectionName)
    {
        try
        {
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Connecting;
            await vpnConnector.Connect(connectionName);
            // Counts failed checks since the worker started or since the last forced reconnect. A
            // successful check does not reset it, so the sixth failure triggers a reconnect.
            var errorCounter = 0;
            while (!cancellationToken.IsCancellationRequested)
            {
                if (await vpnConnector.IsConnected())
                {
                    ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Connected;

                    // Cancellation throws out of this delay. The catch block does not log it, and
                    // the finally block does not restart the worker.
                    await Task.Delay(TimeSpan.FromSeconds(30), cancellationToken);
                }
                else
                {
                    await semaphoreSlim.WaitAsync(cancellationToken);
                    try
                    {
                        // Stops if cancellation arrived while waiting for the semaphore.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        errorCounter++;

                        if (errorCounter > 5)
                        {
                            errorCounter = 0;

                            // ConnectionError is set before the repeated Connect call.
                            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.ConnectionError;
                            await vpnConnector.Connect(connectionName, true);
                        }
                    }
                    finally
                    {
                        semaphoreSlim.Release();
                    }

                    await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
                }
            }
        }
        catch (Exception e)
        {
            if (!cancellationToken.IsCancellationRequested)
            {
                Log.Error(e, AppLocalization.ClientQueryString("CLIENT/ERRORS/VPN_CONNECTION_ERROR"));
            }
        }
        finally
        {
            // On any exit that was not caused by cancellation, including an error, the status
            // becomes ConnectionError and the worker calls itself again after 2 seconds, one call
            // nested inside another.
            if (!cancellationToken.IsCancellationRequested)
            {
                ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.ConnectionError;

                await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
                await VpnConnectionWorker(cancellationToken, connectionName);
            }
        }
    }
}
