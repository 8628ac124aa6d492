/*
 * One snapshot node: a reference to the snapshot object, its name and a nullable creation time. No
 * child list is declared, so nested snapshots are not read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineSnapshotTree {
    [XmlElement("snapshot")]
    public ManagedObjectReference Snapshot { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("createTime")]
    public DateTime? CreateTime { get; set; }
}
