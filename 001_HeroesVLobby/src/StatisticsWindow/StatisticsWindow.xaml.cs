/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace HeroesVLobby.StatisticsWindow
{
    public partial class StatisticsWindow : UserControl
    {
        public StatisticsWindow()
        {
            InitializeComponent();
        }
    }
}
