using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace Miletra.Protocols.Ndp;

/// <summary>
/// Immutable description of one IPv6 neighbor lookup, with optional constraints that pick the local
/// NIC to use.
/// </summary>
public class NdpLookupTarget
{
    private readonly IPAddress ipAddress;
    private readonly IPAddress nicIpAddress;
    private readonly int? nicIndex;
    private readonly string nicName;
    private readonly string networkNamespace;

    /// <summary>
    /// Describes a target device (with some optional additional constraints).
    /// </summary>
    /// <param name="ipAddress">The target device.</param>
    /// <param name="nicIpAddress">When multiple NICs have access to the specified subnet, you may specify the IP address of the NIC to use when sending the ping.</param>
    /// <param name="nicIndex">When multiple NICs have access to the specified subnet, you may specify the index of the NIC to use when sending the ping.</param>
    /// <param name="nicName">When multiple NICs have access to the specified subnet, you may specify the name of the NIC to use when sending the ping.</param>
    /// <param name="networkNamespace">(Linux only) Execute the command in the specified network namespace (using the `ip netns exec`-command on the local system).</param>
    public NdpLookupTarget(IPAddress ipAddress, IPAddress nicIpAddress = null, int? nicIndex = null, string nicName = null, string networkNamespace = null)
    {
        // Null passes this check so that the next statement reports it as ArgumentNullException
        // instead of a family mismatch.
        if (ipAddress != null && ipAddress.AddressFamily != AddressFamily.InterNetworkV6)
        {
            throw new ArgumentException("Only IPv6 addresses are supported", nameof(ipAddress));
        }

        this.ipAddress = ipAddress ?? throw new ArgumentNullException(nameof(ipAddress));
        this.nicIpAddress = nicIpAddress;
        this.nicIndex = nicIndex;
        this.nicName = nicName;
        this.networkNamespace = networkNamespace;
    }

    public IPAddress IpAddress => this.ipAddress;
    public IPAddress NicIpAddress => this.nicIpAddress;
    public int? NicIndex => this.nicIndex;
    public string NicName => this.nicName;
    public string NetworkNamespace => this.networkNamespace;

    /// <summary>
    /// True when any NIC constraint is set; the network namespace is not counted, so it alone never
    /// triggers a NIC search.
    /// </summary>
    internal bool HasNicCriteria() =>
        this.NicIpAddress != null ||
        this.NicIndex != null ||
        !string.IsNullOrWhiteSpace(this.NicName);

    /// <summary>
    /// Only constraints that are set are appended, e.g. "[Address] Device: fe80::1, [NIC-Index]
    /// 3)".
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("[Address] Device: ").Append(this.IpAddress);

        if (this.NicIpAddress != null)
        {
            stringBuilder.Append(", [NIC-Address] ").Append(this.NicIpAddress);
        }

        if (this.NicIndex != null)
        {
            stringBuilder.Append(", [NIC-Index] ").Append(this.NicIndex);
        }

        if (!string.IsNullOrWhiteSpace(this.NicName))
        {
            stringBuilder.Append(", [NIC-Name] ").Append(this.NicName);
        }

        if (!string.IsNullOrWhiteSpace(this.NetworkNamespace))
        {
            stringBuilder.Append(", (Network-Namespace: ").Append(this.NetworkNamespace);
        }

        // The closing parenthesis is always appended, even when the namespace part that opens one
        // is absent.
        stringBuilder.Append(')');

        return stringBuilder.ToString();
    }

    /// <summary>
    /// The address family is fixed to IPv6 so the NIC search matches only interfaces with an IPv6
    /// address, and the target address lets the cache choose a NIC that can reach it.
    /// </summary>
    public NetworkInterfaceCache.NetworkInterfaceFilter ToNetworkInterfaceFilter()
    {
        return new NetworkInterfaceCache.NetworkInterfaceFilter
        {
            NicIp = this.NicIpAddress,
            NicAddressFamily = AddressFamily.InterNetworkV6,
            NicIndex = this.NicIndex,
            NicName = this.NicName,
            NetworkNamespace = this.NetworkNamespace,
            DestinationIpAddress = this.IpAddress
        };
    }
}
