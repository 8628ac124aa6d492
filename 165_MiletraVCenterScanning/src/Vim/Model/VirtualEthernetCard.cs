/*
 * Base vim25 network device holding the macAddress element. XmlInclude registers five subtypes, so
 * an xsi:type naming any of them deserializes into that subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualVmxnet))]
[XmlInclude(typeof(VirtualSriovEthernetCard))]
[XmlInclude(typeof(VirtualE1000e))]
[XmlInclude(typeof(VirtualE1000))]
[XmlInclude(typeof(VirtualPCNet32))]
[Serializable]
public class VirtualEthernetCard : VirtualDevice {
    [XmlElement("macAddress")]
    public string MacAddress { get; set; }
}
