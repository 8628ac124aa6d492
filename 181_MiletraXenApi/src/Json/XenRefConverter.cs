/*
 * Converts XenRef<T> to and from its opaque ref string, both as a value and as a dictionary key.
 * As a value, null or empty text reads as a null reference and a null reference writes JSON null;
 * as a key, the text is always wrapped, even when empty.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

sealed class XenRefConverter<T> : JsonConverter<XenRef<T>>
{
    public override XenRef<T>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        return string.IsNullOrEmpty(value) ? null : new XenRef<T>(value);
    }

    public override void Write(Utf8JsonWriter writer, XenRef<T>? value, JsonSerializerOptions options)
        => writer.WriteStringValue(value?.OpaqueRef);

    public override XenRef<T> ReadAsPropertyName(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => new(reader.GetString()!);

    public override void WriteAsPropertyName(Utf8JsonWriter writer, XenRef<T> value, JsonSerializerOptions options)
        => writer.WritePropertyName(value.OpaqueRef);
}
