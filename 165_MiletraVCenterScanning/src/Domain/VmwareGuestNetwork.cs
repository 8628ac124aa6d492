/*
 * Describes a guest VM's network adapter: its name, MAC, addresses, DNS, domain, DHCP flags for
 * IPv4 and IPv6, and connection state. Each value is nullable, and the addresses are kept as
 * strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VmwareGuestNetwork
{
    public string? Name { get; set; }

    public string? DnsAddresses { get; set; }

    public string? DomainName { get; set; }

    public bool? Ipv4DhcpEnabled { get; set; }

    public bool? Ipv6DhcpEnabled { get; set; }

    public string? Ipv6Addresses { get; set; }

    public bool? IsConnected { get; set; }

    public string? Mac { get; set; }

    public string? IpAddress { get; set; }

    public string? SubnetMask { get; set; }
}
