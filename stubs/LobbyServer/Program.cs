// Stand-in for the game's server, which can't be had: the lobby, file and auth services of the 003
// contracts, kept in memory, so that the client runs against this machine. gRPC (h2c) is served on
// http://localhost:5000, and the files that files.json lists on http://localhost:5001/files/.
using LobbyServer;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.Services.AddGrpc();
builder.Services.AddSingleton<Users>();
builder.Services.AddSingleton<Lobby>();

var app = builder.Build();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "files")),
    RequestPath = "/files",
    ServeUnknownFileTypes = true
});
app.MapGrpcService<AuthGrpcService>();
app.MapGrpcService<FileGrpcService>();
app.MapGrpcService<LobbyGrpcService>();
app.Run();
