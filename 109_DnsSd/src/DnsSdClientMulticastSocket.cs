/*
 * Provides UDP channels that send and receive multicast DNS datagrams on one network interface. A
 * factory creates a client and calls Configure, which stores the settings, picks the IPv4 or IPv6
 * mDNS group as the send destination, and builds a socket that binds the settings port and joins
 * that group on the target interface. SendAsync and ReceiveAsync throw ObjectDisposedException
 * before Configure has run or after Dispose has cleared the client. The Linux factory builds a
 * LinuxMulticastDnsClient from injected services and disposes it when configuration throws.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Protocols.DnsSd;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

internal sealed class MulticastDnsClient : IMulticastDnsChannel, IDisposable
{
    /// <summary>
    /// Configure sets these together, and they are null before it runs; the send and receive
    /// methods report a null here as a disposed object.
    /// </summary>
    private IUdpClient? _udpClient;
    private IPEndPoint? _dnsSdClientIpEndPoint;
    private DnsSdClientMulticastSettings? _dnsSdClientMulticastSettings;

    public void Configure(MulticastDnsTarget target, DnsSdClientMulticastSettings clientSettings)
    {
        _dnsSdClientMulticastSettings = clientSettings;
        // Any family other than InterNetwork selects the IPv6 group, and the destination port is
        // the same as the local port the socket binds to.
        _dnsSdClientIpEndPoint = new IPEndPoint(target.AddressFamily == AddressFamily.InterNetwork ? DnsSdClient.MdnsIPv4Address : DnsSdClient.MdnsIPv6Address, clientSettings.Port);
        _udpClient = CreateClient(target, clientSettings);
    }

    private static IUdpClient CreateClient(MulticastDnsTarget target, DnsSdClientMulticastSettings settings)
    {
        var addressFamily = target.AddressFamily;
        var networkInterfaceIndex = target.NetworkInterfaceIndex;

        var builder = new UdpClientBuilder(addressFamily);

        // A network namespace is applied only on Linux and is silently ignored on other platforms.
        if (target.NetworkNamespace is not null && RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            builder.WithNetworkNamespace(target.NetworkNamespace);
        }

        if (addressFamily == AddressFamily.InterNetwork)
        {
            builder.WithLocalIP(IPAddress.Any, settings.Port);
            // The IPv4 multicast-interface option takes the interface index in network byte order,
            // while the IPv6 branch passes the index unchanged.
            builder.WithSocket(b => b
                .WithOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(networkInterfaceIndex))
                .WithExclusiveAddressUse(false)
                .WithReuseAddress(true)
                .WithOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(DnsSdClient.MdnsIPv4Address, networkInterfaceIndex)));
        }
        else
        {
            builder.WithLocalIP(IPAddress.IPv6Any, settings.Port);
            builder.WithSocket(b => b
                .WithOption(SocketOptionLevel.IPv6, SocketOptionName.MulticastInterface, networkInterfaceIndex)
                .WithExclusiveAddressUse(false)
                .WithReuseAddress(true)
                .WithOption(SocketOptionLevel.IPv6, SocketOptionName.AddMembership, new IPv6MulticastOption(DnsSdClient.MdnsIPv6Address, networkInterfaceIndex)));
        }

        return builder.Build();
    }

    public async Task SendAsync(byte[] packet, CancellationToken cancellationToken)
    {
        // Dispose clears only the client, which is enough to make this check fail after disposal.
        ObjectDisposedException.ThrowIf(_udpClient is null || _dnsSdClientIpEndPoint is null || _dnsSdClientMulticastSettings is null, this);

        // The send is bounded by SendTimeoutMilliseconds as well as by the caller's token.
        await TimeoutHelper.ExecuteAsyncWithTimeout(async ct =>
        {
            return await _udpClient.SendAsync(packet, _dnsSdClientIpEndPoint, ct);

        }, _dnsSdClientMulticastSettings.SendTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);
    }

    public async Task<MulticastResponse?> ReceiveAsync(CancellationToken cancellationToken)
    {
        ObjectDisposedException.ThrowIf(_udpClient is null, this);

        var receiveResult = await _udpClient.ReceiveAsync(cancellationToken).ConfigureAwait(false);

        // A zero-length datagram is reported as null rather than as an empty response.
        return (receiveResult.Buffer.Length == 0) ? null : new MulticastResponse(
            receiveResult.RemoteEndPoint,
            receiveResult.Buffer,
            null);
    }

    public void Dispose()
    {
        // Repeated calls are harmless because the client is cleared after it is disposed.
        _udpClient?.Dispose();
        _udpClient = null;
    }
}

#pragma warning disable SA1402 // File may only contain a single type

internal sealed class MulticastDnsClientFactory : IMulticastDnsChannelFactory
{
    public IMulticastDnsChannel CreateChannel(MulticastDnsTarget target, DnsSdClientMulticastSettings clientSettings)
    {
        var socket = new MulticastDnsClient();
        socket.Configure(target, clientSettings);

        return socket;
    }
}

[SupportedOSPlatform("linux")]
internal sealed class LinuxMulticastDnsClientFactory(
    INetworkInterfaceCache networkInterfaceCache,
    ISocketFactory socketFactory,
    ILogger<DnsSd> logger) : IMulticastDnsChannelFactory
{
    public IMulticastDnsChannel CreateChannel(MulticastDnsTarget target, DnsSdClientMulticastSettings clientSettings)
    {
        var socket = new LinuxMulticastDnsClient(networkInterfaceCache, socketFactory, logger);

        try
        {
            socket.Configure(target, clientSettings);
            return socket;
        }
        catch
        {
            // Releases a partly configured socket before the exception reaches the caller.
            socket.Dispose();
            throw;
        }
    }
}
#pragma warning restore SA1402 // File may only contain a single type
