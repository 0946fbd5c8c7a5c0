using System.ComponentModel;
using System.Windows;
using HOMM5.Localization;

namespace HeroesVLobby.InfoWindows;

/// <summary>
/// A window showing a rules text of the localization file. KernelHelper gives one shared instance,
/// so closing only hides it and the next Show opens it again.
/// </summary>
public partial class RulesWindow : Window
{
    public RulesWindow(string title, string textKey)
    {
        InitializeComponent();
        Title = title;
        RulesText.Text = AppLocalization.ClientQueryString(textKey);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        e.Cancel = true;
        Hide();
    }
}
