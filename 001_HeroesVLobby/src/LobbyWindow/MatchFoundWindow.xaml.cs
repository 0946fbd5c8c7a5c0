/*
 * Shows a match-found prompt with a 30-second countdown, a sound and a progress animation, and
 * sends the player's accept or decline as a MatchFoundResponse. The main window is hidden while
 * the prompt is open. matchId holds the pending match: StopAnimation declines it and clears it, so
 * each pending id is declined at most once. Closing the window only hides it, so the same window
 * can be opened again for the next match.
 */
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Properties;
using LobbyServiceContracts;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace HeroesVLobby.LobbyWindow;

public partial class MatchFoundWindow : Window
{
    /// <summary>
    /// A dependency property, so the XAML can react while the window is being dragged. It defaults
    /// to false.
    /// </summary>
    public static readonly DependencyProperty IsMouseDownProperty = DependencyProperty.Register(nameof(IsMouseDown),
        typeof(bool), typeof(MatchFoundWindow), new PropertyMetadata(false));

    private readonly MediaPlayer player;
    public bool IsMouseDown { get => (bool)GetValue(IsMouseDownProperty); set => SetValue(IsMouseDownProperty, value); }
    private readonly DispatcherTimer timer;
    private readonly Storyboard animation;

    private TimeSpan time;
    private string matchId;

    public MatchFoundWindow()
    {
        InitializeComponent();
        player = new MediaPlayer();

        // The sound path is built from the process's current directory.
        player.Open(new Uri(Environment.CurrentDirectory + "\\Sounds\\MatchFound.wav"));
        // Uses a volume of 50 when no volume is saved.
        UpdateVolume(KernelHelper.UserSettings.Volume ?? 50);

        timer = new DispatcherTimer()
        {
            Interval = TimeSpan.FromSeconds(1)
        };
        animation = (Storyboard)TryFindResource("ProgressBarAnimation");

        timer.Tick += SetTime;
        Closing += CloseEvent;
    }

    public void UpdateVolume(long volume)
    {
        // Maps the 0–100 setting onto MediaPlayer's 0.0–1.0 scale; 50 becomes 0.5.
        player.Volume = (double)volume / (double)100;
    }

    public void OpenWindow(string inputMatchId)
    {
        // Setting Topmost and then clearing it brings the window to the front without keeping it
        // above other windows.
        Topmost = true;
        Topmost = false;

        KernelHelper.Get<MainWindow>().Hide();

        // A match that is still pending is declined before the new id replaces it.
        if (matchId != null)
        {
            StopAnimation();
        }

        matchId = inputMatchId;

        player.Play();

        // Starts at 30 seconds, which shows as "00 : 30" until the first tick.
        time = TimeSpan.FromSeconds(30);
        timer.Start();

        TimeLabel.Text = $"{time:mm} : {time:ss}";
        animation.Begin();

        AcceptButton.IsEnabled = true;
        DeclineButton.IsEnabled = true;

        Show();
    }

    public void HideWindow()
    {
        StopAnimation();

        Hide();

        KernelHelper.Get<MainWindow>().Show();
    }

    /// <summary>
    /// Sends a decline for the pending match id, including when called from HideWindow; with no
    /// pending match (already declined) it sends nothing, as a null id cannot be sent.
    /// </summary>
    private void StopAnimation()
    {
        AcceptButton.IsEnabled = false;
        DeclineButton.IsEnabled = false;

        // Called with nulls, so CloseEvent only stops the sound and the timer and does not cancel
        // or hide anything.
        CloseEvent(null, null);
        
        if (matchId == null) return;

        KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage()
        {
            MatchFoundResponse = new MatchFoundResponse()
            {
                IsAccepted = false,
                MatchGuid = matchId
            }
        });

        matchId = null;
    }

    private void SetTime(object sender, EventArgs e)
    {
        // The countdown stops at zero. Nothing is sent when time runs out.
        if (time.TotalSeconds == 0)
        {
            return;
        }

        time = time.Add(TimeSpan.FromSeconds(-1));
        TimeLabel.Text = $"{time:mm} : {time:ss}";
    }

    private void CloseEvent(object sender, EventArgs e)
    {
        player.Stop();
        timer.Stop();
        // A closed window cannot show again: closing (Alt+F4) only hides it.
        if (e is System.ComponentModel.CancelEventArgs closing)
        {
            closing.Cancel = true;
            Hide();
        }
    }

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        IsMouseDown = true;
        // DragMove blocks until the mouse button is released, so IsMouseDown is true only for the
        // length of the drag.
        DragMove();
        IsMouseDown = false;
    }

    private void DeclineButton_OnClick(object sender, RoutedEventArgs e)
    {
        StopAnimation();

        Hide();

        KernelHelper.Get<MainWindow>().Show();
        // Clears the search state, which also switches the lobby back from the waiting view.
        KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(false);
    }

    private void AcceptButton_OnClick(object sender, RoutedEventArgs e)
    {
        // The buttons are disabled so the user cannot click again while the response is sent.
        AcceptButton.IsEnabled = false;
        DeclineButton.IsEnabled = false;

        KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage()
        {
            MatchFoundResponse = new MatchFoundResponse()
            {
                IsAccepted = true,
                MatchGuid = matchId
            }
        });
    }
}
