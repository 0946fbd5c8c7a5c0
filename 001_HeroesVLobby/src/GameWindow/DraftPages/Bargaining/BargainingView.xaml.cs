using System.Security.Principal;
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.Bargaining
{
    /// <summary>
    /// Interaction logic for BargainingView.xaml
    /// </summary>
    public partial class BargainingView : UserControl
    {
        /// <summary>
        /// The constructor only loads the page's XAML layout.
        /// </summary>
        public BargainingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// XAML wires its handlers to this class only: the name box's changes go to the view model.
        /// </summary>
        private void OnNameFilterChanged(object sender, TextChangedEventArgs e) => ((BargainingViewModel)DataContext).OnNameFilterChanged(sender, e);
    }
}
