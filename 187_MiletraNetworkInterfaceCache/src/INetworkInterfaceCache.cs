using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Miletra.IpTools;
using Miletra.NetworkInterfaces.Model;
using Miletra.NetworkNamespace;
using SharpPcap.LibPcap;
using NetworkInterface = System.Net.NetworkInformation.NetworkInterface;

namespace Miletra.NetworkInterfaceCache;

/// <summary>
///     Interface for the network interface list service, used for querying
///     network interfaces.
/// </summary>
public interface INetworkInterfaceCache
{
    /// <summary>
    ///     Checks whether a given <see cref="NetAddress" /> is in the same
    ///     subnet as any of the local network interfaces.
    /// </summary>
    /// <param name="netAddress">
    ///     The <see cref="NetAddress" /> to check.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="netAddress" /> is in the same subnet
    ///     as any of the local network interfaces, false otherwise.
    /// </returns>
    bool IsInSameSubnet(NetAddress netAddress, string? networkNamespace = null);

    /// <summary>
    ///     Checks whether a given <see cref="IPAddress" /> is in the same
    ///     subnet as any of the local network interfaces.
    /// </summary>
    /// <param name="ipAddress">
    ///     The <see cref="IPAddress" /> to check.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="ipAddress" /> is in the same subnet as
    ///     any of the local network interfaces, false otherwise.
    /// </returns>
    bool IsInSameSubnet(IPAddress ipAddress, string? networkNamespace = null);

    /// <summary>
    ///     Tries to get a network interface based on a given
    ///     <see cref="NetworkInterfaceFilter" />.
    /// </summary>
    /// <param name="filter">
    ///     The filter to apply when searching for the
    ///     <paramref name="nicInfo" />.
    /// </param>
    /// <param name="nicInfo">
    ///     The <see cref="LocalNetworkInterface" /> found based on the
    ///     specified <paramref name="filter" />.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nicInfo" /> is found, false
    ///     otherwise.
    /// </returns>
    bool TryGetNic(
        NetworkInterfaceFilter filter,
        [NotNullWhen(true)] out LocalNetworkInterface? nicInfo
    );

    /// <summary>
    ///     Tries to get the network interface for a given destination
    ///     <paramref name="ipAddress" />.
    /// </summary>
    /// <param name="ipAddress">
    ///     The destination address used to find the
    ///     <paramref name="nic" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the ip
    ///     address based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForDestinationIpAddress(
        IPAddress ipAddress,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the network interface for a given destination
    ///     <paramref name="ipAddress" />.
    /// </summary>
    /// <param name="ipAddress">
    ///     The destination address used to find the
    ///     <paramref name="nic" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the ip
    ///     address based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForDestinationIpAddress(
        NetAddress ipAddress,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Gets the network interface for a given destination
    ///     <paramref name="ipAddress" />.
    /// </summary>
    /// <param name="ipAddress">
    ///     The destination address used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LocalNetworkInterface" /> found for the ip address
    ///     based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </returns>
    LocalNetworkInterface GetNicForDestinationIpAddress(
        IPAddress ipAddress,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the network interface for a given MAC address.
    /// </summary>
    /// <param name="macAddress">
    ///     The mac address used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the mac
    ///     address based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForMacAddress(
        PhysicalAddress macAddress,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the network interface for a given MAC address.
    /// </summary>
    /// <param name="macAddress">
    ///     The mac address used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LocalNetworkInterface" /> found for the mac address
    ///     based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </returns>
    LocalNetworkInterface GetNicForMacAddress(
        PhysicalAddress macAddress,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the network interface for a given local ip address.
    /// </summary>
    /// <param name="localIpAddress">
    ///     The ip address used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the ip address
    ///     based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForLocalIpAddress(
        IPAddress localIpAddress,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the network interface for a given local ip address.
    /// </summary>
    /// <param name="localIpAddress">
    ///     The ip address used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LocalNetworkInterface" /> found for the ip address
    ///     based on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </returns>
    LocalNetworkInterface GetNicForLocalIpAddress(
        IPAddress localIpAddress,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the network interface for a given name.
    /// </summary>
    /// <param name="name">
    ///     The name used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the name based
    ///     on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="addressFamily">
    ///     The <see cref="AddressFamily" /> of the
    ///     <paramref name="nic" /> to filter by.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForName(
        string name,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        AddressFamily addressFamily = AddressFamily.InterNetwork,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the network interface for a given name.
    /// </summary>
    /// <param name="name">
    ///     The name used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="addressFamily">
    ///     The <see cref="AddressFamily" /> of the
    ///     <see cref="LibPcapLiveDevice.Addresses" /> to filter by.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LocalNetworkInterface" /> found for the name based
    ///     on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="NetworkNamespace" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </returns>
    LocalNetworkInterface GetNicForName(
        string name,
        AddressFamily addressFamily = AddressFamily.InterNetwork,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the network interface for a given index.
    /// </summary>
    /// <param name="index">
    ///     The index used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> found for the index based
    ///     on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </param>
    /// <param name="addressFamily">
    ///     The <see cref="AddressFamily" /> of the <paramref name="nic" />
    ///     to filter by.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="nic" /> is found, false otherwise.
    /// </returns>
    bool TryGetNicForIndex(
        int index,
        [NotNullWhen(true)] out LocalNetworkInterface? nic,
        AddressFamily addressFamily = AddressFamily.InterNetwork,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the network interface for a given index.
    /// </summary>
    /// <param name="index">
    ///     The index used to find the
    ///     <paramref name="LocalNetworkInterface" />.
    /// </param>
    /// <param name="addressFamily">
    ///     The <see cref="AddressFamily" /> of the <paramref name="nic" />
    ///     to filter by.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LocalNetworkInterface" /> found for the index based
    ///     on the provided
    ///     <paramref name="Filter.NicMacAddress" />,
    ///     <paramref name="Filter.NicIp" /> and
    ///     <paramref name="Filter.NicIndex" />.
    /// </returns>
    LocalNetworkInterface GetNicForIndex(
        int index,
        AddressFamily addressFamily = AddressFamily.InterNetwork,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the device for a given mac address.
    /// </summary>
    /// <param name="macAddress">
    ///     The mac address used to find the <paramref name="device" />.
    /// </param>
    /// <param name="device">
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="macAddress" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="device" /> is found, false otherwise.
    /// </returns>
    bool TryGetDeviceForMacAddress(
        PhysicalAddress macAddress,
        [NotNullWhen(true)] out LibPcapLiveDevice? device,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the device for a given mac address.
    /// </summary>
    /// <param name="macAddress">
    ///     The mac address used to find the <paramref name="device" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="macAddress" />.
    /// </returns>
    LibPcapLiveDevice GetDeviceForMacAddress(
        PhysicalAddress macAddress,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the device for the provided
    ///     <paramref name="name" />.
    /// </summary>
    /// <param name="name">
    ///     The name used to find the <paramref name="device" />.
    /// </param>
    /// <param name="device">
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="name" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="device" /> is found, false otherwise.
    /// </returns>
    bool TryGetDeviceByName(
        string name,
        [NotNullWhen(true)] out LibPcapLiveDevice? device,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the device for the provided <paramref name="name" />.
    /// </summary>
    /// <param name="name">
    ///     The name used to find the <see cref="LibPcapLiveDevice" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="name" />.
    /// </returns>
    LibPcapLiveDevice GetDeviceByName(
        string name,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Tries to get the device for the provided
    ///     <paramref name="nic" />.
    /// </summary>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> used to find the
    ///     <paramref name="device" />.
    /// </param>
    /// <param name="device">
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="nic" />.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="device" /> is found, false otherwise.
    /// </returns>
    bool TryGetDeviceForNic(
        LocalNetworkInterface nic,
        [NotNullWhen(true)] out LibPcapLiveDevice? device
    );

    /// <summary>
    ///     Returns the device for the provided <paramref name="nic" />.
    /// </summary>
    /// <param name="nic">
    ///     The <see cref="LocalNetworkInterface" /> used to find the
    ///     <see cref="LibPcapLiveDevice" />.
    /// </param>
    /// <returns>
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="nic" />.
    /// </returns>
    LibPcapLiveDevice GetDeviceForNic(LocalNetworkInterface nic);

    /// <summary>
    ///     Tries to get the device for the provided
    ///     <paramref name="targetIpAddress" /> and
    ///     <paramref name="localIpAddress" />.
    /// </summary>
    /// <param name="targetIpAddress">
    ///     The target ip address used to find the
    ///     <paramref name="device" />.
    /// </param>
    /// <param name="localIpAddress">
    ///     The local ip address used to find the <paramref name="device" />.
    /// </param>
    /// <param name="device">
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="targetIpAddress" /> and
    ///     <paramref name="localIpAddress" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     True if the <paramref name="device" /> is found, false otherwise.
    /// </returns>
    bool TryGetDeviceForIp(
        IPAddress targetIpAddress,
        IPAddress localIpAddress,
        [NotNullWhen(true)] out LibPcapLiveDevice? device,
        string? networkNamespace = null
    );

    /// <summary>
    ///     Returns the device for the provided
    ///     <paramref name="targetIpAddress" /> and
    ///     <paramref name="localIpAddress" />.
    /// </summary>
    /// <param name="targetIpAddress">
    ///     The target ip address used to find the
    ///     <see cref="LibPcapLiveDevice" />.
    /// </param>
    /// <param name="localIpAddress">
    ///     The local ip address used to find the
    ///     <see cref="LibPcapLiveDevice" />.
    /// </param>
    /// <param name="networkNamespace">
    ///     The network namespace to search in. If null, the default network
    ///     namespace is used.
    /// </param>
    /// <returns>
    ///     The <see cref="LibPcapLiveDevice" /> found based on the provided
    ///     <paramref name="targetIpAddress" /> and
    ///     <paramref name="localIpAddress" />.
    /// </returns>
    LibPcapLiveDevice GetDeviceForIp(
        IPAddress targetIpAddress,
        IPAddress localIpAddress,
        string? networkNamespace = null
    );
}
