/*
 * One guest network adapter: network name, MAC address, connection flag, and its DNS and IP
 * configuration objects.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class GuestNicInfo
{
    [XmlElement("network")]
    public string Network { get; set; }

    [XmlElement("macAddress")]
    public string MacAddress { get; set; }

    /// <summary>
    /// Non-nullable, so a missing connected element reads as false.
    /// </summary>
    [XmlElement("connected")]
    public bool Connected { get; set; }

    [XmlElement("dnsConfig")]
    public NetDnsConfigInfo DnsConfig { get; set; }

    [XmlElement("ipConfig")]
    public NetIpConfigInfo IpConfig { get; set; }
}
