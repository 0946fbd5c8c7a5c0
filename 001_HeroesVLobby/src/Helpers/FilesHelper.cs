/*
 * Switches a game installation between versions by moving files aside and copying new ones in, and
 * launches the game and related tools. Every setup path first runs SoftClearGameDirectories. That
 * step deletes the files the last setup recorded in BinConfig.FilesToDelete and moves data, maps
 * and user campaigns into InitialData subfolders. High5 then moves data and maps back and restores
 * the renamed exe, while the other versions copy their files in and record each destination for
 * the next clear. StartGame saves the new GameVersion only after setup succeeds, so setup code
 * still sees the previous version, and PerformFileAction turns file exceptions into error dialogs.
 */
namespace HeroesVLobby.Helpers
{
    using Configs;
    using Dialog;
    using Dialog.Enums;
    using Enums;
    using global::Enums;
    using HOMM5.Localization;
    using IoC;
    using Managers;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public static class FilesHelper
    {
        /// <summary>
        /// Archive names SoftClearDataDirectory leaves in the data folder; every other top-level
        /// file there is moved to InitialData. The set uses the default case-sensitive comparer, so
        /// a name differing only in case is moved.
        /// </summary>
        private static readonly HashSet<string> ignoreFileList = new()
        {
            "a2p1-data.pak",
            "a2p1-texts.pak",
            "data.pak",
            "index.bin",
            "sound.pak",
            "soundsfx.pak",
            "texts.pak",
        };

        /// <summary>
        /// Extensions UpdateChangeDate treats as zip archives; FileInfo.Extension includes the dot
        /// and matching is case-sensitive, so ".PAK" is skipped.
        /// </summary>
        private static readonly HashSet<string> zipExtensions = new() { ".h5m", ".pak", ".h5u" };



        /// <summary>
        /// Returns false when setup stops. High5 and HoMM55 have their own routines; any other
        /// version copies the files BinConfig lists for it into bin, maps or data.
        /// </summary>
        public static bool SetupGameVersion(GameVersion gameVersion, bool clearMaps)
        {
            if (gameVersion == GameVersion.High5)
            {
                return SetupInitial(clearMaps);
            }

            if (gameVersion == GameVersion.HoMM55)
            {
                return SetupFivePointFive(clearMaps);
            }

            return PerformFileAction(() =>
            {
                if (!Directory.Exists(PathHelper.GameBinDirectory))
                {
                    DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", PathHelper.GameBinDirectory), NativeDialogButtons.Accept);
                    return false;
                }

                // Clears before copying, so files recorded in FilesToDelete by the last setup are
                // deleted before this run adds its own to that list.
                if (!SoftClearGameDirectories(clearMaps))
                {
                    return false;
                }

                // Acts only while the saved version is still High5, renaming the base exe out of
                // the way before version files land in bin.
                MoveInitialExe();

                var settings = KernelHelper.BinConfig;
                foreach (var filesToSetup in settings.GetFilesToSetup(gameVersion))
                {
                    // Entries with an unhandled FolderType map to null and are skipped by the
                    // check below.
                    var destinationFile = filesToSetup.FolderType switch
                    {
                        FolderType.Bin => PathHelper.GameBinDirectory + '\\' + filesToSetup.FileName,
                        FolderType.Maps => PathHelper.GameMapsDirectory + '\\' + filesToSetup.FileName,
                        FolderType.Data => PathHelper.GameDataDirectory + '\\' + filesToSetup.FileName,
                        _ => null,
                    };

                    if (!string.IsNullOrWhiteSpace(destinationFile))
                    {
                        // File.Copy without overwrite throws when the target exists, so any
                        // existing file is deleted first.
                        if (File.Exists(destinationFile))
                        {
                            File.Delete(destinationFile);
                        }

                        File.Copy(filesToSetup.FilePath, destinationFile);

                        // Only entries bound to a game version get their archive timestamps
                        // rewritten. UpdateChangeDate has its own PerformFileAction, so a failure
                        // there shows a dialog but does not stop this loop.
                        if (filesToSetup.GameVersion.HasValue)
                        {
                            UpdateChangeDate(destinationFile);
                        }

                        // Stores the installed location on the entry; GameFilePath is what
                        // StartGame's default branch checks when picking the exe.
                        filesToSetup.GameFilePath = destinationFile;

                        // Each copied file is recorded so the next SoftClearGameDirectories
                        // deletes it.
                        settings.FilesToDelete.Add(destinationFile);
                    }
                }

                // One save after the loop covers every path added to FilesToDelete.
                KernelHelper.SaveBinConfig();
                return true;
            });
        }

        /// <summary>
        /// Enabling copies the bundled mod into UserMODs and disabling deletes it there. Returns
        /// false when the bin directory is missing or a file operation throws.
        /// </summary>
        public static bool SetupDefaultMod(DefaultModType type, bool enable)
        {
            return PerformFileAction(() =>
            {
                if (!Directory.Exists(PathHelper.GameBinDirectory))
                {
                    DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", PathHelper.GameBinDirectory), NativeDialogButtons.Accept);
                    return false;
                }

                // File.Copy does not create folders, so UserMODs is created before the copy.
                if (!Directory.Exists(PathHelper.UserModsDirectory))
                {
                    Directory.CreateDirectory(PathHelper.UserModsDirectory);
                }

                if (enable)
                {
                    File.Copy(PathHelper.DefaultModSourcePath(type), PathHelper.DefaultModGameDirectory(type));
                }
                else
                {
                    var destinationFile = PathHelper.DefaultModGameDirectory(type);
                    if (File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }
                }

                return true;
            });
        }

        /// <summary>
        /// Starts fileName, resolved against workingDirectory (the current directory when null), on
        /// a background task and returns at once. Launch failures are shown through
        /// App.AppDispatcher because the task runs off the UI thread.
        /// </summary>
        public static void Execute(string fileName, string workingDirectory = null)
        {
            workingDirectory = workingDirectory ?? Environment.CurrentDirectory;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var processStartInfo = new System.Diagnostics.ProcessStartInfo
                    {
                        WorkingDirectory = workingDirectory,
                        FileName = Path.Combine(workingDirectory, fileName),
                        UseShellExecute = true,
                    };

                    // Disposing the Process only releases this object; the started program keeps
                    // running.
                    using (var process = new System.Diagnostics.Process
                    {
                        StartInfo = processStartInfo,
                    })
                    {
                        process.Start();
                    }
                }
                catch (Exception ex)
                {
                    var errorTitle = AppLocalization.ClientQueryString("CLIENT/ERRORS/LAUNCH_FILE_ERROR");
                    var errorDescription = AppLocalization.ClientQueryString("CLIENT/ERRORS/EXECUTION_FILE_ERROR");

                    App.AppDispatcher.Invoke(() => DialogManager.Error(errorTitle, $"{errorDescription} {fileName} : {ex.Message}", NativeDialogButtons.Accept));
                }
            }, TaskCreationOptions.DenyChildAttach);
        }

        /// <summary>
        /// Launch order: reject a blank game directory, set up files, save the version, delete
        /// index.bin, then start the version's exe from bin.
        /// </summary>
        public static void StartGame(GameVersion gameVersion)
        {
            if (string.IsNullOrWhiteSpace(KernelHelper.UserSettings.GameDirectoryPath))
            {
                DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/DECLARE_GAME_DIRECTORY_PATH"), NativeDialogButtons.Accept);
                return;
            }

            // Used as clearMaps, so maps are moved aside only on a version change, or when
            // IsBinRefreshed is still false.
            var switchingVersion = gameVersion != KernelHelper.UserSettings.GameVersion;
            if (!SetupGameVersion(gameVersion, switchingVersion))
            {
                return;
            }

            // Saved only after setup succeeds; MoveInitialExe relies on this setting still holding
            // the previous version during setup.
            KernelHelper.UserSettings.GameVersion = gameVersion;
            KernelHelper.SaveUserSettings();

            // index.bin in data is deleted before every launch, whichever version starts.
            if (File.Exists(PathHelper.IndexBin))
            {
                File.Delete(PathHelper.IndexBin);
            }

            switch (gameVersion)
            {
                case GameVersion.High5:
                    {
                        Execute(PathHelper.InitialExeName, PathHelper.GameBinDirectory);
                        break;
                    }
                case GameVersion.HoMM55:
                    {
                        Execute(PathHelper.Mhh55ExeName, PathHelper.GameBinDirectory);
                        break;
                    }
                default:
                    {
                        // Falls back to H5_Game.exe unless each step succeeds: the version has a
                        // configuration with an ExeId, LocalFiles holds that id, and its
                        // GameFilePath exists. Only the file name is passed on; Execute joins it
                        // to bin.
                        var exeId = ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(gameVersion)?.ExeId;
                        var exeName = exeId.HasValue
                            && KernelHelper.BinConfig.LocalFiles.TryGetValue(exeId.Value, out var exeFileInfo)
                            && File.Exists(exeFileInfo.GameFilePath)
                                ? new FileInfo(exeFileInfo.GameFilePath).Name
                                : PathHelper.InitialExeName;

                        Execute(exeName, PathHelper.GameBinDirectory);
                        break;
                    }
            }
        }

        /// <summary>
        /// Also hands a fixed web page to explorer, which opens it outside the background task
        /// Execute uses.
        /// </summary>
        public static void StartAsha()
        {
            Execute(PathHelper.AshaClientExeName, PathHelper.AshaClientDirectory);
            System.Diagnostics.Process.Start("explorer", "https://asha-heroes.ru/about-asha");
        }

        public static void StartTeMapsGenerator()
        {
            Execute(PathHelper.TeMapsGeneratorExeName, PathHelper.TeMapsGeneratorDirectory);
        }

        /// <summary>
        /// Unlike the other generator, this one is started from the game's bin folder rather than a
        /// client folder.
        /// </summary>
        public static void StartFivePointFiveMapsGenerator()
        {
            Execute(PathHelper.Mhh55MapGeneratorName, PathHelper.GameBinDirectory);
        }



        /// <summary>
        /// Sets every entry of a .h5m, .pak or .h5u archive to 80 years past the current UTC time;
        /// other extensions return false without opening the file. Update mode writes the changes
        /// when the archive is disposed.
        /// </summary>
        public static bool UpdateChangeDate(string filePath)
        {
            return PerformFileAction(() =>
            {
                var fileInfo = new FileInfo(filePath);
                if (!zipExtensions.Contains(fileInfo.Extension))
                {
                    return false;
                }

                var zipArchive = System.IO.Compression.ZipFile.Open(filePath, System.IO.Compression.ZipArchiveMode.Update);
                foreach (var entry in zipArchive.Entries)
                {
                    entry.LastWriteTime = DateTime.UtcNow.AddYears(80);
                }

                zipArchive.Dispose();
                return true;
            });
        }

        /// <summary>
        /// Renames bin\H5_Game.exe to Temp_H5_Game.exe, replacing any older temp copy; SetupInitial
        /// renames it back. Returning unless the saved version is High5 keeps a switch between two
        /// other versions from overwriting the stored original.
        /// </summary>
        private static void MoveInitialExe()
        {
            if (KernelHelper.UserSettings.GameVersion != GameVersion.High5)
            {
                return;
            }

            var initialExePath = PathHelper.ExePath(PathHelper.InitialExeName);
            if (!File.Exists(initialExePath))
            {
                return;
            }

            var tempExePath = PathHelper.ExePath(PathHelper.InitialTempExeName);
            if (File.Exists(tempExePath))
            {
                File.Delete(tempExePath);
            }

            File.Move(initialExePath, tempExePath);
        }


        /// <summary>
        /// Restores the base game: after the usual soft clear, every file in the data and maps
        /// InitialData folders is moved back up, then the renamed exe is put back. Data files
        /// stashed by the soft clear return with ones stashed by earlier switches, minus those
        /// deleted from FilesToDelete.
        /// </summary>
        private static bool SetupInitial(bool clearMaps)
        {
            return PerformFileAction(() =>
            {
                if (!Directory.Exists(PathHelper.GameDataDirectory))
                {
                    DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", PathHelper.GameDataDirectory), NativeDialogButtons.Accept);
                    return false;
                }
                if (!SoftClearGameDirectories(clearMaps))
                {
                    return false;
                }

                // SoftClearDataDirectory has just created InitialData, so GetFiles, which throws
                // on a missing folder, can run here.
                var dataFilePathList = Directory.GetFiles(PathHelper.InitialGameDataDirectory);
                foreach (var filePath in dataFilePathList)
                {
                    var fileInfo = new FileInfo(filePath);
                    var destinationInitialSolder = PathHelper.GameDataDirectory + '\\' + fileInfo.Name;
                    if (File.Exists(destinationInitialSolder))
                    {
                        File.Delete(destinationInitialSolder);
                    }

                    File.Move(filePath, destinationInitialSolder);
                }

                if (!Directory.Exists(PathHelper.GameMapsDirectory))
                {
                    Directory.CreateDirectory(PathHelper.GameMapsDirectory);
                }

                // Needed because GetFiles below throws on a missing folder, and
                // SoftClearMapsDirectory only created it if maps were cleared.
                if (!Directory.Exists(PathHelper.InitialGameMapsDirectory))
                {
                    Directory.CreateDirectory(PathHelper.InitialGameMapsDirectory);
                }

                var mapsFilePathList = Directory.GetFiles(PathHelper.InitialGameMapsDirectory);
                foreach (var filePath in mapsFilePathList)
                {
                    var fileInfo = new FileInfo(filePath);
                    var destinationInitialSolder = PathHelper.GameMapsDirectory + '\\' + fileInfo.Name;
                    if (File.Exists(destinationInitialSolder))
                    {
                        File.Delete(destinationInitialSolder);
                    }

                    File.Move(filePath, destinationInitialSolder);
                }

                // The original exe is restored only when an earlier MoveInitialExe left a temp
                // copy, replacing whatever H5_Game.exe is in bin.
                var tempInitialExePath = PathHelper.ExePath(PathHelper.InitialTempExeName);
                if (File.Exists(tempInitialExePath))
                {
                    var initialExePath = PathHelper.ExePath(PathHelper.InitialExeName);
                    if (File.Exists(initialExePath))
                    {
                        File.Delete(initialExePath);
                    }

                    File.Move(tempInitialExePath, initialExePath);
                }

                return true;
            });
        }

        /// <summary>
        /// Mirrors everything under the client's HoMM55 Binaries folder into the game directory.
        /// Returns false without a dialog when no LocalFiles entry has the exact file name checked
        /// below.
        /// </summary>
        private static bool SetupFivePointFive(bool clearMaps)
        {
            return PerformFileAction(() =>
            {
                if (!Directory.Exists(PathHelper.GameDataDirectory))
                {
                    DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", PathHelper.GameDataDirectory), NativeDialogButtons.Accept);
                    return false;
                }

                if (!SoftClearGameDirectories(clearMaps))
                {
                    return false;
                }

                if (!KernelHelper.BinConfig.LocalFiles.Any(e => e.Value.FileName == "MMH55_RC19d.exe"))
                {
                    return false;
                }

                MoveInitialExe();

                // Destinations swap the Binaries root for the game directory, so
                // Binaries\bin\x.dll lands at the game folder's bin\x.dll.
                var fivePointFiveFiles = Directory.EnumerateFiles(PathHelper.FivePointFiveBinaries, "*.*", SearchOption.AllDirectories)
                    .Select(e => new
                    {
                        SourcePath = e,
                        DestinationPath = e.Replace(PathHelper.FivePointFiveBinaries, KernelHelper.UserSettings.GameDirectoryPath),
                    })
                    .ToList();

                // Replaces rather than extends FilesToDelete and saves before copying, so every
                // destination is recorded for the next clear even if a copy fails partway.
                KernelHelper.BinConfig.FilesToDelete = fivePointFiveFiles.Select(e => e.DestinationPath).ToHashSet();
                KernelHelper.SaveBinConfig();

                foreach (var file in fivePointFiveFiles)
                {
                    if (File.Exists(file.DestinationPath))
                    {
                        File.Delete(file.DestinationPath);
                    }

                    // Creates any missing folders of the mirrored tree before copying into it.
                    CreateDirectory(new DirectoryInfo(Path.GetDirectoryName(file.DestinationPath)));
                    File.Copy(file.SourcePath, file.DestinationPath);
                }

                return true;
            });
        }

        /// <summary>
        /// Creates missing parents first, walking up until an existing ancestor is found.
        /// </summary>
        private static void CreateDirectory(DirectoryInfo directory)
        {
            if (!directory.Parent.Exists)
            {
                CreateDirectory(directory.Parent);
            }

            directory.Create();
        }

        /// <summary>
        /// Order: delete files recorded by the last setup, stash maps when asked or when
        /// IsBinRefreshed is false (then set it), always stash user campaigns, then stash data
        /// files. Returns SoftClearDataDirectory's result, false only when the data folder is
        /// missing.
        /// </summary>
        private static bool SoftClearGameDirectories(bool clearMaps)
        {
            ClearPreviousFiles();

            if (clearMaps || !KernelHelper.BinConfig.IsBinRefreshed)
            {
                SoftClearMapsDirectory();
                KernelHelper.UpdateBinSettings(e => e.IsBinRefreshed = true);
            }

            SoftClearUserCampaigns();

            return SoftClearDataDirectory();
        }

        /// <summary>
        /// Moves each top-level data file, except ignoreFileList names, into data\InitialData,
        /// replacing same-named files. GetFiles lists files only, so the InitialData folder itself
        /// stays put.
        /// </summary>
        private static bool SoftClearDataDirectory()
        {
            if (!Directory.Exists(PathHelper.GameDataDirectory))
            {
                DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/BIN_DIRECTORY_NOT_FOUND", PathHelper.GameDataDirectory), NativeDialogButtons.Accept);
                return false;
            }

            var destinationFolder = PathHelper.InitialGameDataDirectory;
            if (!Directory.Exists(destinationFolder))
            {
                Directory.CreateDirectory(destinationFolder);
            }

            var dataFilePathList = Directory.GetFiles(PathHelper.GameDataDirectory);
            foreach (var filePath in dataFilePathList)
            {
                var fileInfo = new FileInfo(filePath);

                if (!ignoreFileList.Contains(fileInfo.Name))
                {
                    var destinationFile = destinationFolder + '\\' + fileInfo.Name;
                    if (File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }

                    File.Move(filePath, destinationFile);
                }
            }

            return true;
        }

        /// <summary>
        /// Moves all top-level map files into maps\InitialData, creating both folders first, so the
        /// next version starts with no top-level map files.
        /// </summary>
        private static void SoftClearMapsDirectory()
        {
            if (!Directory.Exists(PathHelper.GameMapsDirectory))
            {
                Directory.CreateDirectory(PathHelper.GameMapsDirectory);
            }

            if (!Directory.Exists(PathHelper.InitialGameMapsDirectory))
            {
                Directory.CreateDirectory(PathHelper.InitialGameMapsDirectory);
            }

            var mapsFilePathList = Directory.GetFiles(PathHelper.GameMapsDirectory);
            foreach (var filePath in mapsFilePathList)
            {
                var fileInfo = new FileInfo(filePath);
                var destinationInitialSolder = PathHelper.InitialGameMapsDirectory + '\\' + fileInfo.Name;
                if (File.Exists(destinationInitialSolder))
                {
                    File.Delete(destinationInitialSolder);
                }

                File.Move(filePath, destinationInitialSolder);
            }
        }

        /// <summary>
        /// Same stash as for maps, applied to UserCampaigns on every setup with no condition.
        /// </summary>
        private static void SoftClearUserCampaigns()
        {
            if (!Directory.Exists(PathHelper.UserCampaignsDirectory))
            {
                Directory.CreateDirectory(PathHelper.UserCampaignsDirectory);
            }

            if (!Directory.Exists(PathHelper.InitialUserCampaignsDirectory))
            {
                Directory.CreateDirectory(PathHelper.InitialUserCampaignsDirectory);
            }

            var campaignFilePathList = Directory.GetFiles(PathHelper.UserCampaignsDirectory);
            foreach (var filePath in campaignFilePathList)
            {
                var fileInfo = new FileInfo(filePath);
                var destinationInitialSolder = PathHelper.InitialUserCampaignsDirectory + '\\' + fileInfo.Name;
                if (File.Exists(destinationInitialSolder))
                {
                    File.Delete(destinationInitialSolder);
                }

                File.Move(filePath, destinationInitialSolder);
            }
        }

        /// <summary>
        /// Deletes recorded files that still exist, then empties the list and saves it so they are
        /// not processed again. A null list leaves everything untouched.
        /// </summary>
        private static void ClearPreviousFiles()
        {
            var binConfig = KernelHelper.Get<BinConfig>();
            var previousMapFiles = binConfig.FilesToDelete;
            if (previousMapFiles == null)
            {
                return;
            }

            foreach (var file in previousMapFiles.Where(File.Exists))
            {
                File.Delete(file);
            }

            binConfig.FilesToDelete.Clear();
            KernelHelper.SaveBinConfig();
        }

        /// <summary>
        /// Runs a file step and turns any exception into an error dialog and false; access-denied
        /// errors get a localized prefix before the system message.
        /// </summary>
        private static bool PerformFileAction(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (UnauthorizedAccessException ex)
            {
                DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/UNAUTHORIZED_ACCESS") + " \n " + ex.Message, NativeDialogButtons.Accept);
                return false;
            }
            catch (Exception ex)
            {
                DialogManager.Error(ex.Message, NativeDialogButtons.Accept);
                return false;
            }
        }
    }
}
