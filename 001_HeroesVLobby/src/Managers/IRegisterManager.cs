namespace HeroesVLobby.Managers;

public interface IRegisterManager
{
    /// <summary>
    /// Id of the user logged in on this client; null before a login.
    /// </summary>
    long? GetUser();
}
