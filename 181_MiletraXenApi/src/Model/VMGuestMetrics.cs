/*
 * Holds a guest-metrics record: string maps for OS version, driver version, memory, disks,
 * networks and other data, plus two flags and a last-update time.
 */
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

public sealed class VMGuestMetrics : XenObject
{
    public string? Uuid { get; set; }
    public Dictionary<string, string> OsVersion { get; set; }

    /// <summary>
    /// The attributes fix the PV_ wire names exactly.
    /// </summary>
    [JsonPropertyName("PV_drivers_version")]
    public Dictionary<string, string> PvDriversVersion { get; set; }

    [JsonPropertyName("PV_drivers_up_to_date")]
    public bool PvDriversUpToDate { get; set; }

    public Dictionary<string, string> Memory { get; set; }
    public Dictionary<string, string> Disks { get; set; }
    public Dictionary<string, string> Networks { get; set; }
    public Dictionary<string, string> Other { get; set; }
    public DateTime LastUpdated { get; set; }
    public Dictionary<string, string> OtherConfig { get; set; }
    public bool Live { get; set; }
}
