namespace HeroesVLobby.Enums;

/// <summary>
/// Colour theme of the client, chosen in the settings and applied at the next start.
/// </summary>
public enum ColorTheme
{
    Purple,
    Red,
    Blue
}
