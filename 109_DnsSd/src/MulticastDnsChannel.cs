/*
 * Sends and receives mDNS traffic on one network interface through a libpcap capture device rather
 * than an ordinary socket. Configure must run first: it picks the multicast group endpoint for the
 * target's address family and resolves the interface and its capture device through the cache. It
 * then opens a clone of that device in promiscuous, non-blocking mode, filtered to the configured
 * UDP port. SendAsync builds complete Ethernet, IP and UDP frames addressed to the multicast group
 * and injects them, while ReceiveAsync parses at most one captured frame into a MulticastResponse
 * or returns null. Configure sets the device, endpoint and target fields, which both directions
 * share, and Dispose releases the device.
 */
#nullable enable

using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Miletra.MacTools;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Packet;
using Miletra.Packet.Crafting;
using Miletra.Protocols.DnsSd;
using SharpPcap;
using SharpPcap.LibPcap;
using ProtocolType = Miletra.Packet.Crafting.ProtocolType;

/// <inheritdoc cref="IMulticastDnsChannel" />
internal sealed partial class MulticastDnsChannel : IMulticastDnsChannel, IDisposable
{
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    /// <summary>
    /// These three stay null until Configure succeeds; SendAsync rejects calls unless all are set,
    /// while ReceiveAsync checks only the device.
    /// </summary>
    private ILibPcapLiveDevice? _device;
    private IPEndPoint? _endPoint;
    private MulticastDnsTarget? _target;

    /// <summary>
    /// Creates a new <see cref="MulticastDnsChannel"/>.
    /// </summary>
    /// <param name="networkInterfaceCache">The cache to use when looking up network interfaces.</param>
    public MulticastDnsChannel(INetworkInterfaceCache networkInterfaceCache)
    {
        _networkInterfaceCache = networkInterfaceCache;
    }

    /// <inheritdoc />
    public void Configure(MulticastDnsTarget target, DnsSdClientMulticastSettings settings)
    {
        _target = target;
        _endPoint = new IPEndPoint(target.AddressFamily == AddressFamily.InterNetwork ? DnsSdClient.MdnsIPv4Address : DnsSdClient.MdnsIPv6Address, (int)settings.Port);

        // _target and _endPoint are already set when these checks throw, but _device stays null,
        // so SendAsync and ReceiveAsync still refuse to run.
        if (target.NetworkNamespace != null)
#pragma warning disable CA1303
            throw new PlatformNotSupportedException($"Network namespaces are not supported: {target}");
#pragma warning restore CA1303

        if (!_networkInterfaceCache.TryGetNicForIndex(target.NetworkInterfaceIndex, out LocalNetworkInterface? nic, target.AddressFamily, null))
#pragma warning disable CA1303
            throw new InvalidOperationException($"Failed to find interface {target}. The platform-specific interface ID can be read using NetworkInterface.Id");
#pragma warning restore CA1303

        if (!_networkInterfaceCache.TryGetDeviceForNic(nic, out LibPcapLiveDevice? device))
#pragma warning disable CA1303
            throw new InvalidOperationException($"Failed to find network interface device {nic?.Name} (SystemInterfaceId: {nic?.SystemInterfaceId}) for interface {target}. The platform-specific interface ID can be read using NetworkInterface.Id");
#pragma warning restore CA1303

        // Opening, filtering and later disposing act on this channel's own clone, not on the
        // instance the cache returned.
        _device = device.Clone();

        // Promiscuous mode lets the device capture multicast frames that are not addressed to the
        // host's own MAC; 1_000 is the read timeout in milliseconds.
        _device.Open(DeviceModes.Promiscuous, 1_000);
        // The pcap expression matches either the source or the destination port; for example, a
        // port of 5353 gives "udp port 5353".
        _device.Filter = $"udp port {settings.Port}";

#pragma warning disable CA1416 // Validate platform compatibility // This is Linux-only code.
#pragma warning disable CA2252 // This API requires opting into preview features
        // In non-blocking mode GetNextPacket returns at once when nothing is queued, so
        // ReceiveAsync yields null instead of waiting.
        _device.NonBlockingMode = true;
#pragma warning restore CA2252
#pragma warning restore CA1416
    }

    /// <inheritdoc />
    public Task SendAsync(byte[] buffer, CancellationToken cancellationToken)
    {
        ObjectDisposedException.ThrowIf(_device is null || _endPoint == null || _target is null, this);

        cancellationToken.ThrowIfCancellationRequested();

        MacAddress ethDestination = _target.AddressFamily == AddressFamily.InterNetwork ? GetIPv4MulticastMacAddress(_endPoint.Address) : GetIPv6MulticastMacAddress(_endPoint.Address);
        // When the target has no interface address, the unspecified address of its family is used
        // as the source.
        IPAddress ipSource = _target.NetworkInterfaceIPAddress ?? (_target.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any);

        // The multicast port is used as both the source and the destination port.
        Miletra.Packet.Crafting.UdpPacket udpPacket = new((ushort)_endPoint.Port, (ushort)_endPoint.Port) { PayloadData = buffer };

        MacAddress ethSource = MacAddress.FromPhysicalAddress(_device.MacAddress);

        IPPacket ipPacket;
        EthernetPacket ethPacket;
        if (_target.AddressFamily == AddressFamily.InterNetwork)
        {
            // The TTL is 255, and the IPv6 branch sets the hop limit to 255 as well.
            ipPacket = new IPv4Packet((Miletra.IpTools.NetAddress)ipSource, (Miletra.IpTools.NetAddress)_endPoint.Address) { TimeToLive = 255 };
            ipPacket.Protocol = ProtocolType.Udp;

            ethPacket = new EthernetPacket(ethSource, ethDestination, EthernetType.IPv4);
        }
        else
        {
            ipPacket = new IPv6Packet((Miletra.IpTools.NetAddress)ipSource, (Miletra.IpTools.NetAddress)_endPoint.Address) { HopLimit = 255 };

            ethPacket = new EthernetPacket(ethSource, ethDestination, EthernetType.IPv6);
        }

        // The layers must be linked before the checksums are computed, since the serialized frame
        // is produced from this chain.
        ipPacket.PayloadPacket = udpPacket;
        ethPacket.PayloadPacket = ipPacket;

        // The UDP checksum covers a pseudo-header, so it needs the same source and destination
        // addresses written into the IP header.
        udpPacket.UpdateUdpChecksum((Miletra.IpTools.NetAddress)ipSource, (Miletra.IpTools.NetAddress)_endPoint.Address);
        if (ipPacket is IPv4Packet ipv4)
        {
            // Update IP checksum, since we've modified header.
            ipv4.UpdateIPChecksum();
        }

#pragma warning disable CA1416 // Validate platform compatibility // This is Linux-only code.
        // Sending is synchronous, so the returned task is already complete.
        _device.SendPacket(ethPacket.Bytes);

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task<MulticastResponse?> ReceiveAsync(CancellationToken cancellationToken)
    {
        ObjectDisposedException.ThrowIf(_device is null, this);
        cancellationToken.ThrowIfCancellationRequested();

        return Task.FromResult(ReadPacket(_device));
    }

    /// <summary>
    /// Reads a single packet from the socket.
    /// </summary>
    private static MulticastResponse? ReadPacket(ILibPcapLiveDevice socket)
    {
        // Any status other than PacketRead, such as a timeout or an empty queue, yields null.
        if (socket.GetNextPacket(out PacketCapture capture) != GetPacketStatus.PacketRead)
        {
            return null;
        }

        RawCapture? packet = capture.GetPacket();

        if (packet.Data is null or { Length: 0 })
        {
            return null;
        }

        // Each layer is validated in turn, and the first failure returns null, so malformed or
        // unrelated frames look the same as having no packet.
        EthPacket ethPacket = new(new PacketBytes(packet.Data));
        if (!ethPacket.IsValid)
        {
            // Not valid ethernet packet?
            return null;
        }

        if (!ethPacket.TryGetIp(out IpPacket ipPacket))
        {
            // No IP packet, this is not an mDNS packet.
            return null;
        }

        if (!ipPacket.IsValid)
        {
            // Invalid IP packet
            return null;
        }

        if (!ipPacket.TryGetUdp(out Miletra.Packet.UdpPacket udpPacket))
        {
            // No UDP packet, this is not an mDNS packet.
            return null;
        }

        if (!udpPacket.IsValid)
        {
            // Invalid UDP packet
            return null;
        }

        PacketBytes srcIp = ipPacket.SrcIp;
        // The reply endpoint is taken from the IP source address and the UDP source port.
        IPEndPoint remoteEndpoint = new(new IPAddress(srcIp.Bytes), udpPacket.SrcPort);

        PacketBytes data = udpPacket.Payload;
        byte[] dataArray = data.ToArray();

        if (dataArray.Length == 0)
        {
            // No payload? These are not mDNS packets.
            return null;
        }

        // The sender's Ethernet source MAC travels with the response.
        return new MulticastResponse(remoteEndpoint, dataArray, ethPacket.SrcMac.AsMacAddress());
    }

    /// <inheritdoc />
    public void Dispose()
    {
        if (_device is null)
            return;

        // The device may be set but unopened if Open threw during Configure, so Close is called
        // only when it is opened.
        if (_device.Opened)
#pragma warning disable CA1416 // Validate platform compatibility // This is Linux-only code.
            _device.Close();

        _device.Dispose();
        // Setting the field to null makes repeated Dispose calls return early and makes later
        // sends or receives throw ObjectDisposedException.
        _device = null;
    }
}
