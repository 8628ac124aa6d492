/*
 * Maps a VM's configuration block: guest OS full name and id, the name, the version, the uuid and
 * instanceUuid identifiers as strings, and the nested hardware details with CPU, memory and
 * devices.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineConfigInfo {
    [XmlElement("guestFullName")]
    public string GuestFullName { get; set; }

    [XmlElement("guestId")]
    public string GuestId { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("version")]
    public string Version { get; set; }

    [XmlElement("uuid")]
    public string Uuid { get; set; }

    [XmlElement("instanceUuid")]
    public string InstanceUuid { get; set; }

    [XmlElement("hardware")]
    public VirtualHardware Hardware { get; set; }
}
