using System.Windows;
using System.Windows.Controls;
using DraftModels;

namespace HeroesVLobby.CustomWidgets.DraftTeams;

/// <summary>
/// The two players of a draft side by side, each with the picture PlayerCastleTypeConverter
/// chooses (hero, else castle, else avatar) and the name.
/// </summary>
public partial class DraftTeams : UserControl
{
    public static readonly DependencyProperty FirstUserProperty =
        DependencyProperty.Register(nameof(FirstUser), typeof(UserModel), typeof(DraftTeams));

    public static readonly DependencyProperty SecondUserProperty =
        DependencyProperty.Register(nameof(SecondUser), typeof(UserModel), typeof(DraftTeams));

    public DraftTeams()
    {
        InitializeComponent();
    }

    public UserModel FirstUser
    {
        get => (UserModel)GetValue(FirstUserProperty);
        set => SetValue(FirstUserProperty, value);
    }

    public UserModel SecondUser
    {
        get => (UserModel)GetValue(SecondUserProperty);
        set => SetValue(SecondUserProperty, value);
    }
}
