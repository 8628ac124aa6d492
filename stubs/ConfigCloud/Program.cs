// Stand-in for the cloud the discovery hub talks to (the configuration service and the syncer API), for runs and tests
// on this machine. It serves the calls the hub's sync consumers make and keeps what it received:
//   POST /api/installation/info  configuration service: a hub's installation info (JSON, bearer token required)
//   POST /data-sync              syncer API: a Syncer SendDataRequest (protobuf, "HubId" header required)
//   GET  /received               what came in, oldest first (JSON)
// Address: --urls (default http://127.0.0.1:5290).
using System.Collections.Concurrent;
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

app.MapGet("/received", () => received.ToArray());
app.Run();
public partial class Program;
