// Stand-in for a Workspace ONE UEM (AirWatch) environment's REST API, for the scanning service's Workspace ONE scan
// (VMwareWorkspaceOneUemServiceAgent), on http://127.0.0.1. It serves the call the scan makes, the organization groups search
// (GET /api/system/groups/search?page=&pagesize=: "LocationGroups" with Page, PageSize and Total, 204 for an empty page), from a
// JSON data file read at each request (samples/environment.json): the environment's accounts (username, password), its API key
// (tenantCode) and its organization groups. A request must carry Basic authentication of one of the accounts (else 401), the API
// key in the aw-tenant-code header (else 403) and accept JSON (else 406), as the API asks.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace WorkspaceOne;

public sealed class WorkspaceOneStub : IAsyncDisposable
{
    private readonly string _dataFile;
    private readonly WebApplication _app;

    /// <param name="dataFile">The environment's JSON file.</param>
    /// <param name="port">The port on 127.0.0.1.</param>
    public WorkspaceOneStub(string dataFile, int port)
    {
        _dataFile = dataFile;
        BaseAddress = $"http://127.0.0.1:{port}";
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
        _app = builder.Build();
        _app.Run(Handle);
        _app.StartAsync().GetAwaiter().GetResult();
    }

    /// <summary>The server URL a credential gives.</summary>
    public string BaseAddress { get; }

    /// <summary>The requests received: method, path and query.</summary>
    public List<string> Requests { get; } = [];

    private async Task Handle(HttpContext context)
    {
        var request = context.Request;
        lock (Requests) Requests.Add($"{request.Method} {request.Path}{request.QueryString}");
        var data = JsonNode.Parse(await File.ReadAllTextAsync(_dataFile))!;
        var (status, body) = Authorize(request, data) ?? (request.Method, request.Path.Value?.TrimEnd('/').ToLowerInvariant()) switch
        {
            ("GET", "/api/system/groups/search") => Page(request, data["organizationGroups"]!.AsArray(), "LocationGroups"),
            _ => (404, new JsonObject { ["errorCode"] = 404, ["message"] = "The requested resource was not found." }),
        };
        context.Response.StatusCode = status;
        if (body == null) return;
        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(body.ToJsonString());
    }

    private static (int, JsonNode?)? Authorize(HttpRequest request, JsonNode data)
    {
        var authorization = request.Headers.Authorization.ToString();
        string? user = null;
        if (authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            try { user = Encoding.UTF8.GetString(Convert.FromBase64String(authorization[6..].Trim())); } catch (FormatException) { }
        if (user == null || !data["accounts"]!.AsArray().Any(a => $"{a!["username"]}:{a["password"]}" == user))
            return (401, new JsonObject { ["errorCode"] = 1005, ["message"] = "User credentials are invalid." });
        if (request.Headers["aw-tenant-code"].ToString() != (string?)data["tenantCode"])
            return (403, new JsonObject { ["errorCode"] = 1013, ["message"] = "The API key is not valid." });
        if (!request.Headers.Accept.ToString().Contains("json", StringComparison.OrdinalIgnoreCase))
            return (406, null);
        return null;
    }

    /// <summary>A page of the rows (page from 0, pagesize 500 unless given), 204 when it is empty.</summary>
    private static (int, JsonNode?) Page(HttpRequest request, JsonArray rows, string name)
    {
        var page = int.TryParse(request.Query["page"], out var p) ? p : 0;
        var pageSize = int.TryParse(request.Query["pagesize"], out var s) && s > 0 ? s : 500;
        var items = rows.Skip(page * pageSize).Take(pageSize).Select(Row).ToArray();
        if (items.Length == 0) return (204, null);
        return (200, new JsonObject { [name] = new JsonArray(items), ["Page"] = page, ["PageSize"] = pageSize, ["Total"] = rows.Count });
    }

    /// <summary>A row as the API writes it: its Id as {"Value": n}.</summary>
    private static JsonNode Row(JsonNode? row)
    {
        var copy = row!.DeepClone().AsObject();
        if (copy["Id"] is JsonValue id) copy["Id"] = new JsonObject { ["Value"] = id.GetValue<int>() };
        return copy;
    }

    public ValueTask DisposeAsync() => _app.DisposeAsync();
}
