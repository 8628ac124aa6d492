// Missing product code (Miletra.Discovery.Common.Converters.JsonConverters), written from 220's ModuleEntityTypeConfiguration
// (IPAddress) and the sensor messages the hub reads as JSON (PhysicalAddress).
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.Discovery.Common.Converters.JsonConverters;

/// <summary>IPAddress as its text form in JSON.</summary>
public class IPAddressJsonConverter : JsonConverter<IPAddress>
{
    public override IPAddress Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        reader.GetString() is { Length: > 0 } text ? IPAddress.Parse(text) : null;

    public override void Write(Utf8JsonWriter writer, IPAddress value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value?.ToString());
}

/// <summary>PhysicalAddress as text in JSON ("00:1A:2B:3C:4D:5E" or "001A2B3C4D5E" read; written with colons).</summary>
public class PhysicalAddressJsonConverter : JsonConverter<System.Net.NetworkInformation.PhysicalAddress>
{
    public override System.Net.NetworkInformation.PhysicalAddress Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        reader.GetString() is { Length: > 0 } text ? System.Net.NetworkInformation.PhysicalAddress.Parse(text.Replace(':', '-')) : null;

    public override void Write(Utf8JsonWriter writer, System.Net.NetworkInformation.PhysicalAddress value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value is null ? null : string.Join(":", value.GetAddressBytes().Select(b => b.ToString("X2"))));
}

/// <summary>IPAddressRange as text in JSON ("begin-end" written; any form TryParse takes read).</summary>
public class IPAddressRangeJsonConverter : JsonConverter<NetTools.IPAddressRange>
{
    public override NetTools.IPAddressRange Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        reader.GetString() is not { Length: > 0 } text ? null
        : NetTools.IPAddressRange.TryParse(text, out var range) ? range : throw new JsonException($"Not an IP address range: {text}");

    public override void Write(Utf8JsonWriter writer, NetTools.IPAddressRange value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value is null ? null : $"{value.Begin}-{value.End}");
}
