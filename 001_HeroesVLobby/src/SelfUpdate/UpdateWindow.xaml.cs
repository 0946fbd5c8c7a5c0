using System;
using System.Windows;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.SelfUpdate;

/// <summary>
/// Shows the progress of the self-update and of the mod downloads: what is being done and the bytes
/// of the current download. One instance, shown and hidden again by the start; closing it ends the
/// client.
/// </summary>
public partial class UpdateWindow : Window
{
    public Prop<string> State { get; } = new();

    public Prop<long> DownloadedBytes { get; } = new();

    public Prop<long> TotalBytes { get; } = new();

    public UpdateWindow()
    {
        InitializeComponent();
        DataContext = this;
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        Application.Current.Shutdown();
    }
}
