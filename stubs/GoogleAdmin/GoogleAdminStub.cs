// Stand-in for the two Google services the scanning service's Chrome OS scan (ChromeOsManager) calls, on http://127.0.0.1:
// the OAuth token endpoint a service-account key's token_uri names (POST /token: a JWT bearer assertion, RS256, checked against
// the public key of the key pair the stand-in is given, its audience (Google's token endpoint) and expiry; a wrong key gets Google's invalid_grant) and the
// Admin SDK Directory API's Chrome OS device list (GET /admin/directory/v1/customer/my_customer/devices/chromeos: a token this
// stand-in issued for a Chrome OS device scope, else 401/403; the devices of a JSON data file, read on each request, in pages of
// maxResults (capped by the page size given) with nextPageToken).
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GoogleAdmin;

public sealed class GoogleAdminStub : IDisposable
{
    private const string DevicesPath = "/admin/directory/v1/customer/my_customer/devices/chromeos";
    private readonly HttpListener _listener = new();
    private readonly RSA _publicKey;
    private readonly string _devicesFile;
    private readonly int _pageSize;
    private readonly Dictionary<string, string> _tokens = [];
    private readonly Task _loop;

    /// <param name="publicKeyPem">The public key (PEM) of the service account's key pair.</param>
    /// <param name="devicesFile">A JSON array of Chrome OS devices as the Directory API gives them.</param>
    /// <param name="port">The port on 127.0.0.1; 0 picks a free one.</param>
    /// <param name="pageSize">The most devices one page holds, whatever maxResults asks.</param>
    public GoogleAdminStub(string publicKeyPem, string devicesFile, int port = 0, int pageSize = 100)
    {
        _publicKey = RSA.Create();
        _publicKey.ImportFromPem(publicKeyPem);
        (_devicesFile, _pageSize) = (devicesFile, pageSize);
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        BaseAddress = new Uri($"http://127.0.0.1:{port}/");
        _listener.Prefixes.Add(BaseAddress.ToString());
        _listener.Start();
        _loop = Task.Run(ServeAsync);
    }

    public Uri BaseAddress { get; }

    /// <summary>The token endpoint, the token_uri of the key the client uses.</summary>
    public Uri TokenUri => new(BaseAddress, "token");

    /// <summary>Every request: method, path, and the answer's status.</summary>
    public List<string> Requests { get; } = [];

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException) { return; }
            var (status, body) = context.Request.Url!.AbsolutePath switch
            {
                "/token" when context.Request.HttpMethod == "POST" => Token(await new StreamReader(context.Request.InputStream).ReadToEndAsync()),
                DevicesPath when context.Request.HttpMethod == "GET" => Devices(context.Request),
                _ => (404, Error(404, "Not Found")),
            };
            lock (Requests) Requests.Add($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {status}");
            var bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=UTF-8";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    /// <summary>RFC 7523 JWT bearer grant as Google's token endpoint takes a service account's assertion.</summary>
    private (int, JsonNode) Token(string form)
    {
        var fields = form.Split('&').Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
        if (fields.GetValueOrDefault("grant_type") != "urn:ietf:params:oauth:grant-type:jwt-bearer" || !fields.TryGetValue("assertion", out var assertion))
            return (400, new JsonObject { ["error"] = "unsupported_grant_type", ["error_description"] = "Invalid grant_type: " + fields.GetValueOrDefault("grant_type") });
        var parts = assertion.Split('.');
        if (parts.Length != 3)
            return (400, Grant("Invalid JWT."));
        JsonNode header, claims;
        try { (header, claims) = (JsonNode.Parse(Base64Url(parts[0]))!, JsonNode.Parse(Base64Url(parts[1]))!); }
        catch (Exception e) when (e is FormatException or JsonException) { return (400, Grant("Invalid JWT.")); }
        if ((string?)header["alg"] != "RS256"
            || !_publicKey.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Base64Url(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            return (400, Grant("Invalid JWT Signature."));
        // the audience Google's token endpoint takes (its own address; the client library names it whatever token_uri it posts to)
        if ((string?)claims["aud"] is not ("https://oauth2.googleapis.com/token" or "https://www.googleapis.com/oauth2/v4/token") && (string?)claims["aud"] != TokenUri.ToString())
            return (400, Grant("Invalid JWT: audience is not the token endpoint."));
        if (DateTimeOffset.FromUnixTimeSeconds((long?)claims["exp"] ?? 0) < DateTimeOffset.UtcNow)
            return (400, Grant("Invalid JWT: Token must be a short-lived token (60 minutes) and in a reasonable timeframe."));
        var token = "ya29.stub-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        lock (_tokens) _tokens[token] = (string?)claims["scope"] ?? "";
        return (200, new JsonObject { ["access_token"] = token, ["expires_in"] = 3599, ["token_type"] = "Bearer" });
    }

    private (int, JsonNode) Devices(HttpListenerRequest request)
    {
        var auth = request.Headers["Authorization"] ?? "";
        string? scope;
        lock (_tokens) scope = auth.StartsWith("Bearer ") ? _tokens.GetValueOrDefault(auth[7..]) : null;
        if (scope == null)
            return (401, Error(401, "Request had invalid authentication credentials."));
        if (!scope.Split(' ').Any(s => s.StartsWith("https://www.googleapis.com/auth/admin.directory.device.chromeos")))
            return (403, Error(403, "Request had insufficient authentication scopes."));
        var devices = JsonNode.Parse(File.ReadAllText(_devicesFile))!.AsArray();
        var offset = int.TryParse(request.QueryString["pageToken"], out var o) ? o : 0;
        var size = Math.Min(_pageSize, int.TryParse(request.QueryString["maxResults"], out var m) && m > 0 ? m : 100);
        var page = new JsonObject
        {
            ["kind"] = "admin#directory#chromeosdevices", ["etag"] = "\"stub\"",
            ["chromeosdevices"] = new JsonArray(devices.Skip(offset).Take(size).Select(d => d!.DeepClone()).ToArray()),
        };
        if (offset + size < devices.Count) page["nextPageToken"] = (offset + size).ToString();
        return (200, page);
    }

    private static JsonNode Grant(string description) => new JsonObject { ["error"] = "invalid_grant", ["error_description"] = description };

    private static JsonNode Error(int code, string message) => new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } };

    private static byte[] Base64Url(string s) => Convert.FromBase64String(s.Replace('-', '+').Replace('_', '/').PadRight(s.Length + (4 - s.Length % 4) % 4, '='));

    public void Dispose()
    {
        _listener.Close();
        try { _loop.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
        _publicKey.Dispose();
    }
}
