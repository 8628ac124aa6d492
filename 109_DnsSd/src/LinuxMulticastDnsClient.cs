using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.MacTools;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces;
using Miletra.NetworkInterfaces.Model;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket;
using Miletra.Networking.RawSocket.BPF;
using Miletra.Packet;
using Miletra.Packet.Crafting;
using Miletra.Protocols.DnsSd;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

/// <summary>
/// Linux-only implementation of a DNS packet socket for sending and receiving DNS packets.
/// </summary>
/// <remarks>
/// Uses raw sockets. So we can send and receive packets from multiple interfaces.
/// </remarks>
[SupportedOSPlatform("linux")]
internal sealed class LinuxMulticastDnsClient : IMulticastDnsChannel, IDisposable
{
    private const int DefaultReceiveBufferSize = 2048;
    /// <summary>
    /// SOL_PACKET level; together with PacketAddMembership and PacketMrMulticast these must match
    /// the Linux packet socket ABI, so they cannot be changed freely.
    /// </summary>
    private const int SolPacket = 263;
    /// <summary>
    /// Joining the multicast MAC through the packet socket lets the interface accept these frames
    /// without switching the whole interface to promiscuous mode.
    /// </summary>
    private const int PacketAddMembership = 1;
    private const ushort PacketMrMulticast = 0;

    private readonly INetworkInterfaceCache networkInterfaceCache;
    private readonly ISocketFactory socketFactory;
    private readonly ILogger<DnsSd> logger;
    private ISocket? receiveSocket;
    private IPEndPoint? sendEndpoint;
    private DnsSdClientMulticastSettings? settings;
    private MulticastDnsTarget? target;
    private PhysicalAddress? srcMac;

    public LinuxMulticastDnsClient(INetworkInterfaceCache networkInterfaceCache, ISocketFactory socketFactory, ILogger<DnsSd> logger)
    {
        this.networkInterfaceCache = networkInterfaceCache;
        this.socketFactory = socketFactory;
        this.logger = logger;
    }

    public void Configure(MulticastDnsTarget target, DnsSdClientMulticastSettings settings)
    {
        this.target = target;
        this.settings = settings;

        this.sendEndpoint = new IPEndPoint(target.AddressFamily == AddressFamily.InterNetwork ? DnsSdClient.MdnsIPv4Address : DnsSdClient.MdnsIPv6Address, settings.Port);
        this.logger.LogDebug("Creating multicast sockets for DNS-SD discovery on {Target}, port {Port}, timeouts: Send:{SndTimeout}, Recv: {RecvMinTimeout}-{RecvMaxTimeout}", target, settings.Port, settings.SendTimeoutMilliseconds, settings.MinReceiveTimeoutMilliseconds, settings.MaxReceiveTimeoutMilliseconds);

        // Get the network interface
        LocalNetworkInterface networkInterface;
        // The interface is looked up inside the target's network namespace, so an index from the
        // host namespace may not match.
        if (!this.networkInterfaceCache.TryGetNicForIndex(target.NetworkInterfaceIndex, out networkInterface, target.AddressFamily, target.NetworkNamespace))
        {
            throw new InvalidOperationException($"Network interface {target} not found");
        }

        // The interface MAC becomes the source MAC of every frame this object crafts.
        this.srcMac = networkInterface.MacAddress;
        this.logger.LogDebug("Creating multicast receive socket for {Target}, MAC {Mac}", target, this.srcMac);

        // Create receive socket
        try
        {
            this.receiveSocket = CreateReceiveSocketOnNetworkInterface(target, settings, this.socketFactory);
        }
        catch (SocketException se)
        {
            this.logger.LogError(se, "Unable to create socket with {Target}", target);
            throw;
        }

        this.logger.LogDebug("Created multicast socket on network interface {Target}", target);
    }

    public async Task SendAsync(byte[] dataGram, CancellationToken cancellationToken)
    {
        // Configure sets all of these; before it runs, or after Dispose clears the socket, the
        // object is treated as disposed.
        ObjectDisposedException.ThrowIf(this.receiveSocket is null || this.sendEndpoint is null || this.settings is null || this.target is null || this.srcMac is null, this);

        this.logger.LogDebug("Sending DNS-SD data-gram, size {Length} to {Remote}, target: {Target}", dataGram.Length, this.sendEndpoint, this.target);

        // Craft multicast packet!
        var multicastPacket = CreateMulticastPacket(dataGram, this.target, this.sendEndpoint!, this.srcMac!);
        this.logger.LogDebug("Crafted packet, size {Length}", multicastPacket.Length);

        // Send packet via multicast using our receive socket (no need for a send socket for raw sockets...)
        async ValueTask<int> Method(CancellationToken cancellationToken) => await this.receiveSocket!.SendAsync(multicastPacket, SocketFlags.None, cancellationToken);
        // The send is bounded by SendTimeoutMilliseconds in addition to the caller's token.
        await TimeoutHelper.ExecuteAsyncWithTimeout(Method, this.settings!.SendTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);

        this.logger.LogDebug("Sent DNS-SD data-gram, target: {Target}", this.target);
    }

    public async Task<MulticastResponse?> ReceiveAsync(CancellationToken cancellationToken)
    {
        ObjectDisposedException.ThrowIf(this.receiveSocket is null || this.target is null, this);

        // A rented array may be larger than requested, so reads are capped at
        // DefaultReceiveBufferSize and only rxCount bytes are decoded.
        var buffer = ArrayPool<byte>.Shared.Rent(DefaultReceiveBufferSize);
        try
        {
            var rxCount = await this.receiveSocket.ReceiveAsync(buffer.AsMemory(0, DefaultReceiveBufferSize), SocketFlags.None, cancellationToken).ConfigureAwait(false);

            // A zero or negative count gives null, and callers must treat null as "no reply"
            // rather than as the end of receiving.
            if (rxCount <= 0)
            {
                this.logger.LogDebug("Unable to receive packet on {Target}", this.target);
                return null;
            }

            this.logger.LogDebug("Received {Count} bytes from network for {Target}", rxCount, this.target);

            // Decode the packet-bytes in buffer up-to rxCount
            var dnsResponseWithSource = ExtractDataGramAndSource(buffer.AsSpan(0, rxCount));

            if (dnsResponseWithSource is null)
            {
                this.logger.LogDebug("Unable to extract packet from buffer of {Count} bytes on {Target} as it's either too short or an IP-error occurred", rxCount, this.target);
            }
            else
            {
                this.logger.LogDebug("Extracted DNS-SD datagram from {Source}, Mac: {Mac}, size {Length} bytes for {Target}", dnsResponseWithSource.Source.Address, dnsResponseWithSource.SourceMac, dnsResponseWithSource.Payload.Length, this.target);
            }

            return dnsResponseWithSource;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    public void Dispose()
    {
        this.logger.LogDebug("Disposing DNS-SD client socket for {Target}", this.target);
        // Nulling the socket makes later Send and Receive calls throw ObjectDisposedException;
        // calling Dispose twice is harmless.
        this.receiveSocket?.Dispose();
        this.receiveSocket = null;

        // Important: no return, as we can still get trailing
        // packets on the other thread whilst disposed.
    }

    private static ISocket CreateReceiveSocketOnNetworkInterface(MulticastDnsTarget target, DnsSdClientMulticastSettings settings, ISocketFactory socketFactory)
    {
        // Create raw socket with exact interface
        var udpProtocol = target.AddressFamily == AddressFamily.InterNetwork ? EthernetProtocolType.IPv4 : EthernetProtocolType.IPv6;

        // Does not bind to port, but see below
        var socketBuilder = new RawSocketBuilder(AddressFamily.Packet, udpProtocol);
        socketBuilder.WithNetworkInterface(target.NetworkInterfaceIndex);

        // Entering the namespace must happen when the socket is created, since a packet socket
        // stays tied to the namespace it was opened in.
        if (target.NetworkNamespace != null && RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            socketBuilder.WithNetworkNamespace(target.NetworkNamespace);
        }

        // Set BPF filter
        var bpfFilter = BpfFilterBuilder.CreateFilter(target.AddressFamily, settings.Port);
        socketBuilder.WithBerkeleyPacketFilter(bpfFilter);

        // Set PACKET_ADD_MEMBERSHIP for the mDNS multicast MAC
        socketBuilder.WithRawOption(
            SolPacket,
            PacketAddMembership,
            ConstructNoPromiscSocketOption(target.NetworkInterfaceIndex, target.AddressFamily));

        return socketFactory.CreateSocket(socketBuilder);
    }

    /// <summary>
    /// Create the packet-socket membership option joining the link local mDNS multicast MAC on an interface.
    /// </summary>
    private static byte[] ConstructNoPromiscSocketOption(
        int interfaceIndex,
        AddressFamily addressFamily)
    {
        // Link local MDNS multicast group address:
        // IPv4
        // - Destination MAC: 01:00:5E:00:00:FB
        // IPv6
        // - Destination MAC: 33:33:00:00:00:FB
        var addressBytes = addressFamily == AddressFamily.InterNetwork
            ? new byte[] { 0x01, 0x00, 0x5E, 0x00, 0x00, 0xFB }
            : new byte[] { 0x33, 0x33, 0x00, 0x00, 0x00, 0xFB };

        // Bytes 14-15 stay zero as padding of the 8-byte address field, which only carries the 6
        // MAC bytes.
        var noPromisc = new byte[16];
        // The option is a Linux packet_mreq: int ifindex, ushort type, ushort address length, then
        // an 8-byte address field, 16 bytes in all. BitConverter writes host byte order, which is
        // what the kernel reads for these fields, so no network-order swap is applied here.
        BitConverter.GetBytes(interfaceIndex).CopyTo(noPromisc, 0);         // bytes 0-3
        BitConverter.GetBytes(PacketMrMulticast).CopyTo(noPromisc, 4); // bytes 4-5 type of membership to add, for packetsocket only for now...
        BitConverter.GetBytes((ushort)6).CopyTo(noPromisc, 6);             // bytes 6-7 MAC address length
        addressBytes.CopyTo(noPromisc, 8);                                 // bytes 8-13 MAC ADDRESS

        return noPromisc;
    }

    private static byte[] CreateMulticastPacket(byte[] dataGram, MulticastDnsTarget target, IPEndPoint endpoint, PhysicalAddress fromPhysicalAddress)
    {
        // Destination MAC
        var destinationMac = target.AddressFamily == AddressFamily.InterNetwork
            ? GetIpv4MulticastMacAddress(endpoint.Address)
            : GetIpv6MulticastMacAddress(endpoint.Address);

        var sourceMac = MacAddress.FromPhysicalAddress(fromPhysicalAddress);

        // Source IP
        var sourceIp = target.NetworkInterfaceIPAddress ?? (target.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any);

        // Get in the UDP header
        var udp = new Miletra.Packet.Crafting.UdpPacket((ushort)endpoint.Port, (ushort)endpoint.Port)
        {
            PayloadData = dataGram,
        };

        // Get in the IP header
        IPPacket ip;
        EthernetPacket eth;
        if (target.AddressFamily == AddressFamily.InterNetwork)
        {
            ip = new IPv4Packet((NetAddress)sourceIp, (NetAddress)endpoint.Address)
            {
                TimeToLive = byte.MaxValue,
            };
            ip.Protocol = Miletra.Packet.Crafting.ProtocolType.Udp;

            // Create the Ethernet frame
            eth = new EthernetPacket(sourceMac, destinationMac, EthernetType.IPv4);
        }
        else
        {
            ip = new IPv6Packet((NetAddress)sourceIp, (NetAddress)endpoint.Address)
            {
                HopLimit = 255,
            };

            // Create the Ethernet frame
            eth = new EthernetPacket(sourceMac, destinationMac, EthernetType.IPv6);
        }

        // Set the IP payload
        ip.PayloadPacket = udp;

        // Set the ethernet payload
        eth.PayloadPacket = ip;

        // Update UDP checksum
        udp.UpdateUdpChecksum((NetAddress)sourceIp, (NetAddress)endpoint.Address);

        // Update IPv4 checksum
        if (ip is IPv4Packet ipv4)
        {
            // Only IPv4 carries a header checksum; IPv6 has none, so nothing is updated for it.
            ipv4.UpdateIPChecksum();
        }

        // Return packet bytes
        return eth.Bytes;
    }

    /// <summary>
    /// Returns null for any frame that is too short, not IP, not UDP, invalid at any layer, or
    /// carries no payload.
    /// </summary>
    private static MulticastResponse? ExtractDataGramAndSource(ReadOnlySpan<byte> packetBytes)
    {
        // 14 bytes = 6 bytes dest mac + 6 bytes src mac + 2 bytes eth-type
        // @see: https://en.wikipedia.org/wiki/Ethernet_frame
        if (packetBytes.Length < 14)
        {
            // To short to be useful.
            return null;
        }

        byte[] macAddressBytes = new byte[6];
        byte[] answer;
        IPEndPoint endPoint;
        MacAddress macAddress;

        // Bytes 6-11 of the Ethernet header hold the sender's MAC; bytes 0-5 are the destination.
        packetBytes.Slice(6, 6).CopyTo(macAddressBytes);
        macAddress = new(macAddressBytes);

        // Package up to and including ethernet
        EthPacket eth = new(new PacketBytes(packetBytes.ToArray()));

        if (!eth.IsValid)
        {
            // To short to be useful.
            return null;
        }

        // Continue with IP (v4 and v6) and UDP
        if (!eth.TryGetIp(out IpPacket ip))
        {
            return null;
        }

        if (!ip.IsValid)
        {
            // when version different from 4 or
            // when packet has less data then specified by length
            return null;
        }

        if (!ip.TryGetUdp(out Miletra.Packet.UdpPacket udp))
        {
            return null;
        }

        if (!udp.IsValid)
        {
            return null;
        }

        // The reply endpoint uses the sender's IP and UDP source port, which for mDNS responders
        // is usually the configured port.
        endPoint = new IPEndPoint(new IPAddress(ip.SrcIp.Bytes), (int)udp.SrcPort);

        PacketBytes udpPayload = udp.Payload;

        // copy
        answer = udpPayload.ToArray();

        // An empty UDP payload holds no DNS message and is dropped like a malformed frame.
        if (answer.Length == 0)
        {
            return null;
        }

        return new MulticastResponse(endPoint, answer, macAddress);
    }

    private static MacAddress GetIpv4MulticastMacAddress(IPAddress address)
    {
        byte[] macBytes = address.GetAddressBytes();

        // Construct MAC: 01:00:5E:UU:VV:WW
        // UU is lower 7 bits of second byte of IP - high bit always 0
        // VV is third byte of IP
        // WW is fourth byte of IP
        // https://tools.ietf.org/html/rfc1112#section-6.4
        // https://netbeez.net/blog/everything-you-wanted-to-know-about-multicast-mac-address/
        return new MacAddress(new byte[] { 0x01, 0x00, 0x5E, (byte)(macBytes[1] & 0x7f), macBytes[2], macBytes[3] });
    }

    private static MacAddress GetIpv6MulticastMacAddress(IPAddress address)
    {
        // Get address for MAC translate
        // https://www.iana.org/assignments/multicast-addresses/multicast-addresses.xml#multicast-addresses-16
        // This prefix has been allocated for MAC address translation [RFC7042].
        //
        // IPv6 multicast addresses that are an IANA reserved multicast address or
        // assigned with an allowable Ethernet multicast MAC address
        // should have the low-order 32 bits of the IPv6 multicast
        // address set to the all-zeros value or the low-order 24 bits of the
        // IPv6 multicast address set to all-zeros in the case of an IANA
        // reserved multicast address.
        byte[] macBytes = address.GetAddressBytes();

        // 6.8.  All Other Address Types
        // https://datatracker.ietf.org/doc/html/rfc7042
        // 33:33:00:00:00:00
        // through
        // 33:33:FF:FF:FF:FF.
        // However, these MAC address blocks are assigned only on an information-only
        // basis and should not be used for Ethernet frame
        // transmission.  IPv6 implementations MAY use an Ethernet address of
        // 33:33:FF:FF:FF:FF for neighbor solicitations where the
        // target address is not known, and SHOULD use the address
        // 33:33:00:00:00:01 for all-hosts multicasts.
        return new MacAddress(new byte[] { 0x33, 0x33, macBytes[12], macBytes[13], macBytes[14], macBytes[15] });
    }
}
