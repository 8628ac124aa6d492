using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Miletra.Networking;
using Miletra.Networking.Resilience;
using Miletra.Protocols.PortScanner.Model;

namespace Miletra.Protocols.PortScanner.Services;

public interface IPortScanner
{
    IPAddress Target { get; }
    PortScannerProtocol Protocol { get; }
    PortScannerSettings Settings { get; }
    Task<PortStates> CheckPort(ushort port, CancellationToken cancellationToken = default);
    Task<IReadOnlyDictionary<ushort, PortStates>> CheckPorts(IEnumerable<ushort> ports, CancellationToken cancellationToken = default);

    /// <summary>Every port state this scanner has found so far.</summary>
    IReadOnlyDictionary<ushort, PortStates> GetFoundPortStates();
}

public interface IPortScannerFactory
{
    IPortScanner Create(IPAddress target, PortScannerProtocol protocol, PortScannerSettings? settings = null);
}

internal sealed class PortScannerFactory(bool concurrent, PortScannerSettings? defaultSettings) : IPortScannerFactory
{
    public IPortScanner Create(IPAddress target, PortScannerProtocol protocol, PortScannerSettings? settings = null)
    {
        if (protocol != PortScannerProtocol.Tcp)
            throw new NotSupportedException($"Port scanning over {protocol} is not supported.");
        return new TcpPortScanner(target, settings ?? defaultSettings ?? PortScannerSettings.Default, concurrent);
    }
}

/// <summary>
/// A port is open when a TCP connection to it is accepted, closed when refused, filtered when no answer comes within
/// the connect timeout on any attempt.
/// </summary>
internal sealed class TcpPortScanner(IPAddress target, PortScannerSettings settings, bool concurrent) : IPortScanner
{
    private readonly ConcurrentDictionary<ushort, PortStates> _found = new();

    public IPAddress Target => target;
    public PortScannerProtocol Protocol => PortScannerProtocol.Tcp;
    public PortScannerSettings Settings => settings;

    public IReadOnlyDictionary<ushort, PortStates> GetFoundPortStates() => new Dictionary<ushort, PortStates>(_found);

    public async Task<IReadOnlyDictionary<ushort, PortStates>> CheckPorts(IEnumerable<ushort> ports, CancellationToken cancellationToken = default)
    {
        ushort[] distinct = ports.Distinct().ToArray();
        var states = new ConcurrentDictionary<ushort, PortStates>();
        var options = new ParallelOptions
        {
            MaxDegreeOfParallelism = concurrent ? Math.Max(1, settings.MaxConcurrentJobs) : 1,
            CancellationToken = cancellationToken,
        };
        await Parallel.ForEachAsync(distinct, options, async (port, ct) => states[port] = await CheckPort(port, ct));
        return new Dictionary<ushort, PortStates>(states);
    }

    public async Task<PortStates> CheckPort(ushort port, CancellationToken cancellationToken = default)
    {
        PortStates state = PortStates.Unknown;
        for (int attempt = 0; attempt < Math.Max(1, settings.ConnectRetries); attempt++)
        {
            if (attempt > 0)
                await Task.Delay(Math.Max(0, settings.PortScanTimeoutMs), cancellationToken);
            state = await ConnectOnce(port, cancellationToken);
            if (state != PortStates.Filtered)
                break;
        }
        _found[port] = state;
        return state;
    }

    private async Task<PortStates> ConnectOnce(ushort port, CancellationToken cancellationToken)
    {
        var builder = new TcpClientBuilder(target.AddressFamily);
        if (settings.LocalIpAddress != null)
            builder.WithLocalIP(settings.LocalIpAddress);
        if (!string.IsNullOrEmpty(settings.NetworkNamespace))
            builder.WithNetworkNamespace(settings.NetworkNamespace);
        builder.Resilience.AddTimeout(ResilienceTarget.Connect, TimeSpan.FromMilliseconds(settings.ConnectTimeoutMs));
        try
        {
            using var client = builder.Build();
            await client.ConnectAsync(target, port, cancellationToken);
            return PortStates.Open;
        }
        catch (SocketException ex) when (ex.SocketErrorCode == SocketError.ConnectionRefused)
        {
            return PortStates.Closed;
        }
        catch (Exception ex) when (ex is SocketException or TimeoutException || (ex is OperationCanceledException && !cancellationToken.IsCancellationRequested))
        {
            return PortStates.Filtered;
        }
    }
}
