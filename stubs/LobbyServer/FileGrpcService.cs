// Stand-in for the game's server: the files, game version configurations and draft creatures listed
// in files.json, and the cloud storage credentials of appsettings.json. Each listed file lies in
// files/ and is downloaded over HTTP from FilesUrl (DownloadType.Web).
using System.Text.Json;
using System.Text.Json.Serialization;
using Common;
using Enums;
using FileServiceContracts;
using Grpc.Core;

namespace LobbyServer;

/// <summary>
/// A file of files.json. A game version, directory or language left out does not apply to the
/// file; Path is the file's place under files/.
/// </summary>
public record FileEntry(long Id, string FileName, long Version, GameVersion? GameVersion,
    GameVersionDirectory? GameVersionDirectory, LanguageType? LanguageType, FolderType FolderType, string Path);

/// <summary>
/// files.json: the files, the game version configurations, and the creatures of the draft stages
/// that offer creatures (the striking and the bargaining).
/// </summary>
public record FilesData(List<FileEntry> Files, List<GameVersionConfigurationModel> GameVersionConfigurations,
    List<DraftModels.CreatureModel> Creatures);

public class FileGrpcService(IConfiguration configuration) : FileService.FileServiceBase
{
    public static readonly FilesData Data = JsonSerializer.Deserialize<FilesData>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "files.json")),
        new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } });

    /// <summary>
    /// An empty request (the client's self-update) lists the client's own files, those of no game
    /// version or directory. Otherwise a file of a game version is listed when its version is asked
    /// for, and a file of a directory alone when its directory is.
    /// </summary>
    public override Task<GetFileVersionsResponse> GetFileVersions(GetFileVersionsRequest request, ServerCallContext context)
    {
        var isClient = request.GameVersions.Count == 0 && request.GameVersionDirectories.Count == 0;
        var files = isClient
            ? Data.Files.Where(e => e.GameVersion == null && e.GameVersionDirectory == null)
            : FilesOf(request.GameVersions, request.GameVersionDirectories);

        var response = new GetFileVersionsResponse();
        response.Models.AddRange(files.Select(e => new FileVersionModel
        {
            Id = e.Id,
            FileName = e.FileName,
            Version = e.Version,
            GameVersion = e.GameVersion.GetValueOrDefault(),
            GameVersionHasValue = e.GameVersion.HasValue,
            GameVersionDirectory = e.GameVersionDirectory.GetValueOrDefault(),
            GameVersionDirectoryHasValue = e.GameVersionDirectory.HasValue,
            LanguageType = e.LanguageType.GetValueOrDefault(),
            LanguageTypeHasValue = e.LanguageType.HasValue,
            DownloadType = DownloadType.Web,
            DownloadInfo = configuration["FilesUrl"] + e.Path,
            FolderType = e.FolderType
        }));
        return Task.FromResult(response);
    }

    public override Task<GameVersionConfigurationsResponse> GetGameVersionConfigurations(Empty request, ServerCallContext context)
    {
        var response = new GameVersionConfigurationsResponse();
        response.Models.AddRange(Data.GameVersionConfigurations);
        return Task.FromResult(response);
    }

    /// <summary>
    /// The stand-in's only kind of text, Download: the files the version downloads, its own and
    /// those of its directory, with their versions.
    /// </summary>
    public override Task<GameVersionInfoResponse> GetGameVersionInfo(GameVersionInfoRequest request, ServerCallContext context)
    {
        var directory = Data.GameVersionConfigurations.FirstOrDefault(e => e.GameVersion == request.GameVersion)?.GameVersionDirectory;
        var files = FilesOf([request.GameVersion], directory is { } gameVersionDirectory ? [gameVersionDirectory] : []);
        return Task.FromResult(new GameVersionInfoResponse
        {
            Text = string.Join(Environment.NewLine, files.Select(e => $"{e.FileName} ({e.Version})"))
        });
    }

    /// <summary>
    /// A file of a game version when its version is given, a file of a directory alone when its
    /// directory is.
    /// </summary>
    private static IEnumerable<FileEntry> FilesOf(ICollection<GameVersion> gameVersions, ICollection<GameVersionDirectory> directories) =>
        Data.Files.Where(e => e.GameVersion is { } gameVersion
            ? gameVersions.Contains(gameVersion)
            : e.GameVersionDirectory is { } directory && directories.Contains(directory));

    public override Task<GoogleCloudCredentials> GetGoogleCloudCredentials(Empty request, ServerCallContext context)
    {
        return Task.FromResult(configuration.GetSection("GoogleCloudCredentials").Get<GoogleCloudCredentials>() ?? new GoogleCloudCredentials());
    }
}
