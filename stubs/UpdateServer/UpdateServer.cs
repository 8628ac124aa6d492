// Stand-in for the servers AutoUpdate (134) calls: the version API (GET /v1/{product}/latest?channel=&version=...), the
// downloads (GET /files/{name}) and the phone-home call (GET /installation.aspx?...). It answers from a folder:
//   {root}/{product}/{channel}/{version}.json   the version record, "latest.json" for version=latest (404 when absent)
//   {root}/files/{name}                         the installer and sub-component files
//   {root}/phonehome.log                        each phone-home query string is appended as a line
// Start: dotnet Miletra.Stubs.UpdateServer.dll <root> [url]   (url default http://127.0.0.1:5080)
// Publish a version: dotnet Miletra.Stubs.UpdateServer.dll publish <root> <url> <version> <schemaVersion> [sha256 [exitcode]]
using System.Security.Cryptography;
using System.Text.Json;

namespace Miletra.Stubs.UpdateServer;

public static class UpdateServer
{
    public static async Task Main(string[] args)
    {
        if (args[0] == "publish")
        {
            Publish(args[1], args[2], args[3], args[4], args.Length > 5 && args[5] != "-" ? args[5] : null, args.Length > 6 ? int.Parse(args[6]) : 0);
            return;
        }
        await using var app = Create(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:5080");
        await app.RunAsync();
    }

    /// <summary>
    /// Puts version <paramref name="version"/> of the product on the server as latest of channel "stable": the installer
    /// stand-in (installer.sh with the version filled in) and its version record. The record carries the installer's
    /// SHA-256 unless <paramref name="sha256"/> names another; the installer ends with <paramref name="exitCode"/>.
    /// </summary>
    public static void Publish(string root, string url, string version, string schemaVersion, string sha256 = null, int exitCode = 0)
    {
        var files = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;
        var fileName = $"miletra-{version}.sh";
        var installer = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "installer.sh")).Replace("@VERSION@", version).Replace("@EXIT@", exitCode.ToString());
        File.WriteAllText(Path.Combine(files, fileName), installer);
        var bytes = File.ReadAllBytes(Path.Combine(files, fileName));
        var metadata = JsonSerializer.Serialize(new { installerUrl = $"{url}/files/{fileName}", fileName, schemaVersion, subComponents = Array.Empty<object>() });
        var record = JsonSerializer.Serialize(new
        {
            version, product = "onpremise", channel = "stable", isDeployed = true, isCustom = false, metadata,
            sizeInBytes = bytes.Length, sha256 = sha256 ?? Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant()
        });
        var dir = Directory.CreateDirectory(Path.Combine(root, "onpremise", "stable")).FullName;
        File.WriteAllText(Path.Combine(dir, "latest.json"), record);
        File.WriteAllText(Path.Combine(dir, version + ".json"), record);
    }

    public static WebApplication Create(string root, string url)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        var app = builder.Build();
        root = Path.GetFullPath(root);

        app.MapGet("/v1/{product}/latest", (string product, string channel, string version) =>
        {
            var file = Path.Combine(root, Safe(product), Safe(string.IsNullOrEmpty(channel) ? "stable" : channel), Safe(version ?? "latest") + ".json");
            return File.Exists(file) ? Results.Text(File.ReadAllText(file), "application/json") : Results.NotFound();
        });

        app.MapGet("/files/{name}", (string name) =>
        {
            var file = Path.Combine(root, "files", Safe(name));
            return File.Exists(file) ? Results.File(file, "application/octet-stream") : Results.NotFound();
        });

        app.MapGet("/installation.aspx", (HttpRequest request) =>
        {
            lock (root) File.AppendAllText(Path.Combine(root, "phonehome.log"), request.QueryString.Value + Environment.NewLine);
            return Results.Ok();
        });

        return app;
    }

    // One path segment only: no way out of the root.
    private static string Safe(string segment) => Path.GetFileName(segment);
}
