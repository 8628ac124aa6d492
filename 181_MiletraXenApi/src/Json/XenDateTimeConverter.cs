/*
 * Reads and writes DateTime values in compact ISO 8601-style text, yielding UTC-kind values when
 * parsing succeeds. Read tries the Z-suffixed formats first, then the offsetless ones, and never
 * throws on bad text: null, empty or unmatched strings become DateTime.MinValue.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

sealed class XenDateTimeConverter : JsonConverter<DateTime>
{
    private static readonly string[] UtcFormats =
    [
        "yyyyMMddTHH:mm:ssZ", "yyyyMMddTHH:mm:ss.fffZ",
        "yyyyMMddTHHmmssZ",   "yyyyMMddTHHmmss.fffZ",
        "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss.fffZ"
    ];

    private static readonly string[] OffsetlessFormats =
    [
        "yyyyMMddTHH:mm:ss", "yyyyMMddTHHmmss",
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff"
    ];

    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        if (string.IsNullOrEmpty(value))
            return DateTime.MinValue;

        if (DateTime.TryParseExact(value, UtcFormats, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var utc))
            return utc;
        // Offsetless text is taken as already UTC: SpecifyKind marks it without shifting the clock
        // value.
        if (DateTime.TryParseExact(value, OffsetlessFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var utcNaive))
            return DateTime.SpecifyKind(utcNaive, DateTimeKind.Utc);

        return DateTime.MinValue;
    }

    /// <summary>
    /// Writes only the first UTC format, so milliseconds are dropped; an Unspecified-kind value is
    /// treated as local by ToUniversalTime.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.ToUniversalTime().ToString(UtcFormats[0], CultureInfo.InvariantCulture));
}
