namespace HeroesVLobby.Dialog.Enums;

/// <summary>
/// Answer of a dialog. Closing a dialog that offers Reject gives Reject.
/// </summary>
public enum NativeDialogResult
{
    Accept,
    Reject
}
