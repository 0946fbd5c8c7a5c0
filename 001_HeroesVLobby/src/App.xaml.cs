using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using HeroesVLobby.AuthForm;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.SelfUpdate;
using HeroesVLobby.Sidebar;
using HeroesVLobby.Sidebar.SideBarElements;
using HeroesVLobby.Сmd;
using HOMM5.Localization;
using Serilog;

namespace HeroesVLobby;

/// <summary>
/// The client's start: settings and container, one instance, the chosen theme, the saves backup,
/// the self-update, then the AuthWindow; after a login StartSession opens the lobby. Windows are
/// hidden and shown again, so the app ends only when the main, auth or update window is closed.
/// </summary>
public partial class App : Application
{
    private const string instanceMutexName = "HeroesVLobby";

    /// <summary>
    /// Held while this instance runs, unless AppConfig.IsMultiInstancesEnabled.
    /// </summary>
    private static Mutex instanceMutex;

    /// <summary>
    /// False in a second instance that ends at once, so its exit leaves the VPN of the first alone.
    /// </summary>
    private static bool isStarted;

    public static Dispatcher AppDispatcher => Current.Dispatcher;

    /// <summary>
    /// Starts a new process of the client and ends this one, releasing the single-instance guard
    /// first so the new process may start.
    /// </summary>
    public static void Restart()
    {
        instanceMutex?.ReleaseMutex();
        instanceMutex?.Dispose();
        instanceMutex = null;
        Process.Start(Environment.ProcessPath!);
        Current.Shutdown();
    }

    /// <summary>
    /// The rest of the start, after GrpcConnectionManager signed the user in: the lobby stream, the
    /// VPN's first-run configuration, the mod updates, the menu, then the main window on the lobby.
    /// A failure is shown and leaves the user on the AuthWindow.
    /// </summary>
    public static async Task StartSession()
    {
        var connection = KernelHelper.Get<GrpcConnectionManager>();
        try
        {
            connection.Connect();

            // The VPN client comes with the client's files (VPNClient.zip); its account needs the
            // VPN credentials of the login.
            if (!KernelHelper.BinConfig.IsVpnConfigured && Directory.Exists(PathHelper.VpnDirectory))
            {
                await KernelHelper.Get<IVpnManager>().RefreshVpnConfig();
                var isConfigured = await KernelHelper.Get<IVpnConnector>().Configure(VpnManager.universeConnectionName);
                KernelHelper.UpdateBinSettings(e => e.IsVpnConfigured = isConfigured);
            }

            var updates = KernelHelper.Get<GameVersionManager>().CheckUpdates();
            if (updates.Count > 0)
            {
                var updateWindow = KernelHelper.Get<UpdateWindow>();
                updateWindow.Show();
                await SelfUpdater.ExecModUpdates(updates);
                updateWindow.Hide();
            }

            SideBarContainer.SetDefaultMenu();
            KernelHelper.Get<MainWindow>().Show();
            KernelHelper.Get<AuthWindow>().Hide();
            SideBarManager.Navigate(KernelHelper.Get<LobbyTab>());
        }
        catch (Exception ex)
        {
            DialogManager.Error("Error", ex.Message, NativeDialogButtons.Accept);
            await connection.Disconnect();
        }
    }

    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        Log.Logger = new LoggerConfiguration()
            .WriteTo.File(PathHelper.GetClientPathFor(Path.Combine("Logs", "client.log")), rollingInterval: RollingInterval.Day)
            .CreateLogger();

        // The first use of KernelHelper loads the settings and builds the container.
        if (!KernelHelper.AppConfig.IsMultiInstancesEnabled)
        {
            instanceMutex = new Mutex(true, instanceMutexName, out var isFirstInstance);
            if (!isFirstInstance)
            {
                instanceMutex.Dispose();
                instanceMutex = null;
                Shutdown();
                return;
            }
        }

        isStarted = true;
        Resources.MergedDictionaries.Add(new ResourceDictionary
        {
            Source = new Uri($"pack://application:,,,/src/Themes/{KernelHelper.UserSettings.ColorTheme}.xaml")
        });
        KernelHelper.Get<GameSavesManager>().RunBackUpTasks();

        var updateWindow = KernelHelper.Get<UpdateWindow>();
        updateWindow.Show();
        try
        {
            if (await SelfUpdater.ExecAppUpdate())
            {
                Restart();
                return;
            }
        }
        catch (Exception ex)
        {
            // As when a download fails, the client goes on with the files it has.
            DialogManager.Error("Error", AppLocalization.ClientQueryString("CLIENT/UPDATES/UPDATING_ERROR") + ex.Message, NativeDialogButtons.Accept);
        }

        updateWindow.Hide();
        await KernelHelper.Get<AuthWindow>().Open();
    }

    protected override void OnExit(ExitEventArgs e)
    {
        if (isStarted && Directory.Exists(PathHelper.VpnDirectory))
        {
            KernelHelper.Get<VpnManager>().Dispose();
        }

        Log.CloseAndFlush();
        base.OnExit(e);
    }
}
