// Stand-in for the cloud the discovery hub talks to (the configuration service and the syncer API), for runs and tests
// on this machine. It serves the calls the hub's sync consumers make and keeps what it received:
//   POST /api/installation/info  configuration service: a hub's installation info (JSON, bearer token required)
//   POST /data-sync              syncer API: a Syncer SendDataRequest (protobuf, "HubId" header required)
//   POST /api/update/publish     publishes a package {product, version, fileName, content (base64), sha256?}: its
//                                SHA-256 and size (sha256 overrides the hash it is offered with) and those of the
//                                first .msi inside it are what the update check is told to expect
//   POST /api/update/latest      {product, currentVersion}: the newest published package of that product when it is
//                                newer ({version, fileName, url, sha256, fileSize, installerSha256, installerFileSize}),
//                                else {} ; GET /api/update/files/{fileName} serves the package
//   POST /api/update/progress    an update's progress {componentId, status}; POST /api/event/phonehome a phone-home event
//   POST /api/platform/miletra-version  sets the version the platform asks of syncing servers {version};
//   GET  /api/platform/miletra-version  the web console asks it: {version}, 404 while none is set
//   POST /api/linking-codes      a cloud site hands out a linking code {siteName, region?} -> {code}
//   POST /api/installation/linking-code/test  {code}: the site it links to {siteName, region}, 404 for a code unknown or used
//   POST /api/installation/link  {code, installationName, scanningServer}: links the installation (the code is used up)
//                                -> {siteName, region, installationName}; 404 as above
//   POST /api/installation/unlink {siteName, installationName, keepData}: the installation leaves the site
//   GET  /received               what came in, oldest first (JSON)
// Address: --urls (default http://127.0.0.1:5290).
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Api.Contracts.Syncer;
using SyncReplyResult = Miletra.Discovery.Api.Contracts.Syncer.Types.ReplyResult;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5290");
var app = builder.Build();
var received = new ConcurrentQueue<object>();

app.MapPost("/api/installation/info", (HttpContext http, SendInstallationInfoRequest request) =>
{
    var token = http.Request.Headers.Authorization.ToString();
    if (!token.StartsWith("Bearer ", StringComparison.Ordinal) || token.Length <= 7)
        return Results.Json(new SendInstallationInfoReply { ResultInfo = new ReplyResult { IsSuccess = false, ErrorMessages = ["No access token"] } }, statusCode: 401);
    if (request.InstallationId == Guid.Empty)
        return Results.BadRequest(new SendInstallationInfoReply { ResultInfo = new ReplyResult { IsSuccess = false, ErrorMessages = ["No installation id"] } });
    received.Enqueue(new { kind = "installation-info", token = token[7..], request });
    return Results.Ok(new SendInstallationInfoReply());
});

app.MapPost("/data-sync", async (HttpContext http) =>
{
    SendDataReply Reply(string error) => new() { ResultInfo = new SyncReplyResult { IsSuccess = error is null, ErrorMessages = error is null ? [] : [error] } };
    async Task<IResult> Protobuf(int status, SendDataReply reply)
    {
        http.Response.StatusCode = status;
        http.Response.ContentType = "application/x-protobuf";
        using var body = new MemoryStream();
        ProtoBuf.Serializer.Serialize(body, reply);
        await http.Response.Body.WriteAsync(body.ToArray());
        return Results.Empty;
    }

    if (!Guid.TryParse(http.Request.Headers["HubId"], out var hubId))
        return await Protobuf(400, Reply("No HubId header"));
    using var buffer = new MemoryStream();
    await http.Request.Body.CopyToAsync(buffer);
    buffer.Position = 0;
    var request = ProtoBuf.Serializer.Deserialize<SendDataRequest>(buffer);
    if (request.Payload.Data.Length != request.Payload.OriginalSize)
        return await Protobuf(400, Reply($"Payload is {request.Payload.Data.Length} bytes, header says {request.Payload.OriginalSize}"));
    received.Enqueue(new { kind = "data-sync", hubId, header = request.Header, schema = request.Payload.Schema, format = request.Payload.Format,
        version = request.Payload.Version, data = Convert.ToBase64String(request.Payload.Data) });
    return await Protobuf(200, Reply(null));
});

var packages = new ConcurrentDictionary<string, (string Product, NuGet.Versioning.SemanticVersion Version, byte[] Content, string Sha256, string InstallerSha256, long InstallerSize)>();
string Sha256(byte[] data) => Convert.ToHexStringLower(SHA256.HashData(data));
app.MapPost("/api/update/publish", (JsonObject p) =>
{
    var content = Convert.FromBase64String((string)p["content"]!);
    using var zip = new ZipArchive(new MemoryStream(content));
    var msi = zip.Entries.FirstOrDefault(e => e.Name.EndsWith(".msi", StringComparison.OrdinalIgnoreCase));
    var installer = new MemoryStream();
    msi?.Open().CopyTo(installer);
    packages[(string)p["fileName"]!] = ((string)p["product"], NuGet.Versioning.SemanticVersion.Parse((string)p["version"]!), content,
        (string)p["sha256"] ?? Sha256(content), Sha256(installer.ToArray()), installer.Length);
    return Results.Ok();
});
app.MapPost("/api/update/latest", (JsonObject q) =>
{
    var current = NuGet.Versioning.SemanticVersion.Parse((string)q["currentVersion"]!);
    var newest = packages.Where(p => p.Value.Product == (string)q["product"] && p.Value.Version > current).OrderByDescending(p => p.Value.Version).FirstOrDefault();
    received.Enqueue(new { kind = "update-check", request = q });
    return newest.Key is null ? Results.Ok(new { })
        : Results.Ok(new { version = newest.Value.Version.ToString(), fileName = newest.Key, url = "api/update/files/" + Uri.EscapeDataString(newest.Key),
            sha256 = newest.Value.Sha256, fileSize = newest.Value.Content.LongLength, installerSha256 = newest.Value.InstallerSha256, installerFileSize = newest.Value.InstallerSize });
});
app.MapGet("/api/update/files/{fileName}", (string fileName) =>
{
    if (!packages.TryGetValue(fileName, out var package)) return Results.NotFound();
    received.Enqueue(new { kind = "update-download", fileName });
    return Results.File(package.Content, "application/zip", fileName);
});
app.MapPost("/api/update/progress", (JsonObject progress) => { received.Enqueue(new { kind = "update-progress", progress }); return Results.Ok(new { }); });
app.MapPost("/api/event/phonehome", (PhoneHomeRequest request) => { received.Enqueue(new { kind = "phonehome", request }); return Results.Ok(new PhoneHomeReply()); });

string platformVersion = null;
app.MapPost("/api/platform/miletra-version", (JsonObject v) => { platformVersion = (string)v["version"]; return Results.Ok(new { }); });
app.MapGet("/api/platform/miletra-version", () => platformVersion is null ? Results.NotFound() : Results.Ok(new { version = platformVersion }));

var linkingCodes = new ConcurrentDictionary<string, (string Site, string Region)>();
app.MapPost("/api/linking-codes", (JsonObject site) =>
{
    var code = Convert.ToHexString(RandomNumberGenerator.GetBytes(12));
    linkingCodes[code] = ((string)site["siteName"]!, (string)site["region"] ?? "");
    return Results.Ok(new { code });
});
app.MapPost("/api/installation/linking-code/test", (JsonObject q) =>
    linkingCodes.TryGetValue((string)q["code"] ?? "", out var site) ? Results.Ok(new { siteName = site.Site, region = site.Region }) : Results.NotFound());
app.MapPost("/api/installation/link", (JsonObject q) =>
{
    if (!linkingCodes.TryRemove((string)q["code"] ?? "", out var site)) return Results.NotFound();
    received.Enqueue(new { kind = "link", siteName = site.Site, request = q });
    return Results.Ok(new { siteName = site.Site, region = site.Region, installationName = (string)q["installationName"] });
});
app.MapPost("/api/installation/unlink", (JsonObject q) => { received.Enqueue(new { kind = "unlink", request = q }); return Results.Ok(new { }); });

app.MapGet("/received", () => received.ToArray());
app.Run();
public partial class Program;
