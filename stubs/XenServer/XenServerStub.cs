// Stand-in for a XenServer (XAPI) host: its JSON-RPC endpoint /jsonrpc on 127.0.0.1, answering the calls the
// XenApi client makes — session.login_with_password, session.logout, <class>.get_all_records and
// <class>.get_record — from the user, password and records the caller gives it. Replies use the framing of the
// request: XAPI's JSON-RPC 1.0 form (error as a string array) or 2.0 (error object with message and data).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace XenServer;

public sealed class XenServerStub : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _user, _password;
    private readonly IReadOnlyDictionary<string, Dictionary<string, JsonObject>> _records;
    private readonly string? _masterAddress;
    private readonly HashSet<string> _sessions = [];
    private readonly Task _loop;

    /// <param name="records">Per XenAPI class (e.g. "VM", "pool"), the records by opaque reference.</param>
    /// <param name="port">The port to listen on (e.g. 80, XenServer's plain HTTP port); 0 picks a free one.</param>
    /// <param name="masterAddress">Set for a pool member that is not the master: a login with the right user and password is refused
    /// with HOST_IS_SLAVE and the master's address, as XAPI does.</param>
    public XenServerStub(string user, string password, IReadOnlyDictionary<string, Dictionary<string, JsonObject>> records, int port = 0, string? masterAddress = null)
    {
        (_user, _password, _records, _masterAddress) = (user, password, records, masterAddress);
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Endpoint = new Uri($"http://127.0.0.1:{port}/jsonrpc");
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/jsonrpc/");
        _listener.Start();
        _loop = Task.Run(ServeAsync);
    }

    public Uri Endpoint { get; }

    /// <summary>Every request received: the method and whether it came framed as JSON-RPC 2.0.</summary>
    public List<(string Method, bool V2)> Calls { get; } = [];

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException) { return; }

            JsonObject request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request = JsonNode.Parse(await reader.ReadToEndAsync())!.AsObject();
            var method = (string)request["method"]!;
            var parameters = request["params"]!.AsArray().Select(p => (string)p!).ToArray();
            var v2 = request["jsonrpc"] is not null;
            lock (Calls) Calls.Add((method, v2));

            var (result, error) = Answer(method, parameters);
            var reply = new JsonObject { ["id"] = request["id"]!.DeepClone() };
            if (v2) reply["jsonrpc"] = "2.0";
            if (error is null)
                reply["result"] = result;
            else if (v2)
                reply["error"] = new JsonObject { ["code"] = 1, ["message"] = error[0], ["data"] = new JsonArray(error.Skip(1).Select(e => (JsonNode)e).ToArray()) };
            else
                reply["error"] = new JsonArray(error.Select(e => (JsonNode)e).ToArray());

            var bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    private (JsonNode Result, string[] Error) Answer(string method, string[] parameters)
    {
        if (method == "session.login_with_password")
        {
            if (parameters.Length < 2 || parameters[0] != _user || parameters[1] != _password)
                return (null, ["SESSION_AUTHENTICATION_FAILED", parameters.FirstOrDefault() ?? "", "Authentication failure"]);
            if (_masterAddress != null)
                return (null, ["HOST_IS_SLAVE", _masterAddress]);
            var session = "OpaqueRef:" + Guid.NewGuid();
            lock (_sessions) _sessions.Add(session);
            return (session, null);
        }

        lock (_sessions)
            if (parameters.Length == 0 || !_sessions.Contains(parameters[0]))
                return (null, ["SESSION_INVALID", parameters.FirstOrDefault() ?? ""]);

        var dot = method.IndexOf('.');
        var (xenClass, call) = dot < 0 ? (method, "") : (method[..dot], method[(dot + 1)..]);
        switch (call)
        {
            case "logout" when xenClass == "session":
                lock (_sessions) _sessions.Remove(parameters[0]);
                return ("", null);
            case "get_all_records":
                var all = new JsonObject();
                if (_records.TryGetValue(xenClass, out var table))
                    foreach (var (reference, record) in table)
                        all[reference] = record.DeepClone();
                return (all, null);
            case "get_record":
                return parameters.Length > 1 && _records.TryGetValue(xenClass, out var records) && records.TryGetValue(parameters[1], out var one)
                    ? (one.DeepClone(), null)
                    : (null, ["HANDLE_INVALID", xenClass, parameters.ElementAtOrDefault(1) ?? ""]);
            default:
                return (null, ["MESSAGE_METHOD_UNKNOWN", method]);
        }
    }

    public void Dispose()
    {
        _listener.Stop();
        _listener.Close();
        _loop.Wait(TimeSpan.FromSeconds(5));
    }
}
