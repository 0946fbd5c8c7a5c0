/*
 * Code-behind for the strike-out control; the constructor only loads its XAML, and the view model
 * supplies its data.
 */
using System.Windows;
using System.Windows.Controls;
using DraftModels;
using HeroesVLobby.CustomWidgets.DraftTeams;
using HeroesVLobby.Extensions;
using HeroesVLobby.Managers;

namespace HeroesVLobby.GameWindow.DraftPages.StrikingOut;

public partial class StrikingOutView : UserControl
{
    public StrikingOutView()
    {
        InitializeComponent();
    }
}
