/*
 * Converter for bool that reads native JSON booleans and otherwise reads a string token,
 * lowercased and trimmed, matching "1", "yes", "y" or "true" and their negatives; it writes plain
 * JSON booleans.
 */
using System.Text.Json;

namespace Miletra.IT.Sensor.Unix.JsonConverters;

public class BooleanJsonConverter : System.Text.Json.Serialization.JsonConverter<bool>
{
    public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        try
        {
            return reader.GetBoolean();
        }
        catch (InvalidOperationException)
        {
            var value = reader.GetString().ToLower().Trim();
            switch (value)
            {
                case "1" or "yes" or "y" or "true":
                    return true;
                case "0" or "no" or "n" or "false":
                    return false;
            }
        }

        // Any other string, such as "maybe", falls through to false instead of raising an error.
        return false;
    }

    public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options)
    {
        writer.WriteBooleanValue(value);
    }
}
