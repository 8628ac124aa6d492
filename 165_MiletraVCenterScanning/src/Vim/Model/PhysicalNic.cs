/*
 * Describes a physical NIC by device string, MAC, link speed and spec; the two nested objects are
 * null when their elements are absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class PhysicalNic
    {
        [XmlElement("linkSpeed")]
        public PhysicalNicLinkInfo LinkSpeed { get; set; }

        [XmlElement("spec")]
        public PhysicalNicSpec Spec { get; set; }

        [XmlElement("device")]
        public string Device { get; set; }

        [XmlElement("mac")]
        public string Mac { get; set; }
    }
}
