/*
 * Downloads a file from the URL in downloadInfo with WebClient, creating its folder first and
 * copying progress events into the update window's byte counters. Any error during the download is
 * shown in a dialog and returned as false.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using HOMM5.Localization;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;

namespace HeroesVLobby.SelfUpdate.Download;

public class WebClientDownloader : IDownloader
{
    public async Task<bool> Download(string filePath, string downloadInfo, UpdateWindow updateWindow)
    {
        using var client = new WebClient();

        // A null proxy makes the client connect directly instead of using the system proxy
        // settings.
        client.Proxy = null;

        client.DownloadProgressChanged += (_, args) =>
        {
            updateWindow.DownloadedBytes.Value = args.BytesReceived;
            // WebClient reports -1 here when the server does not send a content length.
            updateWindow.TotalBytes.Value = args.TotalBytesToReceive;
        };

        try
        {
            var directory = new FileInfo(filePath).Directory;
            // The null check covers paths with no parent folder; Create does nothing if the folder
            // already exists.
            directory?.Create();

            // An invalid URL string makes the Uri constructor throw, which the catch below
            // handles.
            await client.DownloadFileTaskAsync(new Uri(downloadInfo), filePath);

            return true;
        }
        catch (Exception ex)
        {
            DialogManager.Error(
                title: "Crash handler",
                message: AppLocalization.ClientQueryString("CLIENT/UPDATES/DOWNLOADING_ERROR")+ " Error : " +  ex.Message,
                DialogButton: NativeDialogButtons.Accept);
            return false;
        }
    }
}
