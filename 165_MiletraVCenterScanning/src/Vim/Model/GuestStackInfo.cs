/*
 * One guest IP stack, of which only the DNS configuration is mapped; XmlSerializer skips any other
 * child elements.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class GuestStackInfo
{
    [XmlElement("dnsConfig")]
    public NetDnsConfigInfo DnsConfig { get; set; }
}
