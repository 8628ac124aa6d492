/*
 * Defines the JSON shape of one volume group report: a "vg" array of groups whose values all stay
 * raw strings.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.IT.Sensor.Unix.Dto;

public sealed class VgReport
{
    [JsonPropertyName("vg")]
    public List<VolumeGroup> VolumeGroups { get; set; } = [];
}

public sealed class VolumeGroup
{
    [JsonPropertyName("vg_name")]
    public string? Name { get; set; }
    [JsonPropertyName("vg_uuid")]
    public string? Uuid { get; set; }
    [JsonPropertyName("vg_size")]
    public string? Size { get; set; }
    [JsonPropertyName("vg_free")]
    public string? Free { get; set; }
    /// <summary>
    /// Access is read from the "vg_permissions" key.
    /// </summary>
    [JsonPropertyName("vg_permissions")]
    public string? Access { get; set; }
    /// <summary>
    /// Status is read from "vg_extendable", so it holds that key's raw value.
    /// </summary>
    [JsonPropertyName("vg_extendable")]
    public string? Status { get; set; }
    [JsonPropertyName("vg_fmt")]
    public string? Format { get; set; }
}
