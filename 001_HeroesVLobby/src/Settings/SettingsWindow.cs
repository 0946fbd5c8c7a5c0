/*
 * Code-behind for the settings window, in which each click handler hands off to a single helper.
 * Some handlers start the game or an external generator through FilesHelper. Another shows the
 * current version's download description through the gRPC manager, and the rest open the rules
 * windows resolved from the IoC kernel. The handlers read UserSettings.GameVersion at click time,
 * so they follow the version most recently saved.
 */
using HeroesVLobby.Helpers;
using HeroesVLobby.InfoWindows;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using System.Windows;
using static HeroesVLobby.IoC.KernelHelper;

namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private void ModDescription_OnClick(object sender, RoutedEventArgs e)
        {
            // Enums is written with global:: because this file has no using directive for that
            // namespace.
            KernelHelper.Get<GrpcConnectionManager>().ShowGameVersionDescription(UserSettings.GameVersion, global::Enums.GameInfoType.Download);
        }

        private void StartGame_OnClick(object sender, RoutedEventArgs e)
        {
            // Starts whichever version is saved in the settings, not one picked in this window.
            FilesHelper.StartGame(UserSettings.GameVersion);
        }

        private void StartAshaClient_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartAsha();
        }

        private void StartFivePointFiveGeneratorClient_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartFivePointFiveMapsGenerator();
        }

        private void StartIRMG_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartTeMapsGenerator();
        }

        private void LobbyRules_OnClick(object sender, RoutedEventArgs e)
        {
            // The window is resolved from the kernel rather than built with new, so the kernel's
            // binding decides which instance appears.
            KernelHelper.Get<LobbyRulesWindow>().Show();
        }

        private void RankedRules_OnClick(object sender, RoutedEventArgs e)
        {
            KernelHelper.Get<RankedRulesWindow>().Show();
        }
    }
}
