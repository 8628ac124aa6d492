/*
 * Wraps the IPv6 addresses of a HostIpConfig in a list that starts empty and gains one entry per
 * ipV6Address element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostIpConfigIpV6AddressConfiguration
{
    [XmlElement("ipV6Address")]
    public List<HostIpConfigIpV6Address> IpV6Address { get; set; } = new();
}
