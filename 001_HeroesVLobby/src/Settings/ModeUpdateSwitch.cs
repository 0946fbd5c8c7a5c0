/*
 * Shows a switch for one game version, whose click behaviour comes from the code that creates the
 * control. It also has a tooltip that opens that version's download description through the gRPC
 * connection manager. IsActive is a dependency property with a default of false, so XAML can bind
 * to it.
 */
using Enums;
using HeroesVLobby.CustomWidgets;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for ModeUpdateSwitch.xaml
    /// </summary>
    public partial class ModeUpdateSwitch : UserControl
    {
        /// <summary>
        /// Kept only so that the tooltip handler knows which version to describe.
        /// </summary>
        private readonly GameVersion gameVersion;

        public Boolean IsActive
        {
            get { return (Boolean)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(Boolean), typeof(ModeUpdateSwitch), new PropertyMetadata(false));

        public ModeUpdateSwitch(GameVersion gameVersion, Action<bool> switchClickAction)
        {
            this.gameVersion = gameVersion;
            InitializeComponent();
            // Assigned after InitializeComponent, because CustomSwitch exists only once the XAML
            // has loaded.
            CustomSwitch.OnClickAction = switchClickAction;
        }

        private void Tooltip_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            KernelHelper.Get<GrpcConnectionManager>().ShowGameVersionDescription(gameVersion, GameInfoType.Download);
        }
    }
}
