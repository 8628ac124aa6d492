/*
 * Converter for long that reads JSON numbers directly and, for a string token, parses the text.
 */
using System.Text.Json;

namespace Miletra.IT.Sensor.Unix.JsonConverters;

public class LongJsonConverter : System.Text.Json.Serialization.JsonConverter<long>
{
    public override long Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        try
        {
            return reader.GetInt64();
        }
        catch (InvalidOperationException)
        {
            long longValue;
            // TryParse leaves 0 when it fails, so a string like "n/a" reads as 0 instead of
            // raising an error.
            _ = long.TryParse(reader.GetString(), out longValue);
            return longValue;
        }
    }

    public override void Write(Utf8JsonWriter writer, long value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value);
    }
}
