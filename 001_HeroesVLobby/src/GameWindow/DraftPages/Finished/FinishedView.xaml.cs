using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.Finished
{
    /// <summary>
    /// Interaction logic for FinishedView.xaml
    /// </summary>
    public partial class FinishedView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public FinishedView()
        {
            InitializeComponent();
        }
    }
}
