/*
 * Shows four languages in a combo box, starting from the language stored in the shared user
 * settings. A new pick is written to those settings and saved together with the bin config, and
 * then the application restarts.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Settings;

public partial class LanguageSelector : UserControl
{
    public ObservableCollection<LanguageType> Languages => new()
    {
        LanguageType.Russian,
        LanguageType.English,
        LanguageType.French,
        LanguageType.Polish
    };
    public Prop<LanguageType> SelectedLanguage { get; set; } = new Prop<LanguageType>
    {
        Value = KernelHelper.UserSettings.Language
    };

    public LanguageSelector()
    {
        InitializeComponent();
    }

    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var langType = (LanguageType)(sender as ComboBox)!.SelectedItem;
        
        // Choosing the language already stored returns here, so nothing is saved and there is no
        // restart.
        if (KernelHelper.UserSettings.Language == langType) return;
        
        KernelHelper.UserSettings.Language = langType;
        KernelHelper.SaveUserSettings();
        // The bin config is saved as well, because the language change touches more than the user
        // settings file.
        KernelHelper.SaveBinConfig();
        
        App.Restart();
    }
}
