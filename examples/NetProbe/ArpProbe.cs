using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Miletra.IpTools;
using Miletra.MacTools;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Pcap;
using Miletra.Networking.RawSocket;
using Miletra.Networking.RawSocket.BPF;
using Miletra.Packet;
using Miletra.Packet.Crafting;

namespace Miletra.NetProbe;

/// <summary>
/// One ARP exchange through an Ethernet packet sender: the request is crafted with 035, sent by the raw-socket
/// (147) or pcap (059) sender, whose listener hands on the frames it receives; the reply is picked out with 086's
/// parser and read back with 035's.
/// </summary>
public static class ArpProbe
{
    public const string RawKey = "raw";

    public static async Task<ArpProbeResult> RunAsync(IServiceProvider provider, bool raw, IPAddress target, string nic, string? ns, TimeSpan timeout)
    {
        IEthernetPacketSenderFactory factory = raw
            ? provider.GetRequiredKeyedService<IEthernetPacketSenderFactory>(RawKey)
            : provider.GetRequiredService<IEthernetPacketSenderFactory>();

        using IEthernetPacketSender sender = factory.Create(builder =>
        {
            builder.WithNetworkInterfaceFilter(new NetworkInterfaceFilter(nicName: nic, addressFamily: AddressFamily.InterNetwork, networkNamespace: ns));
            (builder as RawSocketEthernetPacketSenderBuilder)?.WithBerkeleyPacketFilter(ArpReplyFilter(target));
            (builder as PcapDeviceEthernetPacketSenderBuilder)?.WithPacketFilter($"arp src host {target}");
        });

        // as the callers (111 ArpResolver, 101 NdpClient3) do: listen, send, take the first matching frame
        byte[] request = Request(sender.SourceMacAddress, sender.SourceIpAddress, target);
        var reply = new TaskCompletionSource<EthernetPacketReceiveResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        sender.PacketReceived += (_, e) =>
        {
            if (IsReplyFrom(e.PacketData.Span, target))
                reply.TrySetResult(new EthernetPacketReceiveResult(true, e.PacketData));
        };
        using var cts = new CancellationTokenSource(timeout);
        using CancellationTokenRegistration expiry = cts.Token.Register(() => reply.TrySetResult(default));
        Task listening = sender.StartListeningAsync(cts.Token);
        bool sent = await sender.SendPacket(request, cts.Token);
        EthernetPacketReceiveResult received = await reply.Task;
        cts.Cancel();
        await listening;

        ArpPacket? arp = received.Success ? Miletra.Packet.Crafting.Packet.ParsePacket(LinkLayers.Ethernet, received.PacketData.ToArray())?.Extract<ArpPacket>() : null;
        return new ArpProbeResult(
            sender.GetType().Name, sender.SourceIpAddress.ToString(), sender.SourceMacAddress.ToString(), sent,
            Convert.ToHexString(request), received.Success ? Convert.ToHexString(received.PacketData.Span) : null,
            arp?.Operation.ToString(), arp?.SenderProtocolAddress.ToString(), arp?.SenderHardwareAddress.ToString());
    }

    /// <summary>An Ethernet broadcast frame carrying an ARP request for <paramref name="target"/>.</summary>
    public static byte[] Request(PhysicalAddress sourceMac, IPAddress sourceIp, IPAddress target)
    {
        MacAddress source = MacAddress.FromPhysicalAddress(sourceMac);
        var ethernet = new EthernetPacket(source, MacAddress.FromPhysicalAddress(PhysicalAddress.Parse("FF-FF-FF-FF-FF-FF")), EthernetType.Arp)
        {
            PayloadPacket = new ArpPacket(ArpOperation.Request, MacAddress.None, (NetAddress)target, source, (NetAddress)sourceIp)
        };
        return ethernet.Bytes;
    }

    /// <summary>True for an ARP reply sent by <paramref name="target"/> (read with 086's zero-copy parser).</summary>
    public static bool IsReplyFrom(ReadOnlySpan<byte> frame, IPAddress target)
    {
        var ethernet = new EthPacket(new PacketBytes(frame));
        if (!ethernet.IsValid || ethernet.EtherType != (ushort)EthernetType.Arp)
            return false;
        PacketBytes arp = ethernet.Payload;
        return arp[7] == (byte)ArpOperation.Response && arp[14..18].SequenceEqual(target.GetAddressBytes());
    }

    /// <summary>
    /// Kernel-side filter for the raw socket: accept ARP replies whose sender protocol address is
    /// <paramref name="target"/>, drop everything else.
    /// </summary>
    public static List<BpfInstruction> ArpReplyFilter(IPAddress target)
    {
        uint ip = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(target.GetAddressBytes()));
        return
        [
            new() { Code = BpfOpcode.LDHa, K = 12 },               // EtherType
            new() { Code = BpfOpcode.Jeq, Jf = 5, K = 0x0806 },    // ARP?
            new() { Code = BpfOpcode.LDHa, K = 20 },               // ARP operation
            new() { Code = BpfOpcode.Jeq, Jf = 3, K = 2 },         // reply?
            new() { Code = BpfOpcode.BPF_LD | BpfOpcode.BPF_W | BpfOpcode.BPF_ABS, K = 28 }, // sender IP
            new() { Code = BpfOpcode.Jeq, Jf = 1, K = ip },
            new() { Code = BpfOpcode.Ret, K = uint.MaxValue },     // accept
            new() { Code = BpfOpcode.Ret, K = 0 },                 // drop
        ];
    }
}

public sealed record ArpProbeResult(
    string Sender, string SourceIp, string SourceMac, bool Sent, string RequestFrame, string? ReplyFrame,
    string? ReplyOperation, string? ReplySenderIp, string? ReplySenderMac);
