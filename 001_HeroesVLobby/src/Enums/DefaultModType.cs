namespace HeroesVLobby.Enums;

/// <summary>
/// Mods shipped with the client in DefaultMods and copied into the game's UserMODs folder.
/// </summary>
public enum DefaultModType
{
    CombatUi219
}
