using System;
using System.Collections.Generic;
using System.IO;
using AuthContracts;
using FileServiceContracts;
using Grpc.Net.Client;
using HeroesVLobby.Configs;
using HeroesVLobby.Helpers;
using HeroesVLobby.Managers;
using HeroesVLobby.ProfileWindow;
using HeroesVLobby.SelfUpdate;
using HeroesVLobby.SelfUpdate.Download;
using HeroesVLobby.Sidebar;
using HeroesVLobby.Sidebar.SideBarElements;
using HeroesVLobby.Сmd;
using LobbyServiceContracts;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace HeroesVLobby.IoC;

/// <summary>
/// The client's container and settings. The settings are JSON files beside the client, loaded on
/// first use of this class: appconfig.json ships with the client and is only read; the others
/// start empty and are written by their Save methods. Every object the container gives is a
/// single shared instance. A class that is not registered is built on its first request, with its
/// constructor's parameters taken from the container, and kept for later requests.
/// </summary>
public static class KernelHelper
{
    private const string appConfigFile = "appconfig.json";
    private const string userSettingsFile = "usersettings.json";
    private const string binConfigFile = "binconfig.json";
    private const string authSettingsFile = "authsettings.json";

    private static readonly object saveLock = new();
    private static readonly Dictionary<Type, object> selfBound = new();
    private static readonly IServiceProvider provider;

    public static AppConfig AppConfig { get; }

    public static UserSettings UserSettings { get; }

    public static BinConfig BinConfig { get; }

    public static AuthSettings AuthSettings { get; }

    /// <summary>
    /// The empty choice of the combo box lists; it shows as a blank line.
    /// </summary>
    public static object NullItem { get; } = string.Empty;

    static KernelHelper()
    {
        AppConfig = Load<AppConfig>(appConfigFile);
        UserSettings = Load<UserSettings>(userSettingsFile);
        BinConfig = Load<BinConfig>(binConfigFile);
        AuthSettings = Load<AuthSettings>(authSettingsFile);

        var services = new ServiceCollection();
        services.AddSingleton(AppConfig);
        services.AddSingleton(UserSettings);
        services.AddSingleton(BinConfig);
        services.AddSingleton(AuthSettings);

        // A concrete class and its interface give the same instance.
        services.AddSingleton<IVpnConnector, VpnConnector>();
        services.AddSingleton<VpnManager>();
        services.AddSingleton<IVpnManager>(e => e.GetRequiredService<VpnManager>());
        services.AddSingleton<GameVersionManager>();
        services.AddSingleton<IGameVersionManager>(e => e.GetRequiredService<GameVersionManager>());
        services.AddSingleton<IDownloadFactory, DownloadFactory>();
        services.AddSingleton<IUpdateHelper, UpdateHelper>();
        services.AddSingleton<IRegisterManager, RegisterManager>();

        // One channel to the server for every service client.
        services.AddSingleton(_ => GrpcChannel.ForAddress(AppConfig.ServerUrl));
        services.AddSingleton(e => new LobbyService.LobbyServiceClient(e.GetRequiredService<GrpcChannel>()));
        services.AddSingleton(e => new AuthService.AuthServiceClient(e.GetRequiredService<GrpcChannel>()));
        services.AddSingleton(e => new FileService.FileServiceClient(e.GetRequiredService<GrpcChannel>()));
        services.AddSingleton<GrpcConnectionManager>();

        provider = services.BuildServiceProvider();
    }

    public static T Get<T>()
    {
        var service = provider.GetService(typeof(T));
        if (service != null)
        {
            return (T)service;
        }

        lock (selfBound)
        {
            if (!selfBound.TryGetValue(typeof(T), out service))
            {
                service = ActivatorUtilities.CreateInstance(provider, typeof(T));
                selfBound.Add(typeof(T), service);
            }
        }

        return (T)service;
    }

    /// <summary>
    /// Shows a store (LobbyWindowStore, SettingsWindowStore...) in the main window, whose templates
    /// pick the store's view.
    /// </summary>
    public static void ChangeMainWindowView(object store)
    {
        Get<MainWindow>().ChangeView(store);
    }

    /// <summary>
    /// Opens a user's profile in the profile tab.
    /// </summary>
    public static void LoadProfile(long userId)
    {
        Get<ProfileWindowStore>().UpdatePage(userId);
        SideBarManager.Navigate(Get<ProfileTab>());
    }

    public static void SaveUserSettings() => Save(userSettingsFile, UserSettings);

    public static void SaveBinConfig() => Save(binConfigFile, BinConfig);

    public static void SaveAuthSettings() => Save(authSettingsFile, AuthSettings);

    public static void UpdateUserSettings(Action<UserSettings> update)
    {
        update(UserSettings);
        SaveUserSettings();
    }

    public static void UpdateBinSettings(Action<BinConfig> update)
    {
        update(BinConfig);
        SaveBinConfig();
    }

    /// <summary>
    /// A missing file gives a new instance, so absent settings keep their defaults.
    /// </summary>
    private static T Load<T>(string fileName) where T : new()
    {
        var path = PathHelper.GetClientPathFor(fileName);
        return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
    }

    private static void Save(string fileName, object settings)
    {
        lock (saveLock)
        {
            File.WriteAllText(PathHelper.GetClientPathFor(fileName), JsonConvert.SerializeObject(settings, Formatting.Indented));
        }
    }
}
