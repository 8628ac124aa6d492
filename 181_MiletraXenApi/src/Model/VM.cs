/*
 * Holds one VM record as plain settable properties for JSON binding, with no logic of its own. The
 * attributes fix wire names with mixed case such as VCPUs_max, since JsonPropertyName overrides
 * any naming policy; other names come from the serializer options in use. PowerState decodes
 * through VmPowerStateConverter, so an unrecognised state reads as Unknown.
 */
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

public sealed class VM : XenObject
{
    public string? Uuid { get; set; }
    public string? NameLabel { get; set; }
    public string? NameDescription { get; set; }
    public bool IsATemplate { get; set; }
    public bool IsControlDomain { get; set; }
    public bool IsASnapshot { get; set; }
    /// <summary>
    /// Matching uses capitalised names and is case-sensitive, so "running" reads as Unknown.
    /// </summary>
    public VmPowerState PowerState { get; set; }
    public OnCrashBehaviour ActionsAfterCrash { get; set; }
    public OnNormalExit ActionsAfterReboot { get; set; }
    public OnNormalExit ActionsAfterShutdown { get; set; }
    /// <summary>
    /// Memory values are raw longs; nothing here converts units or checks the static and dynamic
    /// limits against each other.
    /// </summary>
    public long MemoryStaticMax { get; set; }
    public long MemoryStaticMin { get; set; }
    public long MemoryDynamicMax { get; set; }
    public long MemoryDynamicMin { get; set; }
    public long MemoryOverhead { get; set; }
    public long MemoryTarget { get; set; }

    [JsonPropertyName("VCPUs_max")]
    public long VCPUsMax { get; set; }

    [JsonPropertyName("HVM_boot_policy")]
    public string? HVMBootPolicy { get; set; }

    /// <summary>
    /// The only floating-point field in the record.
    /// </summary>
    [JsonPropertyName("HVM_shadow_multiplier")]
    public double HVMShadowMultiplier { get; set; }

    [JsonPropertyName("PCI_bus")]
    public string? PCIBus { get; set; }

    [JsonPropertyName("PV_args")]
    public string? PVArgs { get; set; }

    [JsonPropertyName("PV_bootloader")]
    public string? PVBootloader { get; set; }

    [JsonPropertyName("PV_bootloader_args")]
    public string? PVBootloaderArgs { get; set; }

    [JsonPropertyName("PV_kernel")]
    public string? PVKernel { get; set; }

    [JsonPropertyName("PV_legacy_args")]
    public string? PVLegacyArgs { get; set; }

    [JsonPropertyName("PV_ramdisk")]
    public string? PVRamDisk { get; set; }

    public bool HaAlwaysRun { get; set; }
    public string? HaRestartPriority { get; set; }
    public long HardwarePlatformVersion { get; set; }

    /// <summary>
    /// Entries are references only, not the linked VIF and VBD records.
    /// </summary>
    [JsonPropertyName("VIFs")]
    public List<XenRef<Vif>> VIFs { get; set; }

    [JsonPropertyName("VBDs")]
    public List<XenRef<Vbd>> VBDs { get; set; }

    public string? LastBootedRecord { get; set; }
    public Dictionary<string, string> BiosStrings { get; set; }

    [JsonPropertyName("HVM_boot_params")]
    public Dictionary<string, string> HVMBootParams { get; set; }

    [JsonPropertyName("last_boot_CPU_flags")]
    public Dictionary<string, string> LastBootCPUFlags { get; set; }

    public Dictionary<string, string> OtherConfig { get; set; }
    public Dictionary<string, string> Platform { get; set; }
    /// <summary>
    /// Order and the two delays are plain longs with no range check.
    /// </summary>
    public long Order { get; set; }
    public long ShutdownDelay { get; set; }
    public long StartDelay { get; set; }
    public Dictionary<string, string> XenstoreData { get; set; }
    public long UserVersion { get; set; }
    public long Version { get; set; }
    public string[] Tags { get; set; }
    /// <summary>
    /// Nullable so a missing link can be null.
    /// </summary>
    public XenRef<Host>? ResidentOn { get; set; }
    public XenRef<Host>? Affinity { get; set; }
    public XenRef<VMMetrics>? Metrics { get; set; }
    public XenRef<VMGuestMetrics>? GuestMetrics { get; set; }
}
