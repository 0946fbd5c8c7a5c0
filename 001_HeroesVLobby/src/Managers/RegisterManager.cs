/*
 * Reports the signed-in user's id, treating an id of zero as no user.
 */
namespace HeroesVLobby.Managers;

public class RegisterManager : IRegisterManager
{
    public long? GetUser()
    {
        return ConnectionInformation.Id != 0 ? ConnectionInformation.Id : null;
    }
}
