using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Miletra.IpTools;
using Miletra.MacTools;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket;
using Miletra.NetworkInterfaceCache;
using Miletra.Packet.Crafting;
using Crafted = Miletra.Packet.Crafting;

namespace Miletra.Packet.Tests;

/// <summary>
/// Frames between the namespaces net-a (veth-a, 10.77.0.1, fd77::1) and net-b (veth-b, 10.77.0.2, fd77::2) of
/// .ci/services/60-netns.sh, whose veths have checksum offload off (the kernel writes real checksums).
/// </summary>
public class FrameTests
{
    private static readonly IServiceProvider Provider = new ServiceCollection()
        .AddLogging()
        .AddRawSocketEthernetPacketSenderFactory(new Dictionary<object, Func<IServiceProvider, object?, IEthernetPacketSenderFactory>>
        {
            [AddressFamily.InterNetwork] = (sp, _) => new RawSocketEthernetPacketSenderFactory(sp.GetRequiredService<INetworkInterfaceCache>(), EthernetProtocolType.IPv4),
            [AddressFamily.InterNetworkV6] = (sp, _) => new RawSocketEthernetPacketSenderFactory(sp.GetRequiredService<INetworkInterfaceCache>(), EthernetProtocolType.IPv6),
        })
        .BuildServiceProvider();

    private static readonly MacAddress MacA = new([2, 0, 0, 0x77, 0, 1]), MacB = new([2, 0, 0, 0x77, 0, 2]);

    private static RawSocketEthernetPacketSender OpenSender(string nic, string ns, AddressFamily family)
        => (RawSocketEthernetPacketSender)Provider.GetRequiredKeyedService<IEthernetPacketSenderFactory>(family)
            .Create(b => b.WithNetworkInterfaceFilter(new Miletra.Networking.Abstractions.NetworkInterfaceFilter(nicName: nic, addressFamily: family, networkNamespace: ns)));

    private static bool IsUdpTo(ReadOnlySpan<byte> frame, ushort port)
    {
        var eth = new EthPacket(new PacketBytes(frame));
        return eth.TryGetIp(out IpPacket ip) && ip.TryGetUdp(out UdpPacket udp) && udp.DstPort == port;
    }

    [Theory]
    [InlineData("10.77.0.1", "10.77.0.2", 47001)]
    [InlineData("fd77::1", "fd77::2", 47002)]
    public async Task Kernel_sent_udp_frame_is_parsed_and_its_checksums_recomputed(string source, string destination, ushort port)
    {
        IPAddress src = IPAddress.Parse(source), dst = IPAddress.Parse(destination);
        byte[] payload = Encoding.ASCII.GetBytes("kernel-sent datagram");
        using var capture = OpenSender("veth-b", "net-b", dst.AddressFamily);
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        var received = capture.ReceiveUntilMatch(f => IsUdpTo(f, port), cts.Token);
        using (IUdpClient client = new UdpClientBuilder(dst.AddressFamily).WithNetworkNamespace("net-a").Build())
            await client.SendAsync(payload, new IPEndPoint(dst, port));
        EthernetPacketReceiveResult result = await received;
        Assert.True(result.Success);
        byte[] frame = result.PacketData.ToArray();

        // 086: zero-copy parse
        var eth = new EthPacket(new PacketBytes(frame));
        Assert.Equal(src.AddressFamily == AddressFamily.InterNetwork ? 0x0800 : 0x86DD, eth.EtherType);
        Assert.Equal(MacA, eth.SrcMac.AsMacAddress());
        Assert.True(eth.TryGetIp(out IpPacket ip) && ip.IsValid);
        Assert.Equal(IpProtocol.Udp, ip.Protocol);
        Assert.Equal((NetAddress)src, ip.SrcIp.AsIpAddress());
        Assert.True(ip.TryGetUdp(out UdpPacket udp) && udp.IsValid);
        Assert.Equal(port, udp.DstPort);
        Assert.Equal(payload, udp.Payload.ToArray());

        // 035: the checksums it computes equal the kernel's
        var ethernet = (EthernetPacket)Crafted.Packet.ParsePacket(LinkLayers.Ethernet, frame)!;
        var udpPacket = ethernet.Extract<Crafted.UdpPacket>()!;
        int udpAt = frame.Length - payload.Length - 8;
        ushort kernelUdpChecksum = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(udpAt + 6));
        udpPacket.UpdateUdpChecksum((NetAddress)src, (NetAddress)dst);
        Assert.Equal(kernelUdpChecksum, BinaryPrimitives.ReadUInt16BigEndian(udpPacket.Bytes.AsSpan(6)));
        if (ethernet.Extract<IPv4Packet>() is { } ipv4)
        {
            ushort kernelIpChecksum = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(14 + 10));
            ipv4.UpdateIPChecksum();
            Assert.Equal(kernelIpChecksum, BinaryPrimitives.ReadUInt16BigEndian(ipv4.Bytes.AsSpan(10)));
        }
    }

    [Theory]
    [InlineData("10.77.0.1", "10.77.0.2", 47011, false)]
    [InlineData("10.77.0.1", "10.77.0.2", 47012, true)]
    [InlineData("fd77::1", "fd77::2", 47013, false)]
    [InlineData("fd77::1", "fd77::2", 47014, true)]
    public async Task Crafted_udp_frame_sent_raw_is_delivered_by_the_peer_kernel_only_with_right_checksums(string source, string destination, ushort port, bool corrupt)
    {
        IPAddress src = IPAddress.Parse(source), dst = IPAddress.Parse(destination);
        byte[] payload = Encoding.ASCII.GetBytes($"crafted datagram {port}");
        bool v4 = dst.AddressFamily == AddressFamily.InterNetwork;

        var udp = new Crafted.UdpPacket(40000, port) { PayloadData = payload };
        IPPacket ip = v4 ? new IPv4Packet((NetAddress)src, (NetAddress)dst) : new IPv6Packet((NetAddress)src, (NetAddress)dst);
        ip.Protocol = Crafted.ProtocolType.Udp;
        ip.TimeToLive = 64;
        ip.PayloadPacket = udp;
        var ethernet = new EthernetPacket(MacA, MacB, v4 ? EthernetType.IPv4 : EthernetType.IPv6) { PayloadPacket = ip };
        udp.UpdateUdpChecksum((NetAddress)src, (NetAddress)dst);
        (ip as IPv4Packet)?.UpdateIPChecksum();
        byte[] frame = ethernet.Bytes;
        if (corrupt)
            frame[frame.Length - payload.Length - 1] ^= 0x01; // low byte of the UDP checksum

        using IUdpClient listener = new UdpClientBuilder().WithLocalIP(dst, port).WithNetworkNamespace("net-b").Build();
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2));
        var receive = listener.ReceiveAsync(cts.Token).AsTask();
        using (var sender = OpenSender("veth-a", "net-a", dst.AddressFamily))
            Assert.True(await sender.SendPacket(frame, CancellationToken.None));

        if (corrupt)
        {
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => receive);
            return;
        }
        UdpReceiveResult datagram = await receive;
        Assert.Equal(payload, datagram.Buffer);
        Assert.Equal(new IPEndPoint(src, 40000), datagram.RemoteEndPoint);
    }

    [Fact]
    public void Truncated_frames_parse_as_invalid_instead_of_throwing()
    {
        byte[] frame = Convert.FromHexString("020000770002020000770001080045000030");
        var eth = new EthPacket(new PacketBytes(frame));
        Assert.True(eth.IsValid);
        Assert.True(eth.TryGetIp(out IpPacket ip));
        Assert.False(ip.IsValid);
        Assert.False(ip.TryGetUdp(out _));
        Assert.False(new EthPacket(new PacketBytes(frame.AsSpan(0, 13))).IsValid);
    }
}
