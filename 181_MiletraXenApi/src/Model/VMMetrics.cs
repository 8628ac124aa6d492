/*
 * Holds a VM metrics record: memory and VCPU counts, per-VCPU maps, state strings and three
 * timestamps.
 */
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

public sealed class VMMetrics : XenObject
{
    public string? Uuid { get; set; }
    public long MemoryActual { get; set; }

    [JsonPropertyName("VCPUs_number")]
    public long VCPUsNumber { get; set; }

    /// <summary>
    /// JSON object keys arrive as text and System.Text.Json parses them into long keys, so a
    /// non-numeric key fails to bind.
    /// </summary>
    [JsonPropertyName("VCPUs_utilisation")]
    public Dictionary<long, double> VCPUsUtilisation { get; set; }

    [JsonPropertyName("VCPUs_CPU")]
    public Dictionary<long, long> VCPUsCPU { get; set; }

    [JsonPropertyName("VCPUs_params")]
    public Dictionary<string, string> VCPUsParams { get; set; }

    [JsonPropertyName("VCPUs_flags")]
    public Dictionary<long, string[]> VCPUsFlags { get; set; }

    public string[] State { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime InstallTime { get; set; }
    public DateTime LastUpdated { get; set; }
    public Dictionary<string, string> OtherConfig { get; set; }
}
