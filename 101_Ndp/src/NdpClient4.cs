/*
 * Resolves an IPv6 address to a MAC address over Linux raw packet sockets, by sending a neighbor
 * solicitation and waiting for a matching advertisement. Lookup picks the local interface from the
 * interface cache and opens a raw socket bound to it, optionally inside a network namespace and
 * with a packet filter for the target. It then sends the packet from the packet builder and hands
 * the same socket to ParseNdpNeighborResponse, which reads frames until one matches. A non-IPv6
 * target, an unknown interface, no match or an error all yield null, while cancellation propagates
 * to the caller.
 */
using System;
using System.Buffers;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket;
using Miletra.NetworkInterfaceCache;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Model;
using Miletra.Protocols.Ndp.Networking;
using Microsoft.Extensions.Logging;

[SupportedOSPlatform("linux")]
internal sealed partial class NdpClient4 : INetworkNdpClient
{
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly IPacketBuilder _packetBuilder;
    private readonly ISocketFactory _socketFactory;
    private readonly ILogger<Ndp> _logger;

    public NdpClient4(
        INetworkInterfaceCache networkInterfaceCache,
        IPacketBuilder packetBuilder,
        ISocketFactory socketFactory,
        ILogger<Ndp> logger)
    {
        _networkInterfaceCache = networkInterfaceCache;
        _packetBuilder = packetBuilder;
        _socketFactory = socketFactory;
        _logger = logger;
    }

    public async ValueTask<NdpLookupResult?> Lookup(NdpLookupTarget target,
        CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("Performing lookup for target {Target}.", target);
        // An already-cancelled token throws here instead of returning null.
        cancellationToken.ThrowIfCancellationRequested();

        if (target.IpAddress.AddressFamily != AddressFamily.InterNetworkV6)
        {
            _logger.LogDebug("Target {TargetAddress} is not an ipv6 address.", target.IpAddress);
            return null;
        }

        try
        {
            if (!_networkInterfaceCache.TryGetNic(target.ToNetworkInterfaceFilter(), out var networkInterface))
            {
                _logger.LogDebug("Unable to obtain the source network address for target {Target}.", target);
                return null;
            }

            // The socket is disposed on every exit after creation, including exceptions thrown
            // while sending or receiving.
            using var networkClient = CreateSocket(target, networkInterface.Index);

            // Send ndp packet.
            var solicitAdvertisement = CreateSolicitAdvertisement(
                networkInterface.MacAddress,
                networkInterface.IpAddress,
                target.IpAddress);
            await networkClient.SendAsync(solicitAdvertisement, cancellationToken: cancellationToken);

            // There is no timeout of its own: the wait ends on a match, an exception or
            // cancellation, so the caller's token bounds how long a silent target can block.
            var macAddress = await ParseNdpNeighborResponse(target.IpAddress, networkClient, cancellationToken);
            if (macAddress == null)
            {
                _logger.LogDebug("Unable to obtain a MAC address for target {Target}.", target);
                return null;
            }

            _logger.LogDebug("Obtained MAC Address {PhysicalAddress} for target {Target}.", macAddress, target);

            // The subnet check only fills the result flag and never rejects an off-subnet target.
            var isInSameSubnet = target.IpAddress.IsIpAddressInSameSubnet(
                networkInterface.IpAddress,
                networkInterface.IpSubnetMask);
            return new NdpLookupResult(target.IpAddress,
                networkInterface.IpAddress,
                macAddress,
                isInSameSubnet);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug(e, "Unable to perform NDP lookup for target {Target} because of an error.", target);
            return null;
        }
    }

    private ISocket CreateSocket(NdpLookupTarget target, int networkInterfaceIndex)
    {
        // A Packet-family socket with the IPv6 ethertype receives whole Ethernet frames, limited
        // to the chosen interface index.
        var rawSocketBuilder = new RawSocketBuilder(AddressFamily.Packet, EthernetProtocolType.IPv6)
            .WithNetworkInterface(networkInterfaceIndex);

        if (target.NetworkNamespace != null)
        {
            rawSocketBuilder.WithNetworkNamespace(target.NetworkNamespace);
        }

        // The filter built from the target address lets the kernel drop unrelated IPv6 traffic
        // before it reaches the receive loop.
        var filter = BpfFilterBuilder.BuildIpv6Filter(target.IpAddress);
        rawSocketBuilder.WithBerkeleyPacketFilter(filter);
        return _socketFactory.CreateSocket(rawSocketBuilder);
    }

    private byte[] CreateSolicitAdvertisement(PhysicalAddress sourceMacAddress,
        IPAddress sourceIpAddress,
        IPAddress destinationAddress)
    {
        return _packetBuilder.BuildPacket(
            sourceMacAddress,
            sourceIpAddress,
            destinationAddress);
    }

    private async Task<PhysicalAddress?> ParseNdpNeighborResponse(IPAddress targetAddress,
        ISocket networkClient,
        CancellationToken cancellationToken)
    {
        _logger.LogDebug("Waiting for solicited NDIS response.");
        // Rent can return an array longer than 2048, so every read and parse below is sliced to
        // 2048 bytes and then to numReceived.
        var rentedBuffer = ArrayPool<byte>.Shared.Rent(2048);

        try
        {
            // If cancellation is seen here rather than inside ReceiveAsync, the loop exits and the
            // method returns null instead of throwing.
            while (!cancellationToken.IsCancellationRequested)
            {
                var numReceived = await networkClient.ReceiveAsync(rentedBuffer.AsMemory(0, 2048),
                    cancellationToken: cancellationToken);

                _logger.LogDebug("Received data: {DataResponse}.", numReceived);

                if (TryReadNeighborAdvertisement(rentedBuffer.AsSpan(0, numReceived),
                        targetAddress,
                        out var macAddress))
                {
                    _logger.LogDebug("Matched a response from target, stopping search.");
                    return macAddress;
                }

                _logger.LogDebug("Received response which did not match target address.");
                // BitConverter writes bytes as dash-separated hex, so replacing the dashes turns
                // 86-DD-60 into 86 DD 60.
                _logger.LogDebug("Data received: {DataResponse}", BitConverter.ToString(rentedBuffer, 0, numReceived).Replace('-', ' '));
            }
        }
        finally
        {
            // Returning the buffer in finally puts it back in the pool on a match, an exception or
            // cancellation alike.
            ArrayPool<byte>.Shared.Return(rentedBuffer);
        }

        return null;
    }
}
