namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// The icons the views name. No icon set ships with the client, so every icon is drawn blank.
/// </summary>
public enum PackIconKind
{
    Description,
    Dice,
    Heart,
    Launch
}
