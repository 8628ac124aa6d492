/*
 * Host network setup: DNS and routing configuration, physical NICs, virtual NICs and console
 * virtual NICs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostNetworkInfo
{
    [XmlElement("dnsConfig")]
    public HostDnsConfig DnsConfig { get; set; }

    [XmlElement("ipRouteConfig")]
    public HostIpRouteConfig IpRouteConfig { get; set; }

    /// <summary>
    /// The three NIC lists start empty, and each gains one item per repeated pnic, vnic or
    /// consoleVnic element.
    /// </summary>
    [XmlElement("pnic")]
    public List<PhysicalNic> Pnic { get; set; } = new();

    [XmlElement("vnic")]
    public List<HostVirtualNic> Vnic { get; set; } = new();

    [XmlElement("consoleVnic")]
    public List<HostVirtualNic> ConsoleVnic { get; set; } = new();
}
