/*
 * Summary counts for memory, network cards and virtual disks. Each is nullable, so an absent
 * element stays null instead of reading as 0.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineConfigSummary {
    [XmlElement("memorySizeMB")]
    public int? MemorySizeMB { get; set; }

    [XmlElement("numEthernetCards")]
    public int? NumEthernetCards { get; set; }

    [XmlElement("numVirtualDisks")]
    public int? NumVirtualDisks { get; set; }
}
