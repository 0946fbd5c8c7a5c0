using System.Windows;
using System.Windows.Controls;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HOMM5.Localization;
using Microsoft.Win32;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// The game folder setting: shows UserSettings.GameDirectoryPath and a button to choose another
/// folder. A folder is saved only when PathHelper finds it to be a game folder.
/// </summary>
public class PathSelector : DockPanel
{
    private readonly TextBox path = new()
    {
        IsReadOnly = true,
        VerticalContentAlignment = VerticalAlignment.Center
    };

    public PathSelector()
    {
        var browse = new Button { Content = "...", Width = 30, Margin = new Thickness(5, 0, 0, 0) };
        browse.Click += (_, _) => SelectFolder();
        SetDock(browse, Dock.Right);
        Children.Add(browse);
        Children.Add(path);
        path.Text = KernelHelper.UserSettings.GameDirectoryPath;
    }

    private void SelectFolder()
    {
        var dialog = new OpenFolderDialog { InitialDirectory = KernelHelper.UserSettings.GameDirectoryPath };
        if (dialog.ShowDialog() != true)
        {
            return;
        }

        if (!PathHelper.IsGameDirectoryValid(dialog.FolderName))
        {
            DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", dialog.FolderName + "\\bin"),
                NativeDialogButtons.Accept);
            return;
        }

        KernelHelper.UserSettings.GameDirectoryPath = dialog.FolderName;
        KernelHelper.SaveUserSettings();
        path.Text = dialog.FolderName;
    }
}
