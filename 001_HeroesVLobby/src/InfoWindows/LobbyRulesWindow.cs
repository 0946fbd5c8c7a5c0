namespace HeroesVLobby.InfoWindows;

public class LobbyRulesWindow : RulesWindow
{
    public LobbyRulesWindow() : base("Lobby rules", "CLIENT/INFO_WINDOWS/LOBBY_RULES")
    {
    }
}
