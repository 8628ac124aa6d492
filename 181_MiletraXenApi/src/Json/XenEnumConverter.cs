/*
 * Base for enum converters that map wire strings to members: Read turns each '-' into '_' before
 * calling the subclass Parse, so a hyphenated name reads like its underscored form, and Write
 * emits the string from Format.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class XenEnumConverter<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
{
    private protected XenEnumConverter()
    {
    }

    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => Parse(reader.GetString()?.Replace('-', '_'));

    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options)
        => writer.WriteStringValue(Format(value));

    protected abstract TEnum Parse(string? value);
    protected abstract string Format(TEnum value);
}
