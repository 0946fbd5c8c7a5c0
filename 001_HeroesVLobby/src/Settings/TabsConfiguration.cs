/*
 * Builds the settings window's three tabs: general, mod updates and user mods. Each entry pairs
 * localized text with a control. The controls' callbacks write to UserSettings or BinConfig, save,
 * and in several cases restart the app. WideScreenMode is a single static Switch created with the
 * class and reused by every CreateTabs call. VpnDisabler builds a new Switch on each read, so it
 * reflects the current settings every time.
 */
using Enums;
using HeroesVLobby.Configs;
using HeroesVLobby.CustomWidgets;
using HeroesVLobby.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.SelfUpdate;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;
using FileServiceContracts;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Switch = HeroesVLobby.CustomWidgets.Switch;

namespace HeroesVLobby.Settings;

public static class TabsConfiguration
{
    /// <summary>
    /// Initialized once, when the class is first used. IsEnabled reflects whether a game directory
    /// was set at that moment, and nothing in this class refreshes it afterwards.
    /// </summary>
    public static Switch WideScreenMode = new(SetupWideScreenMode)
    {
        HorizontalAlignment = HorizontalAlignment.Right,
        IsActive = KernelHelper.UserSettings.IsWideScreenMode,
        IsEnabled = !string.IsNullOrWhiteSpace(KernelHelper.UserSettings.GameDirectoryPath)
    };

    /// <summary>
    /// The switch shows as on only when the VPN is both configured and not disabled. While
    /// unconfigured, it is greyed out and off.
    /// </summary>
    public static Switch VpnDisabler => new(SetupVpnConnection)
    {
        HorizontalAlignment = HorizontalAlignment.Right,
        IsActive = !KernelHelper.UserSettings.IsVpnDisabled && KernelHelper.BinConfig.IsVpnConfigured,
        IsEnabled = KernelHelper.BinConfig.IsVpnConfigured
    };

    /// <summary>
    /// Returns the tabs in the order general, updates, user mods. Only the general tab starts
    /// selected.
    /// </summary>
    public static ObservableCollection<TabListElement> CreateTabs()
    {
        var generalTab = new TabListElement
        {
            IsSelected = new Prop<bool>
            {
                Value = true
            },
            Title = AppLocalization.ClientQueryString("CLIENT/SETTINGS/TABS/GENERAL"),
            SettingsElements = new List<SettingElement>
            {
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_LANGUAGE"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_LANGUAGE_DESCRIPTION"),
                    InternalControl = KernelHelper.Get<LanguageSelector>()
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/GAME_FOLDER_PATH"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/DECLARE_GAME_DIRECTORY_PATH"),
                    InternalControl = KernelHelper.Get<PathSelector>()
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/OPEN_GAME_FOLDER"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/OPEN_GAME_FOLDER_DESCRIPTION"),
                    InternalControl = new SettingsButton(() =>
                    {
                        // Opens Explorer at the game directory stored in user settings.
                        Process.Start("explorer.exe", KernelHelper.UserSettings.GameDirectoryPath);
                    })
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/GAME_MODE"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/GAME_MODE_DESCRIPTION"),
                    InternalControl = KernelHelper.Get<ModeSelector>()
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/ENABLE_INTERNAL_VPN"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/ENABLE_INTERNAL_VPN_DESCRIPTION"),
                    InternalControl = VpnDisabler
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/RUN_VPN_CONFIGURATION"),
                    Description = AppLocalization.ClientQueryString(
                        "CLIENT/SETTINGS/RUN_VPN_CONFIGURATION_DESCRIPTION"),
                    InternalControl = new SettingsButton(() =>
                    {
                        // Clearing the flag is saved before the restart so that the restarted app
                        // reads false. VpnDisabler then shows disabled until the VPN is configured
                        // again.
                        KernelHelper.BinConfig.IsVpnConfigured = false;
                        KernelHelper.SaveBinConfig();
                        App.Restart();
                    })
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_THEME"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_THEME_DESCRIPTION"),
                    InternalControl = KernelHelper.Get<ColorThemeSelector>()
                },
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_VOLUME"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/CHANGE_VOLUME_TOOLTIP"),
                    InternalControl = new Slider(slider =>
                    {
                        // Stores the new volume in user settings and pushes it to the match-found
                        // window right away.
                        KernelHelper.UpdateUserSettings(e => e.Volume = slider.Value);
                        KernelHelper.Get<LobbyWindow.MatchFoundWindow>().UpdateVolume(slider.Value);
                    })
                    {
                        // Volume runs from 0 to 100 in steps of 1. It starts at 50 when no volume
                        // has been stored.
                        Minimum = 0,
                        Maximum = 100,
                        Change = 1,
                        Value = KernelHelper.UserSettings.Volume ?? 50
                    }
                }
            }
        };
        // Built with restartApp at its default of true, so toggling a mod restarts the app.
        var updatesTab = ModUpdatesList();
        var userModsTab = new TabListElement
        {
            IsSelected = new Prop<bool>
            {
                Value = false
            },
            Title = AppLocalization.ClientQueryString("CLIENT/SETTINGS/TABS/USER_MODS"),
            SettingsElements = new List<SettingElement>
            {
                new()
                {
                    Text = AppLocalization.ClientQueryString("CLIENT/SETTINGS/ENABLE_LARGE_ATB"),
                    Description = AppLocalization.ClientQueryString("CLIENT/SETTINGS/ENABLE_LARGE_ATB_DESCRIPTION"),
                    InternalControl = WideScreenMode
                }
            }
        };

        return new ObservableCollection<TabListElement> {generalTab, updatesTab, userModsTab};
    }

    /// <summary>
    /// Lists only active game version configurations, ordered by DisplayNumber and then by
    /// directory name. For example, two entries with DisplayNumber 1 are ordered by their directory
    /// names. Passing restartApp as false lets a caller toggle mods without a restart.
    /// </summary>
    public static TabListElement ModUpdatesList(bool restartApp = true)
    {
        var modUpdates = ConnectionInformation.GameVersionConfigurations
            .Where(e => e.Value.IsActive)
            .OrderBy(e => e.Value.DisplayNumber)
            .ThenBy(e => e.Value.GameVersionDirectory)
            .Select(e => new SettingElement
            {
                Text = e.Key.GetFullName(),
                Description = $"{AppLocalization.ClientQueryString("CLIENT/SETTINGS/ENABLE_MOD_FOR_DOWNLOADING")} {e.Key.GetShortName()}",
                InternalControl = CreateModUpdateElement(e.Key, restartApp)
            })
            .ToList();

        var updateTab = new TabListElement
        {
            IsSelected = new Prop<bool>
            {
                Value = false
            },
            Title = AppLocalization.ClientQueryString("CLIENT/SETTINGS/TABS/UPDATE"),
            SettingsElements = modUpdates
        };
        return updateTab;
    }

    public static void SetupWideScreenMode(bool enable)
    {
        // The default mod is applied before the flag is stored, so the saved setting follows the
        // change to the game files.
        FilesHelper.SetupDefaultMod(DefaultModType.CombatUi219, enable);

        KernelHelper.UserSettings.IsWideScreenMode = enable;
        KernelHelper.SaveUserSettings();
    }

    /// <summary>
    /// Disabling disposes the VPN manager and marks the status Disabled before the restart.
    /// Enabling only saves the flag and restarts.
    /// </summary>
    public static void SetupVpnConnection(bool enable)
    {
        var vpnManager = KernelHelper.Get<VpnManager>();

        if (!enable)
        {
            vpnManager.Dispose();
            ConnectionInformation.VpnConnectionStatus.Value = VpnConnectionStatus.Disabled;
        }

        KernelHelper.UserSettings.IsVpnDisabled = !enable;
        KernelHelper.SaveUserSettings();
        App.Restart();
    }

    /// <summary>
    /// The switch starts on when the version is already in SelectedGameVersions. Toggling it adds
    /// or removes the version, saves the settings and, when restartApp is true, restarts the app.
    /// </summary>
    private static ModeUpdateSwitch CreateModUpdateElement(GameVersion gameVersion, bool restartApp)
    {
        return new ModeUpdateSwitch(gameVersion, enable =>
        {
            if (enable)
            {
                KernelHelper.UserSettings.SelectedGameVersions.Add(gameVersion);
            }
            else
            {
                KernelHelper.UserSettings.SelectedGameVersions.Remove(gameVersion);
            }

            KernelHelper.SaveUserSettings();

            if (restartApp)
            {
                App.Restart();
            }
        })
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            IsActive = KernelHelper.UserSettings.SelectedGameVersions.Contains(gameVersion),
            IsEnabled = true
        };
    }
}
