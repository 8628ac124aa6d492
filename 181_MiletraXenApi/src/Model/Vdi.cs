/*
 * Holds one virtual disk record for JSON binding. Operation lists and maps decode through
 * VdiOperationsConverter and Type through VdiTypeConverter, so unrecognised strings become
 * Unknown. Parent, SnapshotOf and Snapshots point at other Vdi records by reference only.
 */
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

public sealed class Vdi : XenObject
{
    public string? Uuid { get; set; }
    public string? NameLabel { get; set; }
    public string? NameDescription { get; set; }
    public List<VdiOperations> AllowedOperations { get; set; }
    /// <summary>
    /// Values are decoded per entry as VdiOperations; keys stay raw strings.
    /// </summary>
    public Dictionary<string, VdiOperations> CurrentOperations { get; set; }

    [JsonPropertyName("SR")]
    public XenRef<SR>? SR { get; set; }

    [JsonPropertyName("VBDs")]
    public List<XenRef<Vbd>> VBDs { get; set; }

    public List<XenRef<Crashdump>> CrashDumps { get; set; }
    /// <summary>
    /// Both sizes are raw longs with no unit conversion.
    /// </summary>
    public long VirtualSize { get; set; }
    public long PhysicalUtilisation { get; set; }
    public VdiType Type { get; set; }
    public bool Sharable { get; set; }
    public bool ReadOnly { get; set; }
    public Dictionary<string, string> OtherConfig { get; set; }
    public bool StorageLock { get; set; }
    public string? Location { get; set; }
    public bool Managed { get; set; }
    public bool Missing { get; set; }
    public XenRef<Vdi>? Parent { get; set; }
    public Dictionary<string, string> XenstoreData { get; set; }
    public Dictionary<string, string> SmConfig { get; set; }
    public bool IsASnapshot { get; set; }
    public XenRef<Vdi>? SnapshotOf { get; set; }
    public List<XenRef<Vdi>> Snapshots { get; set; }
    public DateTime SnapshotTime { get; set; }
    public string[] Tags { get; set; }
    public bool AllowCaching { get; set; }
    public OnBoot OnBoot { get; set; }
    public XenRef<Pool>? MetadataOfPool { get; set; }
    public bool MetadataLatest { get; set; }
}
