/*
 * Holds a device's label and summary strings; both stay null when their elements are absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class VirtualDeviceInfo
    {
        [XmlElement("label")]
        public string Label { get; set; }

        [XmlElement("summary")]
        public string Summary { get; set; }
    }
}
