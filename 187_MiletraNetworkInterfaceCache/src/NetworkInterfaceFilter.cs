using System.Net;
using System.Net.Sockets;
using Miletra.NetworkInterfaces.Model;

namespace Miletra.NetworkInterfaceCache;

/// <summary>
///     Filter for the network interface service lookup.
/// </summary>
/// <param name="NicMacAddress">
///     The MAC address of the <see cref="LocalNetworkInterface" /> to filter
///     by.
/// </param>
/// <param name="NicIp">
///     The IP address to filter by.
/// </param>
/// <param name="NicIndex">
///     The index of the <see cref="LocalNetworkInterface" /> to filter by.
/// </param>
/// <param name="NicName">
///     The name of the <see cref="LocalNetworkInterface" /> to filter by.
/// </param>
/// <param name="DestinationIpAddress">
///     The destination IP address to filter by.
/// </param>
/// <param name="NicAddressFamily">
///     The address family of the <see cref="LocalNetworkInterface" /> to
///     filter by.
/// </param>
/// <param name="NetworkNamespace">
///     Optional network namespace to filter network interfaces by.
/// </param>
public record NetworkInterfaceFilter(
    System.Net.NetworkInformation.PhysicalAddress? NicMacAddress = null,
    IPAddress? NicIp = null,
    int? NicIndex = null,
    string? NicName = null,
    IPAddress? DestinationIpAddress = null,
    AddressFamily? NicAddressFamily = null,
    string? NetworkNamespace = null);
