/*
 * Holds only the IP configuration of a physical NIC, which is null when no ip element is present.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class PhysicalNicSpec
    {
        [XmlElement("ip")]
        public HostIpConfig Ip { get; set; }
    }
}
