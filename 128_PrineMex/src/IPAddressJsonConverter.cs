/*
 * Serializes IP addresses to JSON as their string form and reads them back, turning null, empty,
 * non-string or unparseable values into null instead of failing.
 */
using Newtonsoft.Json;

using System;
using System.Net;

internal sealed class IPAddressJsonConverter : JsonConverter<IPAddress>
{
    public override void WriteJson(JsonWriter writer, IPAddress value, JsonSerializer serializer)
    {
        writer.WriteValue(value?.ToString());
    }

    public override IPAddress ReadJson(JsonReader reader, Type objectType, IPAddress existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        string text = reader.Value as string;
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        if (!IPAddress.TryParse(text, out IPAddress address))
        {
            return null;
        }

        return address;
    }
}
