/*
 * Condensed VM view: a reference to the VM itself plus runtime, configuration and storage
 * summaries. Each is read from its own nested element and is null when absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualMachineSummary {
    [XmlElement("vm")]
    public ManagedObjectReference Vm { get; set; }

    [XmlElement("runtime")]
    public VirtualMachineRuntimeInfo Runtime { get; set; }

    [XmlElement("config")]
    public VirtualMachineConfigSummary Config { get; set; }

    [XmlElement("storage")]
    public VirtualMachineStorageSummary Storage { get; set; }
}
