/*
 * Holds a DNS host name, a domain name and a list of address strings, where each ipAddress element
 * adds one string and none leaves the list empty.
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
    public class NetDnsConfigInfo
    {
        [XmlElement("hostName")]
        public string HostName { get; set; }

        [XmlElement("ipAddress")]
        public List<string> IpAddress { get; set; } = [];

        [XmlElement("domainName")]
        public string DomainName { get; set; }
    }
}
