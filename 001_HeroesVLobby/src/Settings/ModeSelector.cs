/*
 * Lists the game versions the user can pick in a combo box and applies the chosen one to the user
 * settings. Refresh rebuilds Versions: offline it takes the distinct versions of the local files,
 * online it takes None plus the versions the connection reports, and then it restores the saved
 * selection. A selection change goes through ChangeMode, which saves the version only after file
 * setup succeeds. IsDisabled mirrors the game-initialized flag.
 */
using Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static HeroesVLobby.IoC.KernelHelper;

namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for ModeSelector.xaml
    /// </summary>
    public partial class ModeSelector : UserControl
    {
        public ObservableCollection<GameVersion> Versions { get; set; }
        public Prop<Boolean> IsDisabled => ConnectionInformation.IsGameInitialized;
        public Prop<GameVersion?> SelectedVersion { get; set; }

        public ModeSelector()
        {
            Versions = new ObservableCollection<GameVersion>();
            SelectedVersion = new Prop<GameVersion?>();

            InitializeComponent();
        }

        public void Refresh()
        {
            Versions.Clear();

            if (ConnectionInformation.IsOfflineMode)
            {
                // Local file entries without a version become default(GameVersion), and Distinct
                // keeps one entry per version.
                BinConfig.LocalFiles.Select(e => e.Value.GameVersion ?? default).Distinct().ToList().ForEach(Versions.Add);
            }
            else
            {
                Versions.Add(GameVersion.None);
                ConnectionInformation.AvailableGameVersions.ForEach(Versions.Add);
            }

            SelectedVersion.Value = UserSettings.GameVersion;
        }

        private void ChangeMode(GameVersion selectedItem)
        {
            // Picking the version already saved does nothing, so file setup runs only on a real
            // change.
            if (selectedItem == UserSettings.GameVersion)
                return;

            SelectedVersion.Value = selectedItem;

            // The second argument is always true here, because equal versions returned above. If
            // setup fails, the settings stay unchanged while SelectedVersion already shows the new
            // pick.
            if (!FilesHelper.SetupGameVersion(selectedItem, UserSettings.GameVersion != selectedItem))
                return;

            UserSettings.GameVersion = selectedItem;

            KernelHelper.SaveUserSettings();
            // The refresh comes after the save, so the settings window redraws with the persisted
            // version.
            KernelHelper.Get<SettingsWindowStore>().Refresh();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips selections that are not a GameVersion, such as a null SelectedItem while
            // Versions is being cleared.
            if ((sender as ComboBox)!.SelectedItem is not GameVersion selectedItem)
                return;

            ChangeMode(selectedItem);
        }
    }
}
