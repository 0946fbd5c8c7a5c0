/*
 * Code-behind for the result report preview control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.ResultReport;

public partial class ResultReportPreview : UserControl
{
    public ResultReportPreview()
    {
        InitializeComponent();
    }
}
