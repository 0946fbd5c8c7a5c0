/*
 * Builds two profile folder paths under the current user's Documents folder and passes both to a
 * new saves backup task.
 */
using HeroesVLobby.Extensions;
using HeroesVLobby.IoC;
using HeroesVLobby.Tasks;
using HeroesVLobby.Windows;
using System.IO;
using System.Windows;

namespace HeroesVLobby.Managers
{
    public class GameSavesManager
    {
        #region Game Profiles

        /// <summary>
        /// Both paths are resolved once per instance, when the manager is constructed.
        /// </summary>
        readonly string defaultPath = Path.Combine(@Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), @"My Games\Heroes of Might and Magic V — Tribes of the East\Profiles");
        readonly string universePath = Path.Combine(@Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), @"UniverseTeam\Universe Mod\Profiles");

        #endregion

        public void RunBackUpTasks()
        {
            // The task object is not stored, so the manager keeps no reference to it.
            new SavesBackUpTask(defaultPath, universePath, 10, null);
        }
    }
}
