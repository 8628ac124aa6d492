using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Miletra.NetworkInterfaces;

public class NetworkInterfaceServiceTests(TestNamespace testNamespace) : IClassFixture<TestNamespace>
{
    private static INetworkInterfaceService Service()
        => new ServiceCollection().AddLogging().AddNetworkInterfaceService().BuildServiceProvider().GetRequiredService<INetworkInterfaceService>();

    [Fact]
    public void Lists_this_machines_interfaces_with_their_networks()
    {
        var nics = Service().GetAllNetworkInterfaces();

        // every IPv4 address the system reports, with the network range computed from its mask
        foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
        foreach (var address in nic.GetIPProperties().UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
            Assert.Contains(nics, n => n.Name == nic.Name && n.IpAddress.Equals(address.Address) && n.IpSubnetMask.Equals(address.IPv4Mask));
        var loopback = Assert.Single(nics, n => n.Name == "lo" && n.AddressFamily == AddressFamily.InterNetwork);
        Assert.Equal(IPAddress.Parse("127.0.0.1"), loopback.IpStart);
        Assert.Equal(IPAddress.Parse("127.255.255.254"), loopback.IpEnd);
    }

    [Fact]
    public void Lists_the_interfaces_of_a_network_namespace()
    {
        if (testNamespace.Name is null)
            return; // no rights to make a namespace here

        var service = Service();
        var nic = Assert.Single(service.GetActiveNetworkInterfaces(AddressFamily.InterNetwork, testNamespace.Name), n => n.Name == testNamespace.Link);
        Assert.Equal(IPAddress.Parse(testNamespace.Subnet + ".1"), nic.IpAddress);
        Assert.Equal(IPAddress.Parse(testNamespace.Subnet + ".254"), nic.IpEnd);
        Assert.Equal(testNamespace.Name, nic.NetworkNamespace);
        Assert.DoesNotContain(service.GetAllNetworkInterfaces(), n => n.Name == testNamespace.Link);
    }
}
