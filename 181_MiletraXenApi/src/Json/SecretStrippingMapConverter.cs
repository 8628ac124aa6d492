/*
 * Converts string-to-string JSON maps while keeping credentials out of them in both directions.
 * Read and Write apply the same two rules: a key containing "password" or "secret" drops the whole
 * entry, and every surviving value passes through RedactInlineCredentials, which masks credential
 * options inside comma-separated name=value strings. Because reading and writing filter alike,
 * such entries cannot survive a round trip.
 */
using System.ComponentModel;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SecretStrippingMapConverter : JsonConverter<Dictionary<string, string>>
{
    private const string Redacted = "***";

    public override Dictionary<string, string> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
            throw new JsonException($"Expected a map, found {reader.TokenType}.");

        var result = new Dictionary<string, string>();
        // The reader starts on StartObject; each pass reads a property name, then one Read moves
        // to its value. Duplicate keys keep the last value.
        while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
        {
            var key = reader.GetString()!;
            reader.Read();
            // Skip discards the value whole, even an object or array; other values go to
            // GetString, so they must be JSON strings or null.
            if (IsCredential(key))
                reader.Skip();
            else
                result[key] = RedactInlineCredentials(reader.GetString());
        }
        return result;
    }

    public override void Write(Utf8JsonWriter writer, Dictionary<string, string> value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        foreach (var (key, val) in value)
            if (!IsCredential(key))
                writer.WriteString(key, RedactInlineCredentials(val));
        writer.WriteEndObject();
    }

    private static bool IsCredential(string key)
        => key.Contains("password", StringComparison.OrdinalIgnoreCase)
        || key.Contains("secret", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Stricter than IsCredential: "secret" and "pass" must match the whole option name, so
    /// "passive=1" is kept, while any name containing "password" is masked.
    /// </summary>
    private static bool IsInlineCredential(string option)
        => option.Equals("secret", StringComparison.OrdinalIgnoreCase)
        || option.Equals("pass", StringComparison.OrdinalIgnoreCase)
        || option.Contains("password", StringComparison.OrdinalIgnoreCase);

    private static string? RedactInlineCredentials(string? value)
    {
        if (value is null || !value.Contains('='))
            return value;

        // Example: "user=a,pass=x,,y,mode=1" splits into "user=a", "pass=x,,y" and "mode=1", and
        // rejoins as "user=a,pass=***,mode=1".
        var options = new List<string>();
        var current = new StringBuilder();
        // A doubled comma is kept as part of the current option;
        // a bare comma is a separator.
        for (var index = 0; index < value.Length; index++)
        {
            if (value[index] != ',')
            {
                current.Append(value[index]);
                continue;
            }

            if (index + 1 < value.Length && value[index + 1] == ',')
            {
                current.Append(",,");
                index++;
            }
            else
            {
                options.Add(current.ToString());
                current.Clear();
            }
        }

        options.Add(current.ToString());

        var redacted = false;
        for (var index = 0; index < options.Count; index++)
        {
            var separator = options[index].IndexOf('=');
            if (separator > 0 && IsInlineCredential(options[index][..separator].Trim()))
            {
                options[index] = options[index][..(separator + 1)] + Redacted;
                redacted = true;
            }
        }

        // Returning the original when nothing matched keeps the input exactly as given.
        return redacted ? string.Join(",", options) : value;
    }
}
