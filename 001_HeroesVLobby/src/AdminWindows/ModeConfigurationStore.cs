namespace HeroesVLobby.AdminWindows
{
    /// <summary>
    /// The mode configuration screen, opened by ModeConfigurationTab. It has no content: nothing
    /// calls a member of it, and no call of the protocol serves it.
    /// </summary>
    public class ModeConfigurationStore
    {
    }
}
