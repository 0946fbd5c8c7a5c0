using System.Windows;
using HeroesVLobby.Dialog.Enums;

namespace HeroesVLobby.Dialog;

/// <summary>
/// Modal WPF message boxes. Accept alone shows an OK box, Accept | Reject an OK and Cancel box.
/// </summary>
public static class DialogManager
{
    public static NativeDialogResult Info(string title, string message, NativeDialogButtons DialogButton)
    {
        return Show(title, message, DialogButton, MessageBoxImage.Information);
    }

    public static NativeDialogResult Warn(string title, string message, NativeDialogButtons DialogButton)
    {
        return Show(title, message, DialogButton, MessageBoxImage.Warning);
    }

    public static NativeDialogResult Error(string title, string message, NativeDialogButtons DialogButton)
    {
        return Show(title, message, DialogButton, MessageBoxImage.Error);
    }

    public static NativeDialogResult Error(string message, NativeDialogButtons DialogButton)
    {
        return Show("Error", message, DialogButton, MessageBoxImage.Error);
    }

    private static NativeDialogResult Show(string title, string message, NativeDialogButtons buttons, MessageBoxImage image)
    {
        // A box asked for from a worker thread is shown on the UI thread.
        var dispatcher = Application.Current?.Dispatcher;
        if (dispatcher != null && !dispatcher.CheckAccess())
        {
            return dispatcher.Invoke(() => Show(title, message, buttons, image));
        }

        var boxButtons = buttons.HasFlag(NativeDialogButtons.Reject) ? MessageBoxButton.OKCancel : MessageBoxButton.OK;
        return MessageBox.Show(message, title, boxButtons, image) == MessageBoxResult.OK
            ? NativeDialogResult.Accept
            : NativeDialogResult.Reject;
    }
}
