using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// Picks the network interface an Ethernet packet sender is opened on; every criterion given must match.
/// </summary>
public sealed record NetworkInterfaceFilter
{
    public NetworkInterfaceFilter(PhysicalAddress? nicMacAddress = null, IPAddress? nicIp = null, int? nicIndex = null,
        string? nicName = null, AddressFamily? addressFamily = null, string? networkNamespace = null)
    {
        NicMacAddress = nicMacAddress;
        NicIp = nicIp;
        NicIndex = nicIndex;
        NicName = nicName;
        NicAddressFamily = addressFamily;
        NetworkNamespace = networkNamespace;
    }

    public PhysicalAddress? NicMacAddress { get; init; }
    public IPAddress? NicIp { get; init; }
    public int? NicIndex { get; init; }
    public string? NicName { get; init; }
    public AddressFamily? NicAddressFamily { get; init; }
    public string? NetworkNamespace { get; init; }
}
