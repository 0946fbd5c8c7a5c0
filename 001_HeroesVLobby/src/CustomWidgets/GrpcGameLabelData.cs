namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// Texts of the game version labels in the settings.
/// </summary>
public static class GrpcGameLabelData
{
    /// <summary>
    /// The hint of the info icon, whose click asks the server for what the version downloads.
    /// </summary>
    public static readonly string DownloadRequested = "Click to see what this version downloads";
}
