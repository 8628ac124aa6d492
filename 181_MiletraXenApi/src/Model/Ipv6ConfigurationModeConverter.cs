/*
 * Maps Ipv6ConfigurationMode to and from the same capitalised strings as the IPv4 mode, plus
 * "Autoconf". ToWireValue is the single forward table, and the converter's Format delegates to it.
 * Parse is the reverse table, and a member added to one switch but not the other would format or
 * parse as unknown.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class Ipv6ConfigurationModeWireValue
    {
        public static string ToWireValue(this Ipv6ConfigurationMode value)
            => value switch
            {
                Ipv6ConfigurationMode.None => "None",
                Ipv6ConfigurationMode.Dhcp => "DHCP",
                Ipv6ConfigurationMode.Static => "Static",
                Ipv6ConfigurationMode.Autoconf => "Autoconf",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class Ipv6ConfigurationModeConverter : Miletra.XenApi.Json.XenEnumConverter<Ipv6ConfigurationMode>
    {
        /// <summary>
        /// String comparison is ordinal and case-sensitive, so "autoconf" or "dhcp" maps to
        /// Ipv6ConfigurationMode.Unknown, as does any string not listed.
        /// </summary>
        protected override Ipv6ConfigurationMode Parse(string value)
            => value switch
            {
                "None" => Ipv6ConfigurationMode.None,
                "DHCP" => Ipv6ConfigurationMode.Dhcp,
                "Static" => Ipv6ConfigurationMode.Static,
                "Autoconf" => Ipv6ConfigurationMode.Autoconf,
                _ => Ipv6ConfigurationMode.Unknown,
            };

        protected override string Format(Ipv6ConfigurationMode value)
            => Ipv6ConfigurationModeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
