/*
 * Code-behind for the heroes draft view, which only loads its XAML components.
 */
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.HeroesDraft
{
    /// <summary>
    /// Interaction logic for HeroesDraftView.xaml
    /// </summary>
    public partial class HeroesDraftView : UserControl
    {
        public HeroesDraftView()
        {
            InitializeComponent();
        }
    }
}
