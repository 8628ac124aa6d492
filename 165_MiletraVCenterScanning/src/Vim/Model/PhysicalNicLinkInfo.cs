/*
 * Holds the speedMb value as an int, so a missing element leaves 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class PhysicalNicLinkInfo
    {
        [XmlElement("speedMb")]
        public int SpeedMb { get; set; }
    }
}
