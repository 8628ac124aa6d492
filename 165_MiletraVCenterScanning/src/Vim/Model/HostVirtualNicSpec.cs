/*
 * Holds a virtual NIC's IP configuration, MAC string and MTU.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class HostVirtualNicSpec
    {
        [XmlElement("ip")]
        public HostIpConfig Ip { get; set; }

        [XmlElement("mac")]
        public string Mac { get; set; }

        /// <summary>
        /// Nullable, so a missing mtu element leaves null rather than 0.
        /// </summary>
        [XmlElement("mtu")]
        public int? Mtu { get; set; }
    }
}
