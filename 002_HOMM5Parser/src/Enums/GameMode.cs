namespace HOMM5.Parser.Enums;

/// <summary>
/// The game edition the files are made for; its name is the image folder that the generated
/// JSON points at ("{gameMode}/{image}"). The members are the editions the lobby plays
/// (GameVersion in 003_DraftModels).
/// </summary>
public enum GameMode
{
    Universe,
    TE,
    RMGAdvanced,
    RW,
    XRta,
    Rta,
    HRta,
    FRFB,
}
