using System.Net;
using System.Text;
using Miletra.Networking;
using SMBLibrary.NetBios;

namespace Miletra.Smb.Netbios;

public sealed class NbnsProbeResult
{
    /// <summary>The host's file server name (suffix 0x20), the called name of a NetBIOS session.</summary>
    public string? ServiceName { get; init; }
    /// <summary>The host's unique workstation name (suffix 0x00).</summary>
    public string? ComputerName { get; init; }
    /// <summary>The workgroup or domain (group name, suffix 0x00).</summary>
    public string? DomainName { get; init; }
    /// <summary>The unit id of the node statistics, as 00-11-22-33-44-55.</summary>
    public string? MacAddress { get; init; }
}

public interface INameServiceClient
{
    TimeSpan Timeout { get; set; }
    ushort NetBiosNameServicePort { get; set; }

    /// <summary>NetBIOS node status query (NBSTAT for "*"); null when the host does not answer in time.</summary>
    Task<NbnsProbeResult?> SendProbe(IPAddress ipAddress, IPAddress? localIpAddress = null, string? networkNamespace = null,
        CancellationToken cancellationToken = default);
}

internal sealed class NameServiceClient : INameServiceClient
{
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(3);
    public ushort NetBiosNameServicePort { get; set; } = 137;

    public async Task<NbnsProbeResult?> SendProbe(IPAddress ipAddress, IPAddress? localIpAddress = null, string? networkNamespace = null,
        CancellationToken cancellationToken = default)
    {
        var request = new NodeStatusRequest();
        request.Header.TransactionID = (ushort)Random.Shared.Next(1, ushort.MaxValue);
        request.Header.QDCount = 1;
        request.Question.Name = "*" + new string('\0', 15);

        var builder = new UdpClientBuilder(ipAddress.AddressFamily);
        if (localIpAddress != null)
            builder.WithLocalIP(localIpAddress);
        if (!string.IsNullOrEmpty(networkNamespace))
            builder.WithNetworkNamespace(networkNamespace);
        using var client = builder.Build();

        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        timeout.CancelAfter(Timeout);
        try
        {
            var endPoint = new IPEndPoint(ipAddress, NetBiosNameServicePort);
            await client.SendAsync(request.GetBytes(), endPoint, timeout.Token);
            while (true)
            {
                var received = await client.ReceiveAsync(timeout.Token);
                byte[] data = received.Buffer;
                if (data.Length < 12 || (data[0] << 8 | data[1]) != request.Header.TransactionID)
                    continue;
                return Parse(new NodeStatusResponse(data, 0));
            }
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            return null;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return null;
        }
    }

    internal static NbnsProbeResult Parse(NodeStatusResponse response)
    {
        string? service = null, computer = null, domain = null;
        foreach (var (name, flags) in response.Names.Select(p => (p.Key, p.Value)))
        {
            if (name.Length != 16)
                continue;
            byte suffix = (byte)name[15];
            string plain = name[..15].TrimEnd(' ', '\0');
            if (suffix == 0x20 && !flags.WorkGroup)
                service ??= plain;
            else if (suffix == 0x00 && !flags.WorkGroup)
                computer ??= plain;
            else if (suffix == 0x00 && flags.WorkGroup)
                domain ??= plain;
        }

        byte[]? unit = response.Statistics?.UnitID;
        return new NbnsProbeResult
        {
            ServiceName = service,
            ComputerName = computer,
            DomainName = domain,
            MacAddress = unit is { Length: 6 } ? BitConverter.ToString(unit) : null,
        };
    }
}
