using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.IpTools;

/// <summary>
/// JSON converter for NetAddress that handles null/invalid addresses properly and serializes to IP string format.
/// </summary>
public class NetAddressJsonConverter : JsonConverter<NetAddress>
{
    /// <inheritdoc />
    public override NetAddress Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Numbers, objects, arrays and null all become None; Skip consumes nested tokens so the
        // reader stays positioned for the next property.
        if (reader.TokenType != JsonTokenType.String)
        {
            reader.Skip();
            return NetAddress.None; // Invalid address
        }

        // Stack-allocated buffer for values under 128 chars (IPv6 is ~45 chars)
        var span = reader.ValueSpan;

        // Long values go through a heap string so the stackalloc below stays bounded by 128 chars.
        if (span.Length >= 128)
            return NetAddress.TryParse(reader.GetString().AsSpan(), out var address) ? address : NetAddress.None;

        // An empty string maps to None rather than a parse failure.
        if (span.IsEmpty)
            return NetAddress.None;

        // UTF-8 never decodes to more chars than bytes, so a buffer of the byte length is always
        // large enough.
        Span<char> buffer = stackalloc char[reader.ValueSpan.Length];
        var charsWritten = System.Text.Encoding.UTF8.GetChars(span, buffer);
        return NetAddress.TryParse(buffer[..charsWritten], out var result) ? result : NetAddress.None;
    }

    /// <inheritdoc />
    public override void Write(Utf8JsonWriter writer, NetAddress value, JsonSerializerOptions options)
    {
        // 40 chars is smaller than the longest IPv6 text form; if formatting does not fit, null is
        // written instead.
        Span<char> buffer = stackalloc char[40];

        if (value.TryWriteChars(buffer, out var charsWritten))
        {
            writer.WriteStringValue(buffer[..charsWritten]);
        }
        else
        {
            // Invalid addresses, including None, serialize as JSON null, which Read turns back
            // into None.
            writer.WriteNullValue();
        }
    }
}
