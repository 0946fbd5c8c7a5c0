using System.Collections.Generic;
using FileServiceContracts;

namespace HeroesVLobby.Managers;

public interface IGameVersionManager
{
    /// <summary>
    /// Rebuilds the available game versions and returns the files still to download.
    /// </summary>
    List<FileVersionModel> CheckUpdates();
}
