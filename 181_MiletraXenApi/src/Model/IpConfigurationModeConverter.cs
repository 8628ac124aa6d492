/*
 * Maps IpConfigurationMode to and from its wire strings, which are capitalised ("None", "Static")
 * or upper case ("DHCP") rather than snake_case. Format reuses ToWireValue, so the two switches
 * below are the only tables to edit. Unmatched input falls back to "unknown" or Unknown.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class IpConfigurationModeWireValue
    {
        public static string ToWireValue(this IpConfigurationMode value)
            => value switch
            {
                IpConfigurationMode.None => "None",
                IpConfigurationMode.Dhcp => "DHCP",
                IpConfigurationMode.Static => "Static",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class IpConfigurationModeConverter : Miletra.XenApi.Json.XenEnumConverter<IpConfigurationMode>
    {
        /// <summary>
        /// Case matters here: "dhcp" or "static" does not match and becomes
        /// IpConfigurationMode.Unknown.
        /// </summary>
        protected override IpConfigurationMode Parse(string value)
            => value switch
            {
                "None" => IpConfigurationMode.None,
                "DHCP" => IpConfigurationMode.Dhcp,
                "Static" => IpConfigurationMode.Static,
                _ => IpConfigurationMode.Unknown,
            };

        /// <summary>
        /// Formatting Unknown gives "unknown", and parsing that string returns Unknown through the
        /// default arm, so Unknown survives a round trip.
        /// </summary>
        protected override string Format(IpConfigurationMode value)
            => IpConfigurationModeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
