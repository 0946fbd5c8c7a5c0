namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for SettingsTabsView.xaml
    /// </summary>
    public partial class SettingsTabsView
    {
        public SettingsTabsView()
        {
            InitializeComponent();
        }
    }
}
