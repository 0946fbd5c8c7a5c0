using System.Threading.Tasks;

namespace HeroesVLobby.SelfUpdate.Download;

public interface IDownloader
{
    /// <summary>
    /// Downloads into filePath, reporting progress to the window. False when the download failed.
    /// </summary>
    Task<bool> Download(string filePath, string downloadInfo, UpdateWindow updateWindow);
}
