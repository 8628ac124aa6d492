/*
 * Maps NetworkOperations to its wire strings, where "attaching" is the only recognised value. This
 * enum types Network's AllowedOperations list and the values of CurrentOperations. Format
 * delegates to ToWireValue.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class NetworkOperationsWireValue
    {
        public static string ToWireValue(this NetworkOperations value)
            => value switch
            {
                NetworkOperations.Attaching => "attaching",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class NetworkOperationsConverter : Miletra.XenApi.Json.XenEnumConverter<NetworkOperations>
    {
        /// <summary>
        /// Any string other than exactly "attaching" parses to Unknown, so an unrecognised
        /// operation reported by the server still deserialises.
        /// </summary>
        protected override NetworkOperations Parse(string value)
            => value switch
            {
                "attaching" => NetworkOperations.Attaching,
                _ => NetworkOperations.Unknown,
            };

        protected override string Format(NetworkOperations value)
            => NetworkOperationsWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
