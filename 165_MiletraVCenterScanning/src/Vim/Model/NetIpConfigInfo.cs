/*
 * Combines DHCP settings with the list of configured addresses; each repeated ipAddress element
 * becomes one NetIpConfigInfoIpAddress, and with none the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class NetIpConfigInfo
    {
        [XmlElement("dhcp")]
        public NetDhcpConfigInfo Dhcp { get; set; }

        [XmlElement("ipAddress")]
        public List<NetIpConfigInfoIpAddress> IpAddress { get; set; } = [];
    }
}
