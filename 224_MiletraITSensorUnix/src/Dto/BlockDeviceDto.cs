/*
 * Defines the JSON shapes for a block device listing: a top-level "blockdevices" array of devices,
 * with properties mapped by explicit key names. Size and hotplug are read through custom
 * converters, and the other fields stay nullable strings.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.IT.Sensor.Unix.JsonConverters;

namespace Miletra.IT.Sensor.Unix.Dto;

public class BlockDeviceDto
{
    /// <summary>
    /// Starts as an empty list, so JSON without this key gives an empty collection instead of null.
    /// </summary>
    [JsonPropertyName("blockdevices")]
    public List<BlockDevice> BlockDevices { get; set; } = [];
}

public sealed class BlockDevice
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("size")]
    [JsonConverter(typeof(LongJsonConverter))]
    public long Size { get; set; }
    [JsonPropertyName("state")]
    public string? State { get; set; }
    [JsonPropertyName("hctl")]
    public string? Hctl { get; set; }
    [JsonPropertyName("maj:min")]
    public string? MajMin { get; set; }
    [JsonPropertyName("hotplug")]
    [JsonConverter(typeof(BooleanJsonConverter))]
    public bool Hotplug { get; set; }
    [JsonPropertyName("model")]
    public string? Model { get; set; }
    [JsonPropertyName("serial")]
    public string? Serial { get; set; }
    [JsonPropertyName("vendor")]
    public string? Vendor { get; set; }
    [JsonPropertyName("rev")]
    public string? Rev { get; set; }
    [JsonPropertyName("type")]
    public string? Type { get; set; }
}
