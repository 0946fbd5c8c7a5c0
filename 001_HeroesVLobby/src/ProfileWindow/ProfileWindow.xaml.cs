using System.Windows.Controls;

namespace HeroesVLobby.ProfileWindow
{
    /// <summary>
    /// Interaction logic for ProfileWindow.xaml
    /// </summary>
    public partial class ProfileWindow : UserControl
    {
        public ProfileWindow()
        {
            InitializeComponent();
        }
    }
}
