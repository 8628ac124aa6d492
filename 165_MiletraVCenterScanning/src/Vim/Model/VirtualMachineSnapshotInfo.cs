/*
 * Snapshot data of a VM. Each rootSnapshotList element becomes one tree entry, and a reply with
 * none leaves the list empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineSnapshotInfo {
    [XmlElement("rootSnapshotList")]
    public List<VirtualMachineSnapshotTree> RootSnapshotList { get; set; } = [];
}
