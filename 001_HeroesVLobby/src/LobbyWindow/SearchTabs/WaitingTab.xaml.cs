/*
 * Backs the waiting tab shown during a search. It displays the search type and full game version
 * read from saved settings, which the search tabs write before queueing, along with an
 * elapsed-time clock, and it lets the user leave the queue. The constructor starts a dispatcher
 * timer that redraws the clock every half second from the start time set by RestartTimer, and
 * RestartTimer also rereads the displayed settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using HeroesVLobby.Extensions;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5Service.Contracts;
using HOMM5Service.Contracts.Extensions;
using LobbyServiceContracts;
using Empty = Common.Empty;

namespace HeroesVLobby.LobbyWindow.SearchTabs;

/// <summary>
///     Interaction logic for WaitingTab.xaml
/// </summary>
public partial class WaitingTab
{
    public WaitingTab()
    {
        InitializeComponent();
    }
}

public class WaitingTabStore
{
    /// <summary>
    /// Local start time of the current wait, which SetTime subtracts from the current time.
    /// </summary>
    private DateTime startSearchTime;

    public WaitingTabStore(LobbyWindowStore lobbyWindowStore)
    {
        SelectedSearchType = new Prop<Enums.SearchType>();
        FullGameVersion = new Prop<string>();

        LeaveQueueCommand = new RelayCommand(_ =>
        {
            // Sends an empty cancel message and leaves searching state at once, without waiting
            // for a reply.
            KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage { CancelSearch = new Empty() });
            lobbyWindowStore.ChangeSearchState(false);
        });

        // Runs during construction, so a saved SearchTabSelection must already exist, because
        // RestartTimer reads it without a null check.
        RestartTimer();
        CurrentTime = new Prop<string>();
        DispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        DispatcherTimer.Tick += SetTime;
        DispatcherTimer.Start();
    }

    public RelayCommand LeaveQueueCommand { get; set; }
    public Prop<string> CurrentTime { get; set; }
    private DispatcherTimer DispatcherTimer { get; }
    public Prop<Enums.SearchType> SelectedSearchType { get; set; }
    public Prop<string> FullGameVersion { get; set; }
    

    public void RestartTimer()
    {
        startSearchTime = DateTime.Now;
        SelectedSearchType.Value = KernelHelper.UserSettings.SearchTabSelection.SearchType;
        // Example: the directory's display name followed by the version's full name in brackets.
        FullGameVersion.Value = KernelHelper.UserSettings.SearchTabSelection.GameVersionDirectory.GetDisplayName() +
                                " (" + KernelHelper.UserSettings.SearchTabSelection.GameVersion.GetFullName() + ")";
    }

    private void SetTime(object? sender, EventArgs e)
    {
        // Example: after 1 h 2 min 3 s the clock shows 01:02:03, and after 2 min 5 s it shows
        // 02:05.
        TimeSpan time = DateTime.Now - startSearchTime;
        CurrentTime.Value = time.Hours >= 1 ? $"{time:hh}:{time:mm}:{time:ss}" : $"{time:mm}:{time:ss}";
    }
}
