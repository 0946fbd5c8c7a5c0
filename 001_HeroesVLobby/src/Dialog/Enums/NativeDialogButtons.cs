namespace HeroesVLobby.Dialog.Enums;

/// <summary>
/// Buttons of a dialog, combined with |. Accept alone gives one OK button.
/// </summary>
[Flags]
public enum NativeDialogButtons
{
    Accept = 1,
    Reject = 2
}
