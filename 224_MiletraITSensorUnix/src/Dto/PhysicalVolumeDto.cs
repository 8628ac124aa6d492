/*
 * Defines the nested JSON shape for physical volume reports: a "report" array of "pv" arrays.
 * Size, free, used and in-use values stay unparsed strings, and lists default to empty.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace Miletra.IT.Sensor.Unix.Dto;

public class PhysicalVolumeDto
{
    [JsonPropertyName("report")]
    public List<PvReport> Reports { get; set; } = [];

}

public sealed class PvReport
{
    [JsonPropertyName("pv")]
    public List<PhysicalVolume> PhysicalVolumes { get; set; } = [];
}

public sealed class PhysicalVolume
{
    [JsonPropertyName("vg_name")]
    public string? VolumeGroupName { get; set; }
    /// <summary>
    /// Name is read from "pv_name".
    /// </summary>
    [JsonPropertyName("pv_name")]
    public string? Name { get; set; }
    [JsonPropertyName("pv_uuid")]
    public string? Uuid { get; set; }
    [JsonPropertyName("pv_size")]
    public string? Size { get; set; }
    [JsonPropertyName("pv_free")]
    public string? Free { get; set; }
    [JsonPropertyName("pv_used")]
    public string? Used { get; set; }
    /// <summary>
    /// InUse stays a string and is not turned into a boolean.
    /// </summary>
    [JsonPropertyName("pv_in_use")]
    public string? InUse { get; set; }
}
