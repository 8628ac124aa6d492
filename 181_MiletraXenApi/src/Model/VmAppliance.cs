/*
 * Holds a VM appliance record: names, allowed and current operations decoded via
 * VmApplianceOperationConverter, and references to VM records.
 */
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

public sealed class VMAppliance : XenObject
{
    public string? Uuid { get; set; }
    public string? NameLabel { get; set; }
    public string? NameDescription { get; set; }
    public List<VmApplianceOperation> AllowedOperations { get; set; }
    public Dictionary<string, VmApplianceOperation> CurrentOperations { get; set; }

    [JsonPropertyName("VMs")]
    public List<XenRef<VM>> VMs { get; set; }
}
