/*
 * Code-behind for the result report form control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow.DraftPages.ResultReport;

public partial class ResultReportView : UserControl
{
    public ResultReportView()
    {
        InitializeComponent();
    }
}
