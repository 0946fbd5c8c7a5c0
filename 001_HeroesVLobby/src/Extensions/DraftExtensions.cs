using DraftModels;
using HeroesVLobby.Managers;

namespace HeroesVLobby.Extensions;

public static class DraftExtensions
{
    /// <summary>
    /// The slot of the game that belongs to the logged-in user: the first user when the ids
    /// match, else the second.
    /// </summary>
    public static UserModel GetGameStateUserModel(this GameState gameState)
    {
        return gameState.FirstUser?.UserId == ConnectionInformation.Id ? gameState.FirstUser : gameState.SecondUser;
    }

    /// <summary>
    /// The server sends a creature as the game's own creature id, which the pages keep and send
    /// back as it is.
    /// </summary>
    public static int ToCreatureType(this int creatureType)
    {
        return creatureType;
    }
}
