/*
 * Builds the file paths the client uses from two roots: the client's own base directory and the
 * game directory held in user settings. Game paths are recomputed on each access, so they follow
 * the current setting. Each game folder has an InitialData child where files are stashed while
 * another version is installed. Download paths are checked to stay inside the ModFiles folder.
 */
namespace HeroesVLobby.Helpers
{
    using Enums;
    using global::Enums;
    using FileServiceContracts;
    using Managers;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using IoC;

    public static class PathHelper
    {
        public const string vpnManagerName = @"vpncmgr_x64.exe";
        public const string vpnCmdName = @"vpncmd_x64.exe";

        /// <summary>
        /// Paths inside the VPNClient folder of the client directory.
        /// </summary>
        public static string VpnClientExe => GetClientPathFor("VPNClient\\vpnclient_x64.exe");

        public static string VpnClientConfig => GetClientPathFor("VPNClient\\vpn_client.config");

        public static string VpnCmdExe => GetClientPathFor("VPNClient\\vpncmd_x64.exe");

        public static string VpnDirectory => GetClientPathFor("VPNClient");

        public static string TeMapsGeneratorExeName => $"Homm5RMG.exe";

        public static string TeMapsGeneratorDirectory => GetClientPathFor($"ModFiles\\{GameVersion.HeroesVIronicRandomMapGeneratorTe}\\TE_IRMG");

        public static string AshaClientDirectory => GetClientPathFor($"ModFiles\\{GameVersion.AshaClient}\\AshaClient");

        public static string FivePointFiveBinaries => GetClientPathFor($"ModFiles\\{GameVersion.HoMM55}\\Binaries");

        public static string AssetsDirectory => GetClientPathFor("Assets");

        public static string AshaClientExeName => $"Manager_Form.exe";

        /// <summary>
        /// Base directory of the running app; every GetClientPathFor result hangs off it.
        /// </summary>
        public static string ClientPath =>AppDomain.CurrentDomain.BaseDirectory;

        public static string TempLauncherPath => GetClientPathFor("temp\\HeroesVLobby");

        public static string DownloadedModPath => GetClientPathFor("ModFiles");

        /// <summary>
        /// Plain concatenation: an empty GameDirectoryPath yields "\data", a root-relative path.
        /// </summary>
        public static string GameDataDirectory => KernelHelper.UserSettings.GameDirectoryPath + "\\data";

        public static string GameMapsDirectory => KernelHelper.UserSettings.GameDirectoryPath + "\\maps";

        public static string GameBinDirectory => KernelHelper.UserSettings.GameDirectoryPath + "\\bin";

        public static string UserModsDirectory => KernelHelper.UserSettings.GameDirectoryPath + "\\UserMODs";

        public static string UserCampaignsDirectory => KernelHelper.UserSettings.GameDirectoryPath + "\\UserCampaigns";

        public static string InitialGameDataDirectory => GameDataDirectory + "\\InitialData";

        public static string InitialGameMapsDirectory => GameMapsDirectory + "\\InitialData";

        public static string InitialUserCampaignsDirectory => UserCampaignsDirectory + "\\InitialData";

        /// <summary>
        /// A property returning a function, so GameBinDirectory is read at each call;
        /// ExePath("H5_Game.exe") gives the game folder's bin\H5_Game.exe.
        /// </summary>
        public static Func<string, string> ExePath => (exeName) => GameBinDirectory + "\\" + exeName;

        public static string InitialExeName => "H5_Game.exe";

        public static string InitialTempExeName => "Temp_H5_Game.exe";

        public static string Mhh55ExeName => "MMH55_64.exe";

        public static string Mhh55MapGeneratorName => "MMH55_Utility_64.exe";

        public static string Mhh55UninsName => FivePointFiveBinaries + "\\unins000.exe";

        public static string IndexBin => GameDataDirectory + "\\index.bin";

        /// <summary>
        /// File names of the bundled default mods; an unknown type yields null, leaving the two
        /// paths below ending in a separator.
        /// </summary>
        private static readonly Dictionary<DefaultModType, string> defaultModTypes = new()
        {
            {DefaultModType.CombatUi219, "Combat_UI_21-9.h5u"},
        };

        public static string DefaultModSourcePath(DefaultModType defaultModType)
        {
            return GetClientPathFor("DefaultMods") + "\\" + defaultModTypes.GetValueOrDefault(defaultModType);
        }

        public static string DefaultModGameDirectory(DefaultModType defaultModType)
        {
            return UserModsDirectory + "\\" + defaultModTypes.GetValueOrDefault(defaultModType);
        }

        /// <summary>
        /// Layout under ModFiles: with a GameVersion, directory\GameVersion\prefix+name; with only
        /// a directory, directory\prefix+name; otherwise prefix+name. The directory comes from the
        /// model or else from the version's configuration. For example, language EN with no version
        /// or directory and file a.pak gives ModFiles\EN_a.pak.
        /// </summary>
        public static string DownloadFilePath(FileVersionModel fileVersionModel)
        {
            var relativeLanguagePath = fileVersionModel.LanguageTypeHasValue ? $"{fileVersionModel.LanguageType}_" : "";

            var gameVersionDirectory = fileVersionModel.GameVersionDirectoryHasValue
                ? fileVersionModel.GameVersionDirectory
                : ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(fileVersionModel.GameVersion)?.GameVersionDirectory;

            var downloadPath = fileVersionModel.GameVersionHasValue
                ? GetClientPathFor($"ModFiles\\{gameVersionDirectory}\\{fileVersionModel.GameVersion}\\{relativeLanguagePath}{fileVersionModel.FileName}")
                : fileVersionModel.GameVersionDirectoryHasValue
                    ? GetClientPathFor($"ModFiles\\{gameVersionDirectory}\\{relativeLanguagePath}{fileVersionModel.FileName}")
                    : GetClientPathFor($"ModFiles\\{relativeLanguagePath}{fileVersionModel.FileName}");

            return EnsureInsideDirectory(DownloadedModPath, downloadPath);
        }

        /// <summary>
        /// Throws InvalidOperationException when path resolves outside baseDirectory. Both are
        /// normalized with GetFullPath and a separator is appended to the base, so a sibling such
        /// as ModFilesOld fails the prefix test; case is ignored. The unnormalized path is
        /// returned.
        /// </summary>
        private static string EnsureInsideDirectory(string baseDirectory, string path)
        {
            var fullBase = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"Download path '{path}' is outside of '{baseDirectory}'.");
            }

            return path;
        }

        /// <summary>
        /// Path.Combine returns relative alone when it is rooted.
        /// </summary>
        public static string GetClientPathFor(string relative)
        {
            return Path.Combine(ClientPath, relative);
        }

        /// <summary>
        /// Valid means non-blank with an existing bin subfolder.
        /// </summary>
        public static bool IsGameDirectoryValid(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path + "\\bin");
        }
    }
}
