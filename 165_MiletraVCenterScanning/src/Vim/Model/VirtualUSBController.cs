/*
 * USB controller with nullable autoConnectDevices and ehciEnabled flags, so an absent element
 * stays null instead of reading as false.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualUSBController : VirtualController {
    [XmlElement("autoConnectDevices")]
    public bool? AutoConnectDevices { get; set; }

    [XmlElement("ehciEnabled")]
    public bool? EhciEnabled { get; set; }
}
