/*
 * Renders one sidebar entry whose DataContext is an ISideBarElement. A click first preloads that
 * element's data and then passes it to SideBarManager to navigate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HeroesVLobby.Sidebar.SideBarElements;

namespace HeroesVLobby.Sidebar;

/// <summary>
/// Interaction logic for SideBarElement.xaml
/// </summary>
public partial class SideBarElement : UserControl
{
    public ISideBarElement Model => (ISideBarElement)base.DataContext;
    public SideBarElement()
    {
        InitializeComponent();
    }
    private void OnButtonClick(object sender, EventArgs e)
    {
        Model.PreloadData();
        SideBarManager.Navigate(Model);
    }
}
