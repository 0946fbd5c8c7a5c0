/*
 * Downloads and installs updates from the file service by comparing each remote entry's Version
 * with the matching record in BinConfig.LocalFiles. ExecAppUpdate handles the lobby archive first.
 * When a newer one exists and self-update is enabled, it downloads it, extracts it to a temporary
 * launcher folder, swaps the client files and returns at once. Only when the lobby is current does
 * it go through the remaining files, unpacking the VPN and assets archives. ExecModUpdates does
 * the same for a caller-supplied list, but it reports a failure for one file in a dialog and moves
 * on to the next. Both methods write progress text to UpdateWindow and save BinConfig after each
 * finished file.
 */
using HeroesVLobby.Configs;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.SelfUpdate.Download;
using Serilog;
using FileServiceContracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using HeroesVLobby.Extensions;
using HeroesVLobby.Managers;
using HOMM5.Localization;

namespace HeroesVLobby.SelfUpdate;

internal static class SelfUpdater
{
    /// <summary>
    /// File names matched against FileName in the service's version list; the lobby archive follows
    /// its own path and is excluded from the general loop.
    /// </summary>
    private const string lobbyZipName = "HeroesVLobby.zip";
    private const string vpnZipName = "VPNClient.zip";
    private const string assetsZipName = "Assets.zip";

    /// <summary>
    /// Returns true when the lobby or any other file was installed. It returns false both when
    /// nothing changed and when a download or extraction failed. It throws when self-update is
    /// enabled but the service lists no lobby archive.
    /// </summary>
    public static async Task<bool> ExecAppUpdate()
    {
        var updateWindow = KernelHelper.Get<UpdateWindow>();
        updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/INITIALIZATION");

        // The download folder must exist before any downloader writes into
        // PathHelper.DownloadedModPath.
        if (!Directory.Exists(PathHelper.DownloadedModPath))
        {
            Directory.CreateDirectory(PathHelper.DownloadedModPath);
        }

        var helper = KernelHelper.Get<IUpdateHelper>();
        helper.CleanupOldFiles();


        updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/UPDATES_CHECKING");
        var fileVersionsResponse =
            await KernelHelper.Get<FileService.FileServiceClient>().GetFileVersionsAsync(new GetFileVersionsRequest());
        var binConfig = KernelHelper.BinConfig;
        var factory = KernelHelper.Get<IDownloadFactory>();
        if (!KernelHelper.AppConfig.IsSelfUpdateDisabled)
        {
            var remoteAppFile = fileVersionsResponse.Models.FirstOrDefault(e => e.FileName == lobbyZipName);
            if (remoteAppFile == null)
            {
                // A missing lobby entry is treated as fatal: it throws instead of returning false.
                throw new Exception(("Lobby update file not found"));
            }

            // The version comparison against this local record decides the update. For example,
            // remote Version 7 against local 6 starts the download; at 7 against 7, control falls
            // through to the other-files loop.
            var localAppFile = binConfig.LocalFiles.GetOrCreate(remoteAppFile.Id);
            if (remoteAppFile.Version > localAppFile.Version)
            {
                updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/DOWNLOADING_NEW_VERSION");
                var zipPath = PathHelper.DownloadFilePath(remoteAppFile);
                if (KernelHelper.AppConfig.DevMode)
                {
                    // In dev mode only the file name inside DownloadInfo is swapped. zipPath was
                    // already derived from the unmodified entry, so the local file name stays the
                    // same.
                    remoteAppFile.DownloadInfo = remoteAppFile.DownloadInfo.Replace(lobbyZipName, "HeroesVLobby-devel.zip");
                }
                // A failed download returns false before any file or config is touched, so the
                // stored version is unchanged and the next run tries again.
                if (!await factory.GetDownloader(remoteAppFile.DownloadType).Download(zipPath,
                        remoteAppFile.DownloadInfo, updateWindow))
                {
                    return false;
                }

                // The current client files are indexed before extraction so that ReplaceOldFiles
                // can compare the old set with the new one.
                var localFiles = await helper.IndexAllFilesRecursively(PathHelper.ClientPath);

                updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/ARCHIVE_UNZIP");
                try
                {
                    ZipFile.ExtractToDirectory(zipPath, PathHelper.GetClientPathFor(PathHelper.TempLauncherPath));
                }
                catch (Exception ex)
                {
                    // On an extraction failure the error is shown and the "temp" folder is
                    // removed. The method returns without calling UpdateFileInfo, so the lobby
                    // stays at its old recorded version.
                    DialogManager.Error("Fatal error",
                        AppLocalization.ClientQueryString("CLIENT/UPDATES/UPDATING_ERROR") + ex.Message,
                        NativeDialogButtons.Accept);
                    var tempPath = PathHelper.GetClientPathFor("temp");
                    if (Directory.Exists(tempPath))
                    {
                        Directory.Delete(tempPath, true);
                    }
                    return false;
                }

                var newFiles =
                    await helper.IndexAllFilesRecursively(PathHelper.TempLauncherPath);

                updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/CHANGING_OLD_FILES");
                helper.ReplaceOldFiles(localFiles, newFiles);

                // The new version and path are recorded only after the files are replaced. The
                // immediate return means the other files wait for a run in which the lobby is
                // already current.
                remoteAppFile.UpdateFileInfo(localAppFile, zipPath);
                KernelHelper.SaveBinConfig();
                return true;
            }
        }

        var isUpdated = false;
        foreach (var remoteFile in fileVersionsResponse.Models.Where(e => e.FileName != lobbyZipName))
        {
            var localFile = binConfig.LocalFiles.GetOrCreate(remoteFile.Id);
            // A file is downloaded again even at an equal version when its recorded path is blank
            // or no longer exists. For example, local 3 against remote 3 with the file deleted
            // still triggers a download.
            var isInvalidPath = string.IsNullOrWhiteSpace(localFile.FilePath) || !File.Exists(localFile.FilePath);
            if (localFile.Version >= remoteFile.Version && !isInvalidPath)
            {
                continue;
            }

            updateWindow.State.Value = $"{AppLocalization.ClientQueryString("CLIENT/UPDATES/DOWNLOADING")} {remoteFile.FileName}";
            var zipPath = PathHelper.DownloadFilePath(remoteFile);
            if (!await factory.GetDownloader(remoteFile.DownloadType).Download(zipPath,
                    remoteFile.DownloadInfo, updateWindow))
            {
                return false;
            }

            // The record is updated before extraction. If ExtractZip fails, it resets this
            // record's Version to 0.
            remoteFile.UpdateFileInfo(localFile, zipPath);
            // Only the VPN and assets archives are unpacked; any other file is just downloaded and
            // recorded.
            switch (remoteFile.FileName)
            {
                case vpnZipName:
                {
                    if (!ExtractZip(localFile, PathHelper.VpnDirectory))
                    {
                        return false;
                    }
                    break;
                }
                case assetsZipName:
                {
                    if (!ExtractZip(localFile, PathHelper.AssetsDirectory))
                    {
                        return false;
                    }
                    break;
                }
            }

            // Saving after each file keeps finished downloads recorded even if a later file fails
            // and the method returns false.
            KernelHelper.SaveBinConfig();
            isUpdated = true;
        }

        if (isUpdated)
        {
            KernelHelper.SaveBinConfig();
        }

        return isUpdated;
    }

    /// <summary>
    /// Each entry in binVersionModels is handled inside its own try block. A failed download or an
    /// exception skips only that file and leaves the loop running. The byte counters are reset
    /// first so progress starts from zero.
    /// </summary>
    public static async Task ExecModUpdates(List<FileVersionModel> binVersionModels)
    {
        var updateWindow = KernelHelper.Get<UpdateWindow>();

        updateWindow.State.Value = AppLocalization.ClientQueryString("CLIENT/UPDATES/INITIALIZATION");
        updateWindow.DownloadedBytes.Value = 0;
        updateWindow.TotalBytes.Value = 0;

        if (!Directory.Exists(PathHelper.DownloadedModPath))
        {
            Directory.CreateDirectory(PathHelper.DownloadedModPath);
        }

        KernelHelper.Get<IUpdateHelper>().CleanupOldFiles();

        var binConfig = KernelHelper.BinConfig;
        var previousGameVersion = KernelHelper.UserSettings.GameVersion;
        var factory = KernelHelper.Get<IDownloadFactory>();

        foreach (var remoteBin in binVersionModels)
        {
            try
            {
                var localFile = binConfig.LocalFiles.GetOrCreate(remoteBin.Id);
                // File.Exists returns false for a null or empty path, so a record that was never
                // installed always falls through to the download.
                if (localFile.Version >= remoteBin.Version && File.Exists(localFile.FilePath))
                {
                    continue;
                }

                updateWindow.State.Value = $"{AppLocalization.ClientQueryString("CLIENT/UPDATES/DOWNLOADING")} {remoteBin.FileName}";
                var binPath = PathHelper.DownloadFilePath(remoteBin);
                if (!await factory.GetDownloader(remoteBin.DownloadType).Download(binPath,
                        remoteBin.DownloadInfo, updateWindow))
                {
                    continue;
                }

                remoteBin.UpdateFileInfo(localFile, binPath);

                // The two archives are unpacked into their tool folders. The executable is run as
                // an installer instead.
                switch (remoteBin.FileName)
                {
                    case "TE_MapGenerator.zip":
                    {
                        ExtractZip(localFile, PathHelper.TeMapsGeneratorDirectory);
                        break;
                    }
                    case "AshaClient.zip":
                    {
                        ExtractZip(localFile, PathHelper.AshaClientDirectory);
                        break;
                    }
                    case "MMH55_RC19d.exe":
                    {
                        if (remoteBin.FileName == "MMH55_RC19d.exe")
                        {
                            updateWindow.State.Value =
                                $"{AppLocalization.ClientQueryString("CLIENT/UPDATES/INSTALLING")} {remoteBin.FileName}";
                            // If the uninstaller exists, it runs hidden with a silent switch from
                            // the game directory, and the method waits for it to exit.
                            if (File.Exists(PathHelper.Mhh55UninsName))
                            {
                                var processInfoUninstall = new ProcessStartInfo
                                {
                                    WorkingDirectory = KernelHelper.UserSettings.GameDirectoryPath,
                                    WindowStyle = ProcessWindowStyle.Hidden,
                                    FileName = PathHelper.Mhh55UninsName,
                                    Arguments = "/VERYSILENT",
                                    UseShellExecute = true,
                                    CreateNoWindow = true
                                };
                                using (Process process = new())
                                {
                                    process.StartInfo = processInfoUninstall;
                                    process.Start();
                                    await process.WaitForExitAsync();
                                }
                            }

                            // The fixed 30-second wait runs whether or not the uninstaller was
                            // found.
                            await Task.Delay(TimeSpan.FromSeconds(30));

                            // The downloaded installer runs hidden with silent switches and a
                            // target folder of PathHelper.FivePointFiveBinaries, and the method
                            // waits for it to finish.
                            var processInfo = new ProcessStartInfo
                            {
                                WindowStyle = ProcessWindowStyle.Hidden,
                                FileName = binPath,
                                Arguments = $"/VERYSILENT /SUPPRESSMSGBOXES /DIR=\"{PathHelper.FivePointFiveBinaries}\"",
                                UseShellExecute = true,
                                CreateNoWindow = true
                            };
                            using (Process process = new())
                            {
                                process.StartInfo = processInfo;
                                process.Start();
                                await process.WaitForExitAsync();
                            }
                        }

                        break;
                    }
                }

                // IsBinRefreshed is cleared only when the downloaded file belongs to the game
                // version that was selected when this method started.
                if (previousGameVersion == remoteBin.GameVersion)
                {
                    binConfig.IsBinRefreshed = false;
                }

                KernelHelper.SaveBinConfig();
            }
            catch (Exception ex)
            {
                // Only the first 300 characters of the exception message are shown. For example, a
                // 1,000-character message is cut to 300, and a 40-character one is shown whole.
                DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/ERRORS/DOWNLOAD_TITLE"),
                    $"{AppLocalization.ClientQueryString("CLIENT/ERRORS/DOWNLOAD_MESSAGE")} {remoteBin.FileName}. \r\n \r\n" +
                    ex.Message.Substring(0, Math.Min(300, ex.Message.Length)), NativeDialogButtons.Accept);
            }
        }

        // This runs once, after every entry has been processed, including entries that failed.
        KernelHelper.Get<GameVersionManager>().CheckUpdates();
    }

    /// <summary>
    /// Deletes the target folder before extracting, so files absent from the new archive do not
    /// survive and ZipFile.ExtractToDirectory does not meet existing files. Returns false after
    /// showing an error. On failure it removes any partly extracted folder.
    /// </summary>
    private static bool ExtractZip(LocalFileInfo localLocalFile, string directory)
    {
        try
        {
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
            ZipFile.ExtractToDirectory(localLocalFile.FilePath, directory);
            return true;
        }
        catch (Exception ex)
        {
            DialogManager.Error(AppLocalization.ClientQueryString("CLIENT/UPDATES/UNZIPING_ERROR"), ex.Message,
                NativeDialogButtons.Accept);
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
            // The folder is gone, so the file counts as not installed and the next update extracts it again.
            localLocalFile.Version = 0;
            return false;
        }
    }
}
