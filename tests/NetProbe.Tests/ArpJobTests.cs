using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.Json;
using Miletra.NetProbe;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket;
using Miletra.Networking.RawSocket.BPF;
using Miletra.NetworkNamespace;

namespace NetProbe.Tests;

/// <summary>ARP between net-a (veth-a 10.77.0.1) and net-b (veth-b 10.77.0.2): the peer kernel answers.</summary>
public class ArpJobTests
{
    private static readonly IPAddress PeerB = IPAddress.Parse("10.77.0.2");

    [Theory]
    [InlineData("", "arp-raw 10.77.0.2 --nic veth-a --ns net-a", "RawSocketEthernetPacketSender")]
    [InlineData("net-a", "arp-pcap 10.77.0.2 --nic veth-a", "PcapDeviceEthernetPacketSender")]
    public void Arp_request_sent_through_the_sender_gets_the_peer_kernels_reply(string runInNamespace, string arguments, string sender)
    {
        string probe = Path.Combine(AppContext.BaseDirectory, "NetProbe.dll");
        var start = runInNamespace.Length > 0
            ? new ProcessStartInfo("ip", $"netns exec {runInNamespace} dotnet {probe} {arguments}")
            : new ProcessStartInfo("dotnet", $"{probe} {arguments}");
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        using var process = Process.Start(start)!;
        string output = process.StandardOutput.ReadToEnd();
        string error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, error);

        var result = JsonSerializer.Deserialize<ArpProbeResult>(output)!;
        Assert.Equal(sender, result.Sender);
        Assert.Equal("10.77.0.1", result.SourceIp);
        Assert.True(result.Sent);
        Assert.Equal("FFFFFFFFFFFF020000770001080600010800060400010200007700010A4D00010000000000000A4D0002", result.RequestFrame);
        Assert.Equal("Response", result.ReplyOperation);
        Assert.Equal("10.77.0.2", result.ReplySenderIp);
        Assert.Equal("02:00:00:77:00:02", result.ReplySenderMac);
    }

    [Fact]
    public async Task Bpf_program_attached_to_the_raw_socket_lets_only_the_reply_through()
    {
        int index = NetworkNamespaceHelper.ExecuteInNamespace(
            () => NetworkInterface.GetAllNetworkInterfaces().Single(n => n.Name == "veth-a").GetIPProperties().GetIPv4Properties().Index, "net-a");
        ISocket Open(EthernetProtocolType protocol, List<BpfInstruction>? filter) => new RawSocketBuilder(AddressFamily.Packet, protocol)
            .WithNetworkNamespace("net-a").WithNetworkInterface(index).WithBerkeleyPacketFilter(filter).Build();
        const EthernetProtocolType All = (EthernetProtocolType)0x0003; // ETH_P_ALL: outgoing frames too
        using ISocket capture = Open(All, ArpProbe.ArpReplyFilter(PeerB));
        using ISocket send = Open(EthernetProtocolType.Arp, null);
        var buffer = new byte[1500];
        // frames the kernel queued before the filter was attached are not filtered: drop them first
        try { while (true) { using var quiet = new CancellationTokenSource(200); await capture.ReceiveAsync(buffer, SocketFlags.None, quiet.Token); } }
        catch (OperationCanceledException) { }

        // the capturing socket sees the request going out on veth-a before the reply: the filter must drop it
        byte[] request = ArpProbe.Request(PhysicalAddress.Parse("02-00-00-77-00-01"), IPAddress.Parse("10.77.0.1"), PeerB);
        await send.SendAsync(request, SocketFlags.None);
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
        int read = await capture.ReceiveAsync(buffer, SocketFlags.None, cts.Token);

        Assert.True(ArpProbe.IsReplyFrom(buffer.AsSpan(0, read), PeerB));
    }

    [Fact]
    public void The_three_opcode_spellings_give_the_kernels_codes()
    {
        Assert.Equal(0x28, (int)(BpfOpcode.LD | BpfOpcode.BPF_H | BpfOpcode.ABS));
        Assert.Equal(0x28, (int)BpfOpcode.LDHa);
        Assert.Equal(0x30, (int)(BpfOpcode.BPF_LD | BpfOpcode.BPF_B | BpfOpcode.BPF_ABS));
        Assert.Equal(0x30, (int)BpfOpcode.LDBa);
        Assert.Equal(0x15, (int)(BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K));
        Assert.Equal(0x15, (int)BpfOpcode.Jeq);
        Assert.Equal(0x06, (int)(BpfOpcode.BPF_RET | BpfOpcode.BPF_K));
        Assert.Equal(0x06, (int)BpfOpcode.Ret);
        var instruction = new BpfInstruction { Jt = 1, Jf = 2, K = 3 };
        Assert.Equal((1, 2, 3u), (instruction.JumpIfTrue, instruction.JumpIfFalse, instruction.Constant));
    }
}
