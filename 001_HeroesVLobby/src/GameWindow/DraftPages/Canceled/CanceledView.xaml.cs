using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.Canceled
{
    /// <summary>
    /// Interaction logic for CanceledView.xaml
    /// </summary>
    public partial class CanceledView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public CanceledView()
        {
            InitializeComponent();
        }
    }
}
