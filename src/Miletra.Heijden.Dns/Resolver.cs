using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Miletra.Heijden.Dns.Enums;
using Miletra.Heijden.Dns.Records;
using Miletra.Networking;

namespace Miletra.Heijden.Dns;

/// <summary>
/// Sends DNS questions over UDP to its servers (the system's DNS servers, or the one given) and waits for the answer
/// with the request's id; each try asks every server once, up to Retries tries. With UseCache, answers are kept for
/// the resolver's lifetime.
/// </summary>
public sealed class Resolver : IDisposable
{
    private readonly List<IPEndPoint> _servers;
    private readonly ConcurrentDictionary<string, Response> _cache = new();

    public Resolver()
        : this(NetworkInterface.GetAllNetworkInterfaces()
            .Where(nic => nic.OperationalStatus == OperationalStatus.Up)
            .SelectMany(nic => nic.GetIPProperties().DnsAddresses)
            .Distinct()
            .Select(address => new IPEndPoint(address, 53)))
    {
    }

    public Resolver(IPAddress server, int port)
        : this([new IPEndPoint(server, port)])
    {
    }

    public Resolver(IEnumerable<IPEndPoint> servers) => _servers = servers.ToList();

    /// <summary>Time to wait for an answer per server and try, in milliseconds.</summary>
    public int TimeOut { get; set; } = 1000;
    public int Retries { get; set; } = 3;
    public bool UseCache { get; set; } = true;
    public IPAddress? LocalAddress { get; set; }
    public string? NetworkNamespace { get; set; }
    public IReadOnlyList<IPEndPoint> DnsServers => _servers;

    public Task<Response> Query(string name, QType qType, CancellationToken cancellationToken = default) =>
        Query(name, qType, QClass.IN, cancellationToken);

    public async Task<Response> Query(string name, QType qType, QClass qClass, CancellationToken cancellationToken = default)
    {
        string key = $"{name}|{qType}|{qClass}";
        if (UseCache && _cache.TryGetValue(key, out Response? cached))
            return cached;

        var request = new Request();
        request.AddQuestion(new Question(name, qType, qClass));
        Response response = await SendAsync(request, cancellationToken);
        if (UseCache && response.Error.Length == 0)
            _cache[key] = response;
        return response;
    }

    /// <summary>Reverse lookup: the PTR name of the address (in-addr.arpa / ip6.arpa).</summary>
    public async Task<IPHostEntry> GetHostEntry(IPAddress address, CancellationToken cancellationToken = default)
    {
        Response response = await Query(GetArpaFromIp(address), QType.PTR, cancellationToken);
        string? hostName = response.Answers.Select(rr => rr.Record).OfType<RecordPTR>().FirstOrDefault()?.Name;
        return new IPHostEntry
        {
            HostName = hostName?.TrimEnd('.') ?? string.Empty,
            AddressList = [address],
            Aliases = [],
        };
    }

    public static string GetArpaFromIp(IPAddress address)
    {
        byte[] bytes = address.GetAddressBytes();
        if (address.AddressFamily == AddressFamily.InterNetwork)
            return string.Join('.', bytes.Reverse()) + ".in-addr.arpa.";
        IEnumerable<string> nibbles = bytes.Reverse().SelectMany(b => new[] { (b & 0x0F).ToString("x"), (b >> 4).ToString("x") });
        return string.Join('.', nibbles) + ".ip6.arpa.";
    }

    private async Task<Response> SendAsync(Request request, CancellationToken cancellationToken)
    {
        byte[] data = request.GetData();
        string error = "No DNS server to ask.";
        for (int attempt = 0; attempt < Math.Max(1, Retries); attempt++)
        {
            foreach (IPEndPoint server in _servers)
            {
                var builder = new UdpClientBuilder(server.AddressFamily);
                if (LocalAddress != null)
                    builder.WithLocalIP(LocalAddress);
                if (!string.IsNullOrEmpty(NetworkNamespace))
                    builder.WithNetworkNamespace(NetworkNamespace);
                using var client = builder.Build();
                using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                timeout.CancelAfter(TimeOut);
                try
                {
                    await client.SendAsync(data, server, timeout.Token);
                    while (true)
                    {
                        UdpReceiveResult received = await client.ReceiveAsync(timeout.Token);
                        if (received.Buffer.Length < 12 || (received.Buffer[0] << 8 | received.Buffer[1]) != request.Id)
                            continue;
                        return new Response(received.RemoteEndPoint, received.Buffer);
                    }
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    error = $"Timeout ({TimeOut} ms) asking {server}.";
                }
                catch (SocketException ex)
                {
                    error = $"{server}: {ex.Message}";
                }
            }
        }
        return new Response { Error = error };
    }

    public void Dispose() => _cache.Clear();
}
