/*
 * Code-behind for the leaderboard window that opens a player's profile when a grid row is clicked.
 */
using System.Windows.Controls;
using System.Windows.Input;
using HeroesVLobby.IoC;

namespace HeroesVLobby.LeaderboardWindow;

/// <summary>
///     Interaction logic for LeaderboardWindow.xaml
/// </summary>
public partial class LeaderboardWindow
{
    public LeaderboardWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Clicks on rows whose item is not a LeaderboardItem are ignored.
    /// </summary>
    private void EventSetter_OnHandler(object sender, MouseButtonEventArgs e)
    {
        // row click handle
        if (sender is DataGridRow { Item: LeaderboardItem item })
        {
            KernelHelper.LoadProfile(item.UserId);
        }
    }
}
