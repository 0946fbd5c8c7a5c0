using System;
using System.Windows;

namespace HeroesVLobby;

/// <summary>
/// The main window: the sidebar, and the view of the store that the selected tab shows. Closing it
/// ends the client.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Shows a store (LobbyWindowStore, SettingsWindowStore...) in the content area.
    /// </summary>
    public void ChangeView(object store)
    {
        ViewHost.Content = store;
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        Application.Current.Shutdown();
    }
}
