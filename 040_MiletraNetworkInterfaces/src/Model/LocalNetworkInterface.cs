namespace Miletra.NetworkInterfaces.Model;

using System.Net;
using System.Net.NetworkInformation;
using Miletra.NetworkNamespace;
using System.Net.Sockets;
using Miletra.IpTools;


/// <summary>
/// Defines a network interface on the local machine.
/// </summary>
public sealed record LocalNetworkInterface
{
    /// <summary>
    /// Gets the index of the network interface. It's a sequence number used for ordering and comparision only, it does not represent the
    /// system-specific interface index.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Gets the name of the network interface.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Gets a description for the network interface.
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Gets the IP start of the network.
    /// </summary>
    public IPAddress IpStart { get; set; } = IPAddress.None;

    /// <summary>
    /// Gets the IP end of the network.
    /// </summary>
    public IPAddress IpEnd { get; set; } = IPAddress.None;

    /// <summary>
    /// Gets the IP mask of the network.
    /// </summary>
    public IPAddress IpSubnetMask { get; set; } = IPAddress.None;

    /// <summary>
    /// Gets the prefix length of the subnet.
    /// </summary>
    public int PrefixLength { get; set; }

    /// <summary>
    /// Gets the ID for the network interface on the local machine.
    /// </summary>
    /// <remarks>For a Windows machine, this would be an IID GUID.</remarks>
    public string SystemInterfaceId { get; set; } = string.Empty;

    /// <summary>
    /// Gets the IP address assigned to the network interface.
    /// </summary>
    public IPAddress IpAddress { get; set; } = IPAddress.None;

    /// <summary>
    /// Gets the IP address family type, either IPv4 or IPv6.
    /// </summary>
    public AddressFamily AddressFamily { get; set; }

    /// <summary>
    /// Gets the operational state of the network interface.
    /// </summary>
    public OperationalStatus OperationalStatus { get; set; }

    /// <summary>
    /// Gets the MAC address assigned to the network interface.
    /// </summary>
    public PhysicalAddress MacAddress { get; set; } = PhysicalAddress.None;

    /// <summary>
    /// Gets the DNS suffix associated with the network interface.
    /// </summary>
    public string DnsSuffix { get; set; } = string.Empty;

    /// <summary>
    /// Gets the type of the network interface.
    /// </summary>
    public NetworkInterfaceType Type { get; set; }

    /// <summary>
    /// Gets a set representing the IP addresses for gateways on this network, which may be empty.
    /// </summary>
    public HashSet<IPAddress> Gateways { get; set; } = new(IpAddressComparer.Instance);

    /// <summary>
    /// Gets a set representing the IP addresses for the DNS servers on this network, which may be empty.
    /// </summary>
    public HashSet<IPAddress> DnsServers { get; set; } = new (IpAddressComparer.Instance);

    /// <summary>
    /// Gets a value indicating whether the network interface supports multicast.
    /// </summary>
    public bool SupportsMulticast { get; set; }

    /// <summary>
    /// Gets the name of the network namespace the network interface is in.
    /// </summary>
    public string NetworkNamespace { get; set; } = string.Empty;
}
