/*
 * Pairs a virtual NIC's device string with its spec, which is null when no spec element is
 * present.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class HostVirtualNic
    {
        [XmlElement("device")]
        public string Device { get; set; }

        [XmlElement("spec")]
        public HostVirtualNicSpec Spec { get; set; }
    }
}
