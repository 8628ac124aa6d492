using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;

namespace Miletra.Protocols.Arp.Tests;

public class ArpTests
{
    private static readonly IPAddress PeerB = IPAddress.Parse("10.77.0.2");
    private static readonly PhysicalAddress PeerBMac = PhysicalAddress.Parse("02-00-00-77-00-02");

    private static ServiceProvider Provider(ArpNetworkImplementations implementation, Action<IServiceCollection>? more = null)
    {
        var services = new ServiceCollection();
        services.AddArpScanning(o =>
        {
            o.NetworkImplementation = implementation;
            o.AllowCommandline = false;
        });
        more?.Invoke(services);
        return services.BuildServiceProvider();
    }

    [Fact]
    public async Task Raw_socket_lookup_resolves_the_peer_kernel_and_times_out_on_an_unused_address()
    {
        using var provider = Provider(ArpNetworkImplementations.RawSockets);
        var client = provider.GetRequiredService<IArpClient>();

        var found = await client.Lookup(new ArpLookupTarget(PeerB, networkNamespace: "net-a"));
        var unused = await client.Lookup(new ArpLookupTarget(IPAddress.Parse("10.77.0.9"), networkNamespace: "net-a"), new ArpClientSettings(1, 500));

        ArpLookupResponse response = Assert.Single(found);
        Assert.Equal(PeerBMac, response.MacAddress);
        Assert.Equal(IPAddress.Parse("10.77.0.1"), response.LocalIpAddress);
        Assert.True(response.IsInSameSubnet);
        Assert.Empty(unused);
    }

    [Fact]
    public async Task Custom_sender_lookup_asks_for_the_target_as_the_local_host()
    {
        var peer = new AnsweringPeer(PeerB, PeerBMac);
        using var provider = Provider(ArpNetworkImplementations.CustomSocketImplementation,
            s => s.AddSingleton<IEthernetPacketSenderFactory>(peer));

        var found = await provider.GetRequiredService<IArpClient>().Lookup(new ArpLookupTarget(PeerB, networkNamespace: "net-a"));

        Assert.Equal(PeerBMac, Assert.Single(found).MacAddress);
    }

    [Theory]
    [InlineData(1, 2500, 1, 2500)]
    [InlineData(300, 90_000, 255, 65535)]
    [InlineData(0, -5, 0, 0)]
    public async Task Device_probe_hands_its_settings_to_the_client_clamped(int retry, int timeoutMs, int expectedRetries, int expectedTimeout)
    {
        var client = new RecordingClient();
        using var provider = Provider(ArpNetworkImplementations.RawSockets, s => s.AddSingleton<IArpClient>(client));
        var probe = provider.GetRequiredKeyedService<Miletra.Protocols.Abstractions.Interfaces.IDeviceProbe>(ArpSettings.Default.Protocol);

        var result = await probe.ProbeAsync(PeerB, new Miletra.Protocols.Abstractions.Models.ScannerSettings
        {
            Retry = retry,
            Timeout = TimeSpan.FromMilliseconds(timeoutMs),
        }, CancellationToken.None);

        Assert.Equal(PeerBMac.ToString(), result.Value.MacAddress!.Value.ToPhysicalAddress().ToString());
        Assert.Equal(expectedRetries, client.Settings!.NumberOfRetries);
        Assert.Equal(expectedTimeout, client.Settings.TimeoutInMillisecondsPerTry);
    }

    [Theory]
    [InlineData("? (10.77.0.2) at 02:00:00:77:00:02 [ether] on veth-a", false, "02-00-00-77-00-02")]
    [InlineData("10.77.0.2 dev veth-a lladdr 02:00:00:77:00:02 REACHABLE", false, "02-00-00-77-00-02")]
    [InlineData("? (10.77.0.2) at 2:0:0:77:0:2 on en0 ifscope [ethernet]", true, "02-00-00-77-00-02")]
    [InlineData("? (10.77.0.2) at 2:0:0:77:0:2 on en0 ifscope [ethernet]", false, null)]
    [InlineData("? (10.77.0.2) at <incomplete> on veth-a", false, null)]
    [InlineData("999.1.1.1 dev veth-a lladdr 02:00:00:77:00:02 REACHABLE", false, null)]
    public void Reply_lines_give_address_and_mac(string line, bool anchored, string? expectedMac)
    {
        using var provider = Provider(ArpNetworkImplementations.RawSockets, s => s.AddSingleton(new ArpGlobalOptions()));
        var parser = new ArpReplyParser(provider.GetRequiredService<Miletra.NetworkInterfaceCache.INetworkInterfaceCache>(),
            Microsoft.Extensions.Logging.Abstractions.NullLogger<Miletra.Logging.LogSections.Arp>.Instance);
        var nic = new LocalNetworkInterface { IpAddress = IPAddress.Parse("10.77.0.1"), IpSubnetMask = IPAddress.Parse("255.255.255.0") };
        var results = new HashSet<ArpLookupResponse>();

        parser.HandleResponses(line, results, new RegexRule("test", new Regex(@"on\s(\w+)"), anchored: anchored), nic);

        if (expectedMac == null)
        {
            Assert.Empty(results);
            return;
        }
        ArpLookupResponse response = Assert.Single(results);
        Assert.Equal(PeerB, response.IpAddress);
        Assert.Equal(PhysicalAddress.Parse(expectedMac), response.MacAddress);
    }

    private sealed class RecordingClient : IArpClient
    {
        public ArpClientSettings? Settings { get; private set; }

        public Task<HashSet<ArpLookupResponse>> Lookup(ArpLookupTarget target, ArpClientSettings settings = null!, CancellationToken cancellationToken = default)
        {
            Settings = settings;
            return Task.FromResult(new HashSet<ArpLookupResponse> { new(target.IpAddress, IPAddress.Parse("10.77.0.1"), PeerBMac, true) });
        }

        public Task<HashSet<ArpLookupResponse>> GetIpInfo(ArpNetworkInterfaceFilter nicFilter = null!, string networkNamespace = null!, ArpClientSettings settings = null!, CancellationToken cancellationToken = default) =>
            throw new NotSupportedException();
    }

    /// <summary>
    /// An Ethernet sender whose wire holds one host, answering ARP requests for its address as a kernel does
    /// (reply to the asker's hardware and protocol address).
    /// </summary>
    private sealed class AnsweringPeer(IPAddress ip, PhysicalAddress mac) : IEthernetPacketSenderFactory, IEthernetPacketSenderBuilder, IEthernetPacketSender
    {
        public IEthernetPacketSender Create(Action<IEthernetPacketSenderBuilder>? configure = null)
        {
            configure?.Invoke(this);
            return this;
        }

        public IEthernetPacketSenderBuilder WithNetworkInterfaceFilter(NetworkInterfaceFilter filter) => this;
        public IEthernetPacketSender Build() => this;
        public IPAddress SourceIpAddress { get; } = IPAddress.Parse("10.77.0.1");
        public PhysicalAddress SourceMacAddress { get; } = PhysicalAddress.Parse("02-00-00-77-00-01");
        public event EventHandler<EthernetPacketReceivedEventArgs>? PacketReceived;
        public Task StartListeningAsync(CancellationToken cancellationToken) => Task.Delay(System.Threading.Timeout.Infinite, cancellationToken).ContinueWith(_ => { });
        public void Dispose() { }

        public Task<bool> SendPacket(ReadOnlyMemory<byte> frame, CancellationToken cancellationToken)
        {
            byte[] request = frame.ToArray();
            bool arpRequest = request[12] == 0x08 && request[13] == 0x06 && request[21] == 1;
            if (arpRequest && new IPAddress(request.AsSpan(38, 4)).Equals(ip))
            {
                byte[] reply = new byte[42];
                request.AsSpan(6, 6).CopyTo(reply);                         // to the asker
                mac.GetAddressBytes().CopyTo(reply, 6);
                request.AsSpan(12, 8).CopyTo(reply.AsSpan(12));             // ARP, Ethernet/IPv4 header
                reply[21] = 2;                                             // reply
                mac.GetAddressBytes().CopyTo(reply, 22);
                ip.GetAddressBytes().CopyTo(reply, 28);
                request.AsSpan(22, 10).CopyTo(reply.AsSpan(32));            // the asker's MAC and IP
                PacketReceived?.Invoke(this, new EthernetPacketReceivedEventArgs(reply));
            }
            return Task.FromResult(true);
        }
    }
}
