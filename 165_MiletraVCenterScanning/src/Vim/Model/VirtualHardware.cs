/*
 * Maps a VM's hardware block: CPU count, memory in megabytes, and one list entry per device
 * element. The two numbers read as 0 when their elements are missing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualHardware {
    [XmlElement("numCPU")]
    public int NumCPU { get; set; }

    [XmlElement("memoryMB")]
    public int MemoryMB { get; set; }

    [XmlElement("device")]
    public List<VirtualDevice> Device { get; set; } = [];
}
