using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.IpTools;

/// <summary>
/// JSON converter for NetAddressRange that serializes to human-readable strings
/// (e.g., "192.168.1.0/24", "192.168.1.1", or "192.168.1.1 - 192.168.1.10").
/// </summary>
public class NetAddressRangeJsonConverter : JsonConverter<NetAddressRange>
{
    /// <inheritdoc />
    public override NetAddressRange Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // JSON null maps to None, matching what Write emits for invalid ranges.
        if (reader.TokenType == JsonTokenType.Null)
            return NetAddressRange.None;

        // Unlike the address converter, a non-string token throws instead of becoming None.
        if (reader.TokenType != JsonTokenType.String)
            throw new JsonException("Expected string value for NetAddressRange.");

        var stringValue = reader.GetString();
        // An empty string is accepted as None, the same as null.
        if (string.IsNullOrEmpty(stringValue))
            return NetAddressRange.None;

        // NetAddressRange.TryParse handles CIDR (192.168.1.0/24), ranges (192.168.1.1 - 192.168.1.10),
        // and single IPs (192.168.1.1). This matches the format produced by ToString().
        if (!NetAddressRange.TryParse(stringValue.AsSpan(), out var result))
            throw new JsonException($"Invalid NetAddressRange format: '{stringValue}'. Expected CIDR (e.g., '192.168.1.0/24'), range (e.g., '192.168.1.10 - 192.168.1.50'), or single IP (e.g., '192.168.1.1').");

        return result;
    }

    /// <inheritdoc />
    public override void Write(Utf8JsonWriter writer, NetAddressRange value, JsonSerializerOptions options)
    {
        if (!value.IsValid)
        {
            // Invalid ranges, including None, are written as null so they round-trip through Read.
            writer.WriteNullValue();
            return;
        }

        // Use ToString() which produces the human-readable format with optimal buffer size
        // for both IPv4 and IPv6 ranges: " - " or "/"
        writer.WriteStringValue(value.ToString());
    }
}
