using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.StrikingOut
{
    /// <summary>
    /// Interaction logic for StrikingView.xaml
    /// </summary>
    public partial class StrikingView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public StrikingView()
        {
            InitializeComponent();
        }
    }
}
