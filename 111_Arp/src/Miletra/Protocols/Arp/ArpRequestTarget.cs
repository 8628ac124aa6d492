/*
 * Describes one IPv4 ARP lookup, made of a destination plus optional NIC selectors and a network
 * namespace, and converts it into the filters other components use. ArpLookupTarget validates and
 * stores the values. ToArpFilter yields only the NIC-selecting part, while ToCacheFilter builds a
 * NetworkInterfaceFilter for the interface cache that is fixed to IPv4 and carries the
 * destination. ArpNetworkInterfaceFilter can also be turned into a cache filter together with a
 * separately supplied destination and namespace.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Miletra.NetworkInterfaceCache;

namespace Miletra.Protocols.Arp;

public class ArpLookupTarget
{
    private readonly IPAddress _destinationIpAddress;
    private readonly IPAddress? _nicIpAddress;
    private readonly int? _nicIndex;
    private readonly string? _nicName;
    private readonly string? _networkNamespace;

    public ArpLookupTarget(IPAddress ipAddress, IPAddress? nicIpAddress = default, int? nicIndex = default,
        string? nicName = default, string? networkNamespace = default)
    {
        // Both addresses must be IPv4; the NIC address is only checked when one is given.
        if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
            throw new ArgumentException("only IPv4 is supported", nameof(ipAddress));

        if (nicIpAddress != null && nicIpAddress.AddressFamily != AddressFamily.InterNetwork)
            throw new ArgumentException("only IPv4 is supported", nameof(nicIpAddress));

        _destinationIpAddress = ipAddress ?? throw new ArgumentNullException(nameof(ipAddress));
        _nicIpAddress = nicIpAddress;
        _nicIndex = nicIndex;
        _nicName = nicName;
        _networkNamespace = networkNamespace;
    }

    public IPAddress IpAddress => _destinationIpAddress;
    public IPAddress? NicIpAddress => _nicIpAddress;
    public int? NicIndex => _nicIndex;
    public string? NicName => _nicName;
    public string? NetworkNamespace => _networkNamespace;

    /// <summary>
    /// Appends only the optional fields that are set; blank or whitespace-only names and namespaces
    /// are left out.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder("(ArpLookupTarget");
        builder.Append("IpAddress=").Append(IpAddress);

        if (NicIpAddress != null)
            builder.Append(", NicIpAddress=").Append(NicIpAddress);

        if (NicIndex.HasValue)
            builder.Append(", NicIndex=").Append(NicIndex);

        if (!string.IsNullOrWhiteSpace(NicName))
            builder.Append(", NicName=").Append(NicName);

        if (!string.IsNullOrWhiteSpace(NetworkNamespace))
            builder.Append(", NetworkNamespace=").Append(NetworkNamespace);

        builder.Append(')');

        return builder.ToString();
    }

    /// <summary>
    /// Returns null when none of the three NIC selectors is set, so callers can tell an
    /// unconstrained lookup from a constrained one; a network namespace alone does not produce a
    /// filter.
    /// </summary>
    internal ArpNetworkInterfaceFilter? ToArpFilter()
    {
        if (!NicIndex.HasValue && NicName == default && NicIpAddress == default)
            return default;

        return new ArpNetworkInterfaceFilter
        {
            NicIndex = NicIndex,
            NicName = NicName,
            NicIpAddress = NicIpAddress,
        };
    }

    /// <summary>
    /// Unlike ToArpFilter, this always returns a filter, fixed to IPv4 and including the
    /// destination, so the cache can pick an interface even when no NIC selector was given.
    /// </summary>
    internal NetworkInterfaceFilter ToCacheFilter()
    {
        return new NetworkInterfaceFilter
        {
            NicIp = NicIpAddress,
            NicAddressFamily = AddressFamily.InterNetwork,
            NicIndex = NicIndex,
            NicName = NicName,
            NetworkNamespace = NetworkNamespace,
            DestinationIpAddress = IpAddress
        };
    }
}

/// <summary>
/// Mutable set of NIC selectors; any combination of them may be null.
/// </summary>
public class ArpNetworkInterfaceFilter
{
    public IPAddress? NicIpAddress { get; set; }

    public int? NicIndex { get; set; }

    public string? NicName { get; set; }

    /// <summary>
    /// Prints only NicIpAddress and NicIndex, with a comma between them when both are present.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder("(ArpNetworkInterfaceFilter").Append('(');


        if (NicIpAddress != null)
            builder.Append("NicIpAddress=").Append(NicIpAddress);
        if (NicIndex != null)
        {
            if (NicIpAddress != null)
                builder.Append(',');
            builder.Append("NicIndex=").Append(NicIndex);
        }

        builder.Append(')');

        return builder.ToString();
    }

    /// <summary>
    /// Yields null only when the options, destination and namespace are all null; otherwise the NIC
    /// fields come from the options (null when no options are passed) and the address family is
    /// fixed to IPv4.
    /// </summary>
    internal static NetworkInterfaceFilter? ToCacheFilter(ArpNetworkInterfaceFilter? arpNicOptions,
        IPAddress? destIp, string? networkNameSpace)
    {
        if (arpNicOptions == null && destIp == null && networkNameSpace == null)
            return default;

        return new NetworkInterfaceFilter
        {
            NicIp = arpNicOptions?.NicIpAddress,
            NicAddressFamily = AddressFamily.InterNetwork,
            NicIndex = arpNicOptions?.NicIndex,
            NicName = arpNicOptions?.NicName,
            NetworkNamespace = networkNameSpace,
            DestinationIpAddress = destIp
        };
    }
}
