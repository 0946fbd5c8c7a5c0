/*
 * Builds the control from its XAML layout when constructed; nothing more.
 */
using System.Windows.Controls;

namespace HeroesVLobby.AdminWindows
{
    public partial class ModerationWindow : UserControl
    {
        public ModerationWindow()
        {
            InitializeComponent();
        }
    }
}
