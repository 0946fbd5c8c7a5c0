/*
 * Code-behind for the initializing view; it only loads its XAML and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.Initializing
{
    /// <summary>
    /// Interaction logic for InitializingLobbyView.xaml
    /// </summary>
    public partial class InitializingLobbyView : UserControl
    {
        public InitializingLobbyView()
        {
            InitializeComponent();
        }
    }
}
