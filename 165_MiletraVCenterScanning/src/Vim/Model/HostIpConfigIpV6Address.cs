/*
 * One IPv6 address string with its prefix length; the length is a plain int and reads as 0 when
 * missing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostIpConfigIpV6Address
{
    [XmlElement("ipAddress")]
    public string IpAddress { get; set; }

    [XmlElement("prefixLength")]
    public int PrefixLength { get; set; }
}
