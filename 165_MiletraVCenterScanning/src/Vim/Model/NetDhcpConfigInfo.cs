/*
 * Holds DHCP options separately for IPv6 and IPv4; each side is null when its element is missing,
 * which differs from a present element whose enable is false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class NetDhcpConfigInfo
    {
        [XmlElement("ipv6")]
        public NetDhcpConfigInfoDhcpOptions Ipv6 { get; set; }

        [XmlElement("ipv4")]
        public NetDhcpConfigInfoDhcpOptions Ipv4 { get; set; }
    }
}
