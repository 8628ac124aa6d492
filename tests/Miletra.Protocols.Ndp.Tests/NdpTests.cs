using System.Buffers.Binary;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Miletra.Protocols.Ndp;

namespace Miletra.Protocols.Ndp.Tests;

public class NdpTests
{
    private static readonly IPAddress PeerB = IPAddress.Parse("fd77::2");
    private static readonly PhysicalAddress PeerBMac = PhysicalAddress.Parse("02-00-00-77-00-02");

    [Fact]
    public async Task Raw_socket_lookup_resolves_the_peer_kernel_and_times_out_on_an_unused_address()
    {
        using var provider = new ServiceCollection()
            .AddNdpClient(o => { o.NetworkImplementation = NdpNetworkImplementations.RawSockets; o.AllowCommandline = false; })
            .BuildServiceProvider();
        var client = provider.GetRequiredService<INdpClient>();

        var found = await client.Lookup(new NdpLookupTarget(PeerB, networkNamespace: "net-a"));
        var unused = await client.Lookup(new NdpLookupTarget(IPAddress.Parse("fd77::9"), networkNamespace: "net-a"), new NdpClientSettings(1, 500));

        var result = Assert.Single(found);
        Assert.Equal(PeerBMac, result.MacAddress);
        Assert.Equal(IPAddress.Parse("fd77::1"), result.LocalIpAddress);
        Assert.Empty(unused);
    }

    [Fact]
    public void Neighbor_solicitation_goes_to_the_solicited_node_group_with_a_valid_checksum()
    {
        var builder = new NeighborSolicitationBuilder(NullLogger<Miletra.Logging.LogSections.Ndp>.Instance);

        byte[] frame = builder.BuildPacket(PhysicalAddress.Parse("02-00-00-77-00-01"), IPAddress.Parse("fd77::1"), PeerB);

        Assert.Equal("3333FF000002", Convert.ToHexString(frame, 0, 6));
        Assert.Equal(IPAddress.Parse("ff02::1:ff00:2"), new IPAddress(frame.AsSpan(38, 16)));
        Assert.Equal(32, BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(18)));   // IPv6 payload length
        Assert.Equal(14 + 40 + 32, frame.Length);
        Assert.Equal(135, frame[54]);                                                  // ICMPv6 neighbor solicitation
        Assert.Equal(PeerB, new IPAddress(frame.AsSpan(62, 16)));                      // target address
        Assert.Equal("0101020000770001", Convert.ToHexString(frame, 78, 8));           // source link-layer option
        Assert.Equal(0, OnesComplementSum(frame));
    }

    [Theory]
    [InlineData("fd77::2 dev veth-a lladdr 02:00:00:77:00:02 REACHABLE", "veth-a")]
    [InlineData("fd77::2 dev eth0.100 lladdr 02:00:00:77:00:02 PERMANENT", "eth0.100")]
    [InlineData("fd77::2 dev veth-a lladdr 02:00:00:77:00:02 STALE", null)]
    [InlineData("fd77::2 dev veth-a  FAILED", null)]
    public void Neighbor_table_lines_give_mac_and_device(string line, string? expectedDevice)
    {
        var entries = NdpCommandClient2.ParseNeighborEntries(line + "\n", PeerB);

        if (expectedDevice == null)
        {
            Assert.Empty(entries);
            return;
        }
        var (mac, nic) = Assert.Single(entries);
        Assert.Equal(PeerBMac, mac);
        Assert.Equal(expectedDevice, nic);
    }

    /// <summary>ICMPv6 checksum check: the sum over pseudo-header and message is 0 when the checksum is right.</summary>
    private static int OnesComplementSum(byte[] frame)
    {
        int length = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(18));
        var data = new List<byte>();
        data.AddRange(frame.AsSpan(22, 32).ToArray());                 // source and destination
        data.AddRange(new byte[] { 0, 0, (byte)(length >> 8), (byte)length, 0, 0, 0, 58 });
        data.AddRange(frame.AsSpan(54, length).ToArray());
        uint sum = 0;
        for (int i = 0; i < data.Count; i += 2)
            sum += (uint)(data[i] << 8 | (i + 1 < data.Count ? data[i + 1] : 0));
        while (sum >> 16 != 0)
            sum = (sum & 0xFFFF) + (sum >> 16);
        return (int)(~sum & 0xFFFF);
    }
}
