using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Miletra.IpTools;
using Miletra.NetworkInterfaceCache;
using SharpPcap;
using SharpPcap.LibPcap;

public class NetworkInterfaceCacheTests(TestNamespace testNamespace) : IClassFixture<TestNamespace>
{
    [Fact]
    public void Finds_the_interface_that_reaches_a_destination()
    {
        if (testNamespace.Name is null)
            return; // no rights to make a namespace here

        var cache = new ServiceCollection().AddLogging().AddNetworkInterfaceCache().BuildServiceProvider().GetRequiredService<INetworkInterfaceCache>();

        Assert.True(cache.TryGetNicForDestinationIpAddress(IPAddress.Parse(testNamespace.Subnet + ".77"), out var nic, testNamespace.Name));
        Assert.Equal(testNamespace.Link, nic.Name);
        Assert.True(cache.IsInSameSubnet((NetAddress)IPAddress.Parse(testNamespace.Subnet + ".200"), testNamespace.Name));
        Assert.False(cache.IsInSameSubnet((NetAddress)IPAddress.Parse("10.80.0.1"), testNamespace.Name));
        Assert.False(cache.TryGetNicForDestinationIpAddress(IPAddress.Parse(testNamespace.Subnet + ".77"), out _)); // not in this namespace
    }

    [Fact]
    public void A_cloned_live_device_captures_on_its_interface()
    {
        if (Environment.UserName != "root")
            return; // capturing needs the rights

        var loopback = LibPcapLiveDeviceList.New().Single(d => d.Name == "lo");
        using ILibPcapLiveDevice device = loopback.Clone();
        Assert.NotSame(loopback, device);
        device.Open(DeviceModes.None, 100);
        device.Filter = "udp and dst port 39999";
        using (var udp = new UdpClient())
            udp.Send("probe"u8.ToArray(), new IPEndPoint(IPAddress.Loopback, 39999));

        var deadline = DateTime.UtcNow.AddSeconds(5);
        GetPacketStatus status;
        PacketCapture capture;
        while ((status = device.GetNextPacket(out capture)) != GetPacketStatus.PacketRead && DateTime.UtcNow < deadline)
        {
        }
        Assert.Equal(GetPacketStatus.PacketRead, status);
        Assert.EndsWith("probe", System.Text.Encoding.ASCII.GetString(capture.GetPacket().Data));
        Assert.False(loopback.Opened); // the shared list entry stays untouched
        device.Close();
    }
}
