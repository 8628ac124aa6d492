/*
 * Defines the nested JSON shape for logical volume reports: a "report" array whose entries each
 * hold an "lv" array of volumes. Every volume value, including size and kernel numbers, stays a
 * raw string, so any parsing is left to consumers.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.IT.Sensor.Unix.Dto;

public class LogicalVolumeDto
{
    [JsonPropertyName("report")]
    public List<LvReport> Reports { get; set; } = [];

}

public sealed class LvReport
{
    [JsonPropertyName("lv")]
    public List<LogicalVolume> LogicalVolumes { get; set; } = [];
}

public sealed class LogicalVolume
{
    [JsonPropertyName("vg_name")]
    public string? VolumeGroupName { get; set; }
    /// <summary>
    /// Name is read from the "lv_path" key, so it holds the volume's path.
    /// </summary>
    [JsonPropertyName("lv_path")]
    public string? Name { get; set; }
    [JsonPropertyName("lv_uuid")]
    public string? Uuid { get; set; }
    [JsonPropertyName("lv_dm_path")]
    public string? DeviceMapperPath { get; set; }
    [JsonPropertyName("lv_size")]
    public string? Size { get; set; }
    [JsonPropertyName("lv_kernel_major")]
    public string? KernelMajor { get; set; }
    [JsonPropertyName("lv_kernel_minor")]
    public string? KernelMinor { get; set; }
    /// <summary>
    /// CreationTime keeps the raw "lv_time" text without parsing it.
    /// </summary>
    [JsonPropertyName("lv_time")]
    public string? CreationTime { get; set; }
}
