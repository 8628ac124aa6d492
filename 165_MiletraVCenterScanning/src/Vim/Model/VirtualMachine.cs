/*
 * Managed-entity view of a virtual machine whose config, runtime, guest, summary and snapshot
 * elements map to nested objects. The constructor only passes the client and the object reference
 * to ManagedEntity. The five properties are filled from the matching XML elements.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachine : ManagedEntity {

    public VirtualMachine(IVimClient client, ManagedObjectReference moRef) : base(client, moRef) {}

    [XmlElement("config")]
    public VirtualMachineConfigInfo Config { get; set; }

    [XmlElement("runtime")]
    public VirtualMachineRuntimeInfo Runtime { get; set; }

    [XmlElement("guest")]
    public GuestInfo Guest { get; set; }

    [XmlElement("summary")]
    public VirtualMachineSummary Summary { get; set; }

    [XmlElement("snapshot")]
    public VirtualMachineSnapshotInfo Snapshot { get; set; }
}
