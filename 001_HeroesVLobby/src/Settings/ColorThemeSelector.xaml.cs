/*
 * Shows three color themes in a combo box and binds the current choice from the shared user
 * settings. A new choice is stored in those settings, saved, and the application restarts.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using HeroesVLobby.Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Settings;

public partial class ColorThemeSelector : UserControl
{
    /// <summary>
    /// The getter builds a new collection on every read.
    /// </summary>
    public ObservableCollection<ColorTheme> Themes => new()
    {
        ColorTheme.Purple,
        ColorTheme.Red,
        ColorTheme.Blue
    };
    public Prop<ColorTheme> SelectedTheme { get; set; } = new Prop<ColorTheme>
    {
        Value = KernelHelper.UserSettings.ColorTheme
    };

    public ColorThemeSelector()
    {
        InitializeComponent();
    }

    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var langType = (ColorTheme)(sender as ComboBox)!.SelectedItem;
        
        // Picking the theme already stored returns here, so nothing is saved and there is no
        // restart.
        if (KernelHelper.UserSettings.ColorTheme == langType) return;
        
        KernelHelper.UserSettings.ColorTheme = langType;
        KernelHelper.SaveUserSettings();
        
        App.Restart();
    }
}
