/*
 * Builds one shared downloader per DownloadType when constructed; GetDownloader returns that same
 * instance each time, or null for an unregistered type.
 */
using System.Collections.Generic;
using Enums;

namespace HeroesVLobby.SelfUpdate.Download;

public class DownloadFactory : IDownloadFactory
{
    private readonly Dictionary<DownloadType, IDownloader> loaders = new();

    public DownloadFactory()
    {
        loaders.Add(DownloadType.Web, new WebClientDownloader());
        loaders.Add(DownloadType.CloudStorage, new CloudStorageDownloader());
    }

    public IDownloader GetDownloader(DownloadType downloadType)
    {
        return loaders.GetValueOrDefault(downloadType);
    }
}
