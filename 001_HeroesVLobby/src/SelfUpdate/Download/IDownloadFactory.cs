using Enums;

namespace HeroesVLobby.SelfUpdate.Download;

public interface IDownloadFactory
{
    /// <summary>
    /// The downloader of a download type; null for a type without one.
    /// </summary>
    IDownloader GetDownloader(DownloadType downloadType);
}
