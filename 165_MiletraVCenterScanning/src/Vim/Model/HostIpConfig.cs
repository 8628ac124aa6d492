/*
 * An IPv4 address and subnet mask kept as strings, plus an IPv6 configuration object that stays
 * null when absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostIpConfig
{
    [XmlElement("ipAddress")]
    public string IpAddress { get; set; }

    [XmlElement("subnetMask")]
    public string SubnetMask { get; set; }

    [XmlElement("ipV6Config")]
    public HostIpConfigIpV6AddressConfiguration IpV6Config { get; set; }
}
