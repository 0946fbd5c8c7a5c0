/*
 * Hosts the sidebar: the list of tabs, the user's name, avatar and loading state from
 * ConnectionInformation, and a logout command. SetDefaultMenu fills a single static list of tabs
 * that every container binds to. The container subscribes to SideBarManager.NavigateToElement and
 * moves a selection marker with a storyboard to the chosen tab's row. Mouse enter and leave switch
 * hit testing on the buttons panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using HeroesVLobby.AuthForm;
using HeroesVLobby.Configs;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Sidebar.SideBarElements;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Sidebar;

/// <summary>
/// Interaction logic for SideBarContainer.xaml
/// </summary>
public partial class SideBarContainer : UserControl
{
    /// <summary>
    /// This list is static, so every container instance shows the same tabs, and SetDefaultMenu can
    /// refill it without a reference to any control.
    /// </summary>
    private static readonly ObservableCollection<ISideBarElement> elements = new();
    private readonly Storyboard selectSlideAnimation;
    /// <summary>
    /// Row height in device-independent units, 40 by default; NavigateTo multiplies a tab's index
    /// by it.
    /// </summary>
    public static readonly DependencyProperty ItemsHeightProperty = DependencyProperty.Register("ItemsHeight", typeof(double), typeof(SideBarContainer), new PropertyMetadata(40.0));
    public ObservableCollection<ISideBarElement> Elements => elements;
    public Prop<string> UserName => ConnectionInformation.UserName;
    /// <summary>
    /// Logout is turned off in offline mode.
    /// </summary>
    public bool IsLogoutEnabled => !ConnectionInformation.IsOfflineMode;
    public Prop<long?> Avatar => ConnectionInformation.AvatarId;
    public Prop<bool> IsLoading => ConnectionInformation.IsLoading;
    public double ItemsHeight
    {
        get { return (double)GetValue(ItemsHeightProperty); }
        set { SetValue(ItemsHeightProperty, value); }
    }
    public Prop<bool> IsMouseInside { get; } = new Prop<bool>
    {
        Value = false
    };
    /// <summary>
    /// Logging out clears the saved VPN credentials, email and password and saves them. It then
    /// shows the auth window, hides the main window, and waits synchronously for the gRPC
    /// disconnect to finish.
    /// </summary>
    public RelayCommand LogOut { get; set; } = new RelayCommand(delegate
    {
        AuthSettings authSettings = KernelHelper.AuthSettings;
        authSettings.VpnCredentials = null;
        authSettings.Email = null;
        authSettings.Password = null;
        KernelHelper.SaveAuthSettings();
        KernelHelper.Get<AuthWindow>().Show();
        KernelHelper.Get<MainWindow>().Hide();
        KernelHelper.Get<GrpcConnectionManager>().Disconnect().GetAwaiter().GetResult();
    });
    /// <summary>
    /// Builds the tab order from nine fixed tabs. Super admins and moderators also get Moderation;
    /// super admins and users with any admin mode also get Mode Configuration. The shared
    /// collection is cleared and refilled, not replaced, so existing bindings stay on the same
    /// instance.
    /// </summary>
    public static void SetDefaultMenu()
    {
        List<ISideBarElement> list = new List<ISideBarElement>(9)
    {
        KernelHelper.Get<LobbyTab>(),
        KernelHelper.Get<ProfileTab>(),
        KernelHelper.Get<GameTab>(),
        KernelHelper.Get<LeaderboardTab>(),
        KernelHelper.Get<StatisticsTab>(),
        KernelHelper.Get<SettingsTab>(),
        KernelHelper.Get<SkeelWheelTab>(),
        KernelHelper.Get<DiscordTab>(),
        KernelHelper.Get<DonateTab>()
    };
        if (ConnectionInformation.IsSuperAdmin || ConnectionInformation.IsModerator)
        {
            list.Add(KernelHelper.Get<ModerationTab>());
        }
        if (ConnectionInformation.IsSuperAdmin || ConnectionInformation.UserAdminModes.Any())
        {
            list.Add(KernelHelper.Get<ModeConfigurationTab>());
        }
        elements.Clear();
        list.ForEach(delegate (ISideBarElement e)
        {
            elements.Add(e);
        });
    }
    public SideBarContainer()
    {
        // The handler is attached before the control is built, so a navigation raised during
        // construction still reaches this instance.
        HookEvents();
        InitializeComponent();
        selectSlideAnimation = (Storyboard)FindResource("PartSelectionAnimation");
        base.DataContext = this;
        // A new container, for example one built after another has shown, moves its marker to the
        // tab that is already selected.
        if (SideBarManager.CurrentlySelected != null)
        {
            NavigateTo(SideBarManager.CurrentlySelected);
        }
    }
    private void HookEvents()
    {
        SideBarManager.NavigateToElement += NavigateTo;
    }
    private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
        IsMouseInside.Value = true;
        PartButtonsContainer.IsHitTestVisible = true;
    }
    private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
    {
        IsMouseInside.Value = false;
        PartButtonsContainer.IsHitTestVisible = false;
    }
    /// <summary>
    /// Only enabled, selectable tabs move the marker. Its top margin is the tab's index times the
    /// row height; for example, index 2 with height 40 gives a top margin of 80.
    /// </summary>
    private void NavigateTo(ISideBarElement element)
    {
        if (element.IsSelectable && element.IsEnabled.Value)
        {
            int num = Elements.IndexOf(element);
            ((ThicknessAnimation)selectSlideAnimation.Children[0]).To = new System.Windows.Thickness(0.0, (double)num * ItemsHeight, 0.0, 0.0);
            PartSelection.BeginStoryboard(selectSlideAnimation);
        }
    }
}
