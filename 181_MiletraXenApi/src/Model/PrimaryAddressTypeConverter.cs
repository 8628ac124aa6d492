/*
 * Converts PrimaryAddressType between the mixed-case strings "IPv4" and "IPv6" and the enum. This
 * enum types Pif.PrimaryAddressType. Format delegates to ToWireValue, and Parse holds the reverse
 * table.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class PrimaryAddressTypeWireValue
    {
        public static string ToWireValue(this PrimaryAddressType value)
            => value switch
            {
                PrimaryAddressType.Ipv4 => "IPv4",
                PrimaryAddressType.Ipv6 => "IPv6",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class PrimaryAddressTypeConverter : Miletra.XenApi.Json.XenEnumConverter<PrimaryAddressType>
    {
        /// <summary>
        /// The exact casing is required: "ipv4" or "IPV6" fall through to
        /// PrimaryAddressType.Unknown, as does any other string.
        /// </summary>
        protected override PrimaryAddressType Parse(string value)
            => value switch
            {
                "IPv4" => PrimaryAddressType.Ipv4,
                "IPv6" => PrimaryAddressType.Ipv6,
                _ => PrimaryAddressType.Unknown,
            };

        /// <summary>
        /// Unknown formats as "unknown", which parses back to Unknown, so an unrecognised value
        /// survives a round trip.
        /// </summary>
        protected override string Format(PrimaryAddressType value)
            => PrimaryAddressTypeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
