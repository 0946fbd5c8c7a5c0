/*
 * Downloads an object from the configured Google Cloud Storage bucket to a local file, using
 * downloadInfo as the object name, and feeds byte counts into the update window as it goes. It
 * builds credentials from the stored JSON, reads the object's metadata, replaces any existing
 * file, creates missing folders, and then streams the object in chunks. Any failure is shown in an
 * error dialog and reported as false.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Cloud.Storage.V1;
using HOMM5.Localization;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Managers;

namespace HeroesVLobby.SelfUpdate.Download;

public class CloudStorageDownloader : IDownloader
{
    public async Task<bool> Download(string filePath, string downloadInfo, UpdateWindow updateWindow)
    {
        try
        {
            var credential = GoogleCredential.FromJson(ConnectionInformation.GoogleCloudCredentials.Json);
            var storage = await StorageClient.CreateAsync(credential);

            // The metadata is fetched first so its Size can serve as the total shown in the
            // progress display; NoAcl leaves access-control data out of the response.
            var obj = await storage.GetObjectAsync(
                ConnectionInformation.GoogleCloudCredentials.BucketName,
                downloadInfo,
                new GetObjectOptions { Projection = Projection.NoAcl });

            // Each chunk is 1024 * 1024 = 1,048,576 bytes.
            var options = new DownloadObjectOptions
            {
                ChunkSize = 1024 * 1024
            };

            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            var directory = new FileInfo(filePath).Directory;

            if (!directory.Exists)
            {
                directory.Create();
            }

            // The stream is disposed when the method exits, even on error, so a failed download
            // can leave a partial file at filePath.
            await using var stream = File.Create(filePath);

            var progress = new Progress<Google.Apis.Download.IDownloadProgress>(p =>
            {
                updateWindow.DownloadedBytes.Value = p.BytesDownloaded;
                // If the metadata has no size, the total shown is 0.
                updateWindow.TotalBytes.Value = (long)obj.Size.GetValueOrDefault();
            });

            await storage.DownloadObjectAsync(obj, stream, options, default, progress);

            return true;
        }
        catch (Exception ex)
        {
            // Any exception from credentials, lookup, file access or the transfer ends here and
            // becomes false rather than propagating.
            DialogManager.Error(
                title: "Crash handler",
                message: AppLocalization.ClientQueryString("CLIENT/UPDATES/DOWNLOADING_ERROR") + " Error : " +  ex.Message,
                DialogButton: NativeDialogButtons.Accept);
            return false;
        }
    }
}
