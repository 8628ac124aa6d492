using System.Net;
using System.Text.Json;
using Miletra.IpTools;
using NetTools;

public class IpToolsTests
{
    [Theory]
    [InlineData("192.168.1.0/30", "192.168.1.0,192.168.1.1,192.168.1.2,192.168.1.3")]
    [InlineData("192.168.1.77/30", "192.168.1.76,192.168.1.77,192.168.1.78,192.168.1.79")] // host bits dropped
    [InlineData("10.0.0.254 - 10.0.1.1", "10.0.0.254,10.0.0.255,10.0.1.0,10.0.1.1")]
    [InlineData("fd00::fffe-fd00::1:1", "fd00::fffe,fd00::ffff,fd00::1:0,fd00::1:1")]
    [InlineData("10.1.2.3", "10.1.2.3")]
    public void Enumerates_a_parsed_range(string text, string expected)
    {
        var range = NetAddressRange.Parse(text);
        var addresses = new List<string>();
        foreach (var address in range)
            addresses.Add(address.ToString());
        Assert.Equal(expected.Split(','), addresses);
        Assert.Equal(addresses.Count, range.Count);
    }

    [Fact]
    public void Range_text_and_json_round_trip()
    {
        var options = new JsonSerializerOptions { Converters = { new NetAddressJsonConverter() } };
        var ranges = new[] { NetAddressRange.Parse("10.0.0.0/24"), NetAddressRange.Parse("10.0.0.5-10.0.0.9"), NetAddressRange.Parse("fe80::1") };
        var json = JsonSerializer.Serialize(ranges, options);
        Assert.Equal("""["10.0.0.0/24","10.0.0.5 - 10.0.0.9","fe80::1/128"]""", json);
        Assert.Equal(ranges, JsonSerializer.Deserialize<NetAddressRange[]>(json, options));
        Assert.Equal([NetAddress.None, (NetAddress)IPAddress.Parse("::1")],
            JsonSerializer.Deserialize<NetAddress[]>("""[42,"::1"]""", options));
    }

    [Theory]
    [InlineData("10.20.30.40", 20, "10.20.16.0", "10.20.31.255")]
    [InlineData("2001:db8::1234", 64, "2001:db8::", "2001:db8::ffff:ffff:ffff:ffff")]
    [InlineData("255.255.255.255", 0, "0.0.0.0", "255.255.255.255")]
    public void Computes_network_and_broadcast(string address, byte prefix, string network, string broadcast)
    {
        var netAddress = (NetAddress)IPAddress.Parse(address);
        Assert.Equal(network, netAddress.GetNetworkAddress(prefix).ToString());
        Assert.Equal(broadcast, netAddress.GetBroadcastAddress(prefix).ToString());
        var mask = IPAddress.Parse(address).AddressFamily.GetSubnetMask(prefix);
        Assert.Equal(network, IPAddress.Parse(address).GetNetworkAddress(mask).ToString());
        Assert.Equal(broadcast, IPAddress.Parse(address).GetBroadcastAddress(mask).ToString());
    }

    [Fact]
    public void Address_order_steps_and_kinds()
    {
        NetAddress.TryParse("10.0.0.255", out var a);
        Assert.Equal("10.0.1.0", a.Next().ToString());
        Assert.Equal("9.255.255.255", a.Add(-256).ToString());
        Assert.Equal("0.0.0.0", ((NetAddress)IPAddress.Broadcast).Next().ToString()); // wraps within IPv4
        Assert.True(NetAddress.None < a && a < (NetAddress)IPAddress.IPv6Loopback);  // None, then v4, then v6
        Assert.True(a.IsPrivate && !a.IsLoopback && !a.IsLinkLocal);
        Assert.True(((NetAddress)IPAddress.Parse("169.254.1.1")).IsLinkLocal);
        Assert.Equal(257, a.GetCount(a.Add(256)));
        Assert.False(NetAddress.TryParse("10.0.0.256", out _));
        Assert.Equal(IPAddress.None, (IPAddress)NetAddress.None);
    }

    [Fact]
    public void Walks_several_ip_address_ranges()
    {
        Assert.True(IPAddressRange.TryParse("192.168.5.0/255.255.255.254", out var first));
        Assert.True(IPAddressRange.TryParse("192.168.5.10 - 192.168.5.12", out var second));
        Assert.False(IPAddressRange.TryParse("192.168.5.0/255.0.255.0", out _)); // no mask
        var enumerator = new IpAddressRangeEnumerator(new List<IPAddressRange> { first, second });
        Assert.Equal(5, enumerator.NumberOfAddresses);
        Assert.Equal(["192.168.5.0", "192.168.5.1", "192.168.5.10", "192.168.5.11", "192.168.5.12"],
            enumerator.GetAll().Select(a => a.ToString()));
        Assert.Equal(65536, IPAddress.Parse("10.0.255.255").GetCount(IPAddress.Parse("10.0.0.0")));
    }
}
