/*
 * Host DNS settings: whether DHCP is used, the host and domain names, and the server addresses.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostDnsConfig
{
    [XmlElement("dhcp")]
    public bool Dhcp { get; set; }

    [XmlElement("hostName")]
    public string HostName { get; set; }

    [XmlElement("domainName")]
    public string DomainName { get; set; }

    /// <summary>
    /// Each address element becomes one entry; the list is empty, not null, when none arrive.
    /// </summary>
    [XmlElement("address")]
    public List<string> Address { get; set; } = new();
}
