namespace HeroesVLobby.AdminWindows
{
    /// <summary>
    /// The moderation screen, opened by ModerationTab. It has no content: nothing calls a member of
    /// it, and no call of the protocol serves it.
    /// </summary>
    public class ModerationWindowStore
    {
    }
}
