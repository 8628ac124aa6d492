/*
 * Storage figure for a VM: the unshared element as a 64-bit value, which is 0 when the element is
 * absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineStorageSummary {
    [XmlElement("unshared")]
    public long Unshared { get; set; }
}
