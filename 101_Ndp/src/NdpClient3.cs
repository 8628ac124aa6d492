/*
 * Resolves the MAC address of an IPv6 target by sending a neighbor-discovery packet and waiting
 * for a neighbor advertisement. The public Lookup checks the target, picks a local IPv6 NIC from
 * the cache and hands off to the private Lookup. The private Lookup opens a packet sender on that
 * NIC, subscribes to received frames, starts listening, sends the packet from the injected
 * builder, and waits for whichever comes first: a matching reply or the end of the listener.
 * TryGetNdpResponse screens each received frame. No reply, a failed send and non-cancellation
 * errors all end in null, while cancellation reaches the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Pcap;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Model;
using Miletra.Protocols.Ndp.Networking;
using Microsoft.Extensions.Logging;
using PacketDotNet;

internal sealed class NdpClient3 : INetworkNdpClient
{
    private readonly IPacketBuilder _ndpPacketBuilder;
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly IEthernetPacketSenderFactory _packetSenderFactory;
    private readonly ILogger<Miletra.Logging.LogSections.Ndp> _logger;

    public NdpClient3(
        IPacketBuilder ndpPacketBuilder,
        INetworkInterfaceCache networkInterfaceCache,
        IEthernetPacketSenderFactory packetSenderFactory,
        ILogger<Miletra.Logging.LogSections.Ndp> logger)
    {
        _ndpPacketBuilder = ndpPacketBuilder;
        _networkInterfaceCache = networkInterfaceCache;
        _packetSenderFactory = packetSenderFactory;
        _logger = logger;
    }

    /// <summary>
    /// Returns null for a non-IPv6 target, when no NIC matches, or when no reply comes. It throws
    /// PlatformNotSupportedException when a network namespace is given on a platform other than
    /// Linux. The last result argument tells whether the target shares the NIC's subnet.
    /// </summary>
    public async ValueTask<NdpLookupResult?> Lookup(NdpLookupTarget lookupTarget, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        _logger.LogDebug("Ndp : processing lookup target : {LookupTarget}", lookupTarget);

        if (lookupTarget.IpAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
        {
            _logger.LogDebug("Ndp : Invalid target ip {IpAddress}. Expected IpAddress.AddressFamily=AddressFamily.InterNetworkV6", lookupTarget.IpAddress);
            return null;
        }

        if (!string.IsNullOrWhiteSpace(lookupTarget.NetworkNamespace) && !RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            throw new PlatformNotSupportedException($"Ndp : NetworkNamespace is only supported on Linux platform : {lookupTarget}");
        }

        // The filter carries the caller's NIC hints together with the target address and asks for
        // an IPv6 NIC; the cache decides how these are combined.
        if (!_networkInterfaceCache.TryGetNic(
            new Miletra.NetworkInterfaceCache.NetworkInterfaceFilter(
                NicIp: lookupTarget.NicIpAddress,
                NicIndex: lookupTarget.NicIndex,
                NicName: lookupTarget.NicName,
                DestinationIpAddress: lookupTarget.IpAddress,
                NicAddressFamily: System.Net.Sockets.AddressFamily.InterNetworkV6),
            out var networkInterface))
        {
            _logger.LogDebug("Ndp : No NIC found for lookup target : {LookupTarget}", lookupTarget);
            return null;
        }

        try
        {
            var sourceMacAddress = await Lookup(lookupTarget, networkInterface, cancellationToken).ConfigureAwait(false);

            if (sourceMacAddress is null)
            {
                _logger.LogDebug("Ndp : No response from target {IpAddress}", lookupTarget);
                return null;
            }

            return new NdpLookupResult(
                lookupTarget.IpAddress,
                networkInterface.IpAddress,
                sourceMacAddress,
                lookupTarget.IpAddress.IsIpAddressInSameSubnet(networkInterface.IpAddress, networkInterface.IpSubnetMask));
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug("Ndp : Error sending NDP packet from {lookupTarget} : {Error}", lookupTarget, e.GetBaseException().Message);
        }

        return null;
    }

    /// <summary>
    /// Returns the Ethernet source MAC of the first matching advertisement, or null if the send
    /// fails or the listener ends before a reply.
    /// </summary>
    private async Task<PhysicalAddress?> Lookup(NdpLookupTarget lookupTarget, LocalNetworkInterface networkInterface, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        using var packetSender = _packetSenderFactory.Create(builder =>
        {
            builder.WithNetworkInterfaceFilter(
                new Miletra.Networking.Abstractions.NetworkInterfaceFilter(
                    nicIndex: networkInterface.Index,
                    addressFamily: System.Net.Sockets.AddressFamily.InterNetworkV6));

            // Only pcap-backed senders get a capture filter: frames from the target, ICMPv6, whose
            // first ICMPv6 byte (offset 40, right after a 40-byte IPv6 header with no extension
            // headers) is 136, the neighbor advertisement type. Other senders pass every frame, so
            // TryGetNdpResponse must still check each one.
            if (builder is PcapDeviceEthernetPacketSenderBuilder pcapSenderBuilder)
            {
                pcapSenderBuilder.WithPacketFilter($"src {lookupTarget.IpAddress} && icmp6 && ip6[40] == 136");
            }
        });

        // Source IP and MAC come from the sender bound to the chosen NIC index and go into the
        // outgoing packet.
        var nicIpAddress = packetSender.SourceIpAddress;
        var sourceMacAddress = packetSender.SourceMacAddress;
        _logger.LogDebug("Ndp : Client targetIp : {TargetIp} , sourceIp : {nicIpAddress} , sourceMac : {sourceMacAddress}", lookupTarget.IpAddress, nicIpAddress, sourceMacAddress);

        // The handler may fire many times, possibly off this thread; TrySetResult keeps only the
        // first match, and the IsCompleted check skips parsing after that.
        var lookupResultCompletionSource = new TaskCompletionSource<PhysicalAddress?>();
        // Linked source so the listener can be stopped once an answer arrives, while caller
        // cancellation still stops it too.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        void OnPacketReceived(object? receiver, EthernetPacketReceivedEventArgs args)
        {
            if (lookupResultCompletionSource.Task.IsCompleted)
            {
                return;
            }

            if (!TryGetNdpResponse(args.PacketData.Span, lookupTarget.IpAddress, out var lookupResult))
            {
                return;
            }

            lookupResultCompletionSource.TrySetResult(lookupResult);
        }

        try
        {
            // The subscription is made before listening starts and before the send, so an early
            // reply is not lost.
            packetSender.PacketReceived += OnPacketReceived;

            var ndpRequestPayload = _ndpPacketBuilder.BuildPacket(sourceMacAddress, nicIpAddress, lookupTarget.IpAddress);

            // Caller cancellation cancels the completion source, which ends the WhenAny wait and
            // makes the final await throw OperationCanceledException.
            await using var cancellationTokenRegistration = cancellationToken.Register(() => lookupResultCompletionSource.TrySetCanceled(cancellationToken));

            _logger.LogDebug("Ndp : Starting packet receiver...");
            var receiverTask = packetSender.StartListeningAsync(cts.Token);

            // A failed send returns null without waiting for any reply.
            if (!await packetSender.SendPacket(ndpRequestPayload, cts.Token).ConfigureAwait(false))
            {
                _logger.LogDebug("Ndp : Cannot send packet to '{IpAddress}'", lookupTarget.IpAddress);
                return null;
            }

            // This method adds no timeout of its own: the wait ends on a reply, when the listener
            // task finishes or faults, or on caller cancellation.
            var taskResult = await Task.WhenAny(lookupResultCompletionSource.Task, receiverTask).ConfigureAwait(false);

            if (taskResult == lookupResultCompletionSource.Task)
            {
                // This stops the listener once the answer is known. Awaiting the finished task
                // then yields the MAC or rethrows the cancellation.
                cts.Cancel();
                return await lookupResultCompletionSource.Task.ConfigureAwait(false);
            }

            // A listener that completed or was cancelled also yields null, just without this log.
            if (receiverTask.IsFaulted)
            {
                _logger.LogDebug("Ndp : Listener throw error : {Error}", receiverTask.Exception);
            }

            return null;
        }
        finally
        {
            // This runs before the method-scope sender is disposed, so the handler is gone before
            // the sender is torn down.
            packetSender.PacketReceived -= OnPacketReceived;
        }
    }

    /// <summary>
    /// Parses the frame as Ethernet, then IPv6, then ICMPv6. It copies the span to an array because
    /// ParsePacket takes a byte array. Parse errors are logged and give false, so a malformed frame
    /// can't fault the receive handler.
    /// </summary>
    private bool TryGetNdpResponse(ReadOnlySpan<byte> packetData, IPAddress lookupTarget, [NotNullWhen(true)] out PhysicalAddress? result)
    {
        result = null;
        try
        {
            if (Packet.ParsePacket(LinkLayers.Ethernet, packetData.ToArray()) is not EthernetPacket ethernetPacket ||
                ethernetPacket.PayloadPacket is not IPv6Packet ipv6Packet)
            {
                return false;
            }

            _logger.LogDebug("Ndp : packet received from {sourceIp} to {destinationIp} with length {length}", ipv6Packet.SourceAddress, ipv6Packet.DestinationAddress, packetData.Length);

            if (ipv6Packet.SourceAddress.Equals(lookupTarget)
                && ipv6Packet.PayloadPacket is IcmpV6Packet { Type: IcmpV6Type.NeighborAdvertisement })
            {
                _logger.LogDebug("Ndp : Target MAC received from {sourceIp}", lookupTarget);
                // The MAC is taken from the Ethernet header's source, not from any link-layer
                // option inside the advertisement.
                result = ethernetPacket.SourceHardwareAddress;
                return true;
            }
        }
        catch (Exception e)
        {
            _logger.LogDebug("Ndp : Error parsing packet : {Error}", e.GetBaseException().Message);
        }

        return false;
    }
}
