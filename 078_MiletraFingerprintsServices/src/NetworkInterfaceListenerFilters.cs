/*
 * Matches a pcap capture device or a local network interface against a configured list of filter
 * values, picking the comparison from the filter type. An empty list matches any interface and
 * yields the shared empty filter. Otherwise the first entry that matches is returned, and null is
 * returned when no entry matches.
 */
using System.Net.NetworkInformation;
using SharpPcap.LibPcap;
using Miletra.NetworkInterfaces.Model;


namespace Miletra.Fingerprints.Services;

public enum NetworkInterfaceListenerFilterType
{
    /// <summary>
    /// Filter based on the mac address
    /// </summary>
    Mac,
    
    /// <summary>
    /// Filter based on the system interface id (equals to the name on non-windows systems)
    /// </summary>
    SystemInterfaceId,
    
    /// <summary>
    /// Filter based on the name of the interface
    /// </summary>
    Name
}

/// <summary>
/// One configured entry, the string that is compared and a scope id, which is handed back whole to
/// the caller when the entry matches.
/// </summary>
public record NetworkInterfaceListenerFilter(string FilterValue, ulong ScopeId)
{
    /// <summary>
    /// Returned whenever no entries are configured, with an empty value and scope id 0.
    /// </summary>
    public static readonly NetworkInterfaceListenerFilter Empty = new(string.Empty, 0);
}

public record  NetworkInterfaceListenerFilters(NetworkInterfaceListenerFilterType FilterType, ICollection<NetworkInterfaceListenerFilter> FilterScopes)
{
    /// <summary>
    /// On Windows a system interface id matches when it ends the device name, so a value that forms
    /// the tail of a longer name still matches; elsewhere, and for Name, the whole device name must
    /// match. All comparisons ignore case.
    /// </summary>
    internal NetworkInterfaceListenerFilter? Get(ILibPcapLiveDevice pcapLiveDevice) => FilterScopes.IsEmpty()
        ? NetworkInterfaceListenerFilter.Empty
        : FilterType switch
        {
            NetworkInterfaceListenerFilterType.Mac => FilterScopes.FirstOrDefault(f => f.FilterValue.Equals(pcapLiveDevice.Interface.MacAddress.ToString(), StringComparison.OrdinalIgnoreCase)),
            NetworkInterfaceListenerFilterType.SystemInterfaceId when Equals(Environment.OSVersion.Platform, PlatformID.Win32NT) =>
                FilterScopes.FirstOrDefault(f => pcapLiveDevice.Name.EndsWith(f.FilterValue, StringComparison.OrdinalIgnoreCase)),
            NetworkInterfaceListenerFilterType.SystemInterfaceId => FilterScopes.FirstOrDefault(f => pcapLiveDevice.Name.Equals(f.FilterValue, StringComparison.OrdinalIgnoreCase)),
            NetworkInterfaceListenerFilterType.Name => FilterScopes.FirstOrDefault(f => pcapLiveDevice.Name.Equals(f.FilterValue, StringComparison.OrdinalIgnoreCase)),
            _ => null
        };
    
    /// <summary>
    /// An empty Mac value matches only interfaces without a hardware address
    /// (PhysicalAddress.None), while a non-empty one must equal the address text. Name and id
    /// comparisons are exact apart from case on every platform.
    /// </summary>
    internal NetworkInterfaceListenerFilter? Get(LocalNetworkInterface localNetworkInterface) => FilterScopes.IsEmpty()
        ? NetworkInterfaceListenerFilter.Empty
        : FilterType switch
        {
            NetworkInterfaceListenerFilterType.Mac => FilterScopes.FirstOrDefault(f => f.FilterValue.Length == 0 && localNetworkInterface.MacAddress.Equals(PhysicalAddress.None) ||
                                                                                       f.FilterValue.Length > 0 && f.FilterValue.Equals(localNetworkInterface.MacAddress.ToString(), StringComparison.OrdinalIgnoreCase)),
            NetworkInterfaceListenerFilterType.Name => FilterScopes.FirstOrDefault(f => f.FilterValue.Equals(localNetworkInterface.Name, StringComparison.OrdinalIgnoreCase)),
            NetworkInterfaceListenerFilterType.SystemInterfaceId => FilterScopes.FirstOrDefault(f => f.FilterValue.Equals(localNetworkInterface.SystemInterfaceId, StringComparison.OrdinalIgnoreCase)),
            _ => null
        };
}
