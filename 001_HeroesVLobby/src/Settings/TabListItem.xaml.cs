/*
 * One clickable entry in the settings tab list. It holds a TabListElement through a dependency
 * property, and on a left click it asks the shared SettingsWindowStore to activate that element.
 */
using HeroesVLobby.IoC;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for TabListItem.xaml
    /// </summary>
    public partial class TabListItem : UserControl
    {
        public static readonly DependencyProperty TabListElementProperty =
            DependencyProperty.Register(nameof(TabListElement), typeof(TabListElement), typeof(TabListItem));

        public TabListElement? TabListElement
        {
            get { return (TabListElement?)GetValue(TabListElementProperty); }
            set { SetValue(TabListElementProperty, value); }
        }

        public TabListItem()
        {
            InitializeComponent();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first so normal mouse handling still happens. The element is
            // then passed on even when it is null because nothing is bound.
            base.OnMouseLeftButtonDown(e);
            KernelHelper.Get<SettingsWindowStore>().ActivateTab(TabListElement);
        }
    }
}
