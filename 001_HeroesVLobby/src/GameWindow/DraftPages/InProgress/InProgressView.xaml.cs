using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.InProgress
{
    /// <summary>
    /// Interaction logic for InProgressView.xaml
    /// </summary>
    public partial class InProgressView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public InProgressView()
        {
            InitializeComponent();
        }
    }
}
