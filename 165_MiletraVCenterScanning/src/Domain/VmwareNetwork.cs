/*
 * Describes a host network device: its asset id, kind, MAC, addresses, speed and MTU.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VmwareNetwork
{
    public VmwareNetwork()
    {
    }

    public int? AssetId { get; set; }

    public string? Name { get; set; }

    /// <summary>
    /// NetworkType is non-nullable and starts at 0, which is not a defined member until it is
    /// assigned.
    /// </summary>
    public NetworkType NetworkType { get; set; }

    public string? Ipv6Addresses { get; set; }

    public int? Speed { get; set; }

    public int? Mtu { get; set; }

    public string? Mac { get; set; }

    public string? IpAddress { get; set; }

    public string? SubnetMask { get; set; }
}
