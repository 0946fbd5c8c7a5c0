namespace HeroesVLobby.InfoWindows;

public class RankedRulesWindow : RulesWindow
{
    public RankedRulesWindow() : base("Ranked rules", "CLIENT/INFO_WINDOWS/RANKED_RULES")
    {
    }
}
