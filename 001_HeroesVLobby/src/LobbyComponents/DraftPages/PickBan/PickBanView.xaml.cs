namespace HeroesVLobby.LobbyComponents.DraftPages.PickBan
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PickBanView.xaml
    /// </summary>
    public partial class PickBanView : UserControl
    {
        public PickBanView()
        {
            // Loads the XAML markup; the control declares no child content.
            InitializeComponent();
        }
    }
}
