using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.DraftVote
{
    /// <summary>
    /// Interaction logic for DraftVoteView.xaml
    /// </summary>
    public partial class DraftVoteView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public DraftVoteView()
        {
            InitializeComponent();
        }
    }
}
