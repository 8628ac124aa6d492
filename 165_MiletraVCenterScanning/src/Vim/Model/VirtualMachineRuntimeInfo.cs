/*
 * Runtime state of a VM: a reference to its host, its power state and its boot time. The last two
 * are nullable, so absent elements stay null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineRuntimeInfo {
    [XmlElement("host")]
    public ManagedObjectReference Host { get; set; }

    [XmlElement("powerState")]
    public VirtualMachinePowerState? PowerState { get; set; }

    [XmlElement("bootTime")]
    public DateTime? BootTime { get; set; }
}
