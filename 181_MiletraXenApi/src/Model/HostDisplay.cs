/*
 * Translates HostDisplay values to and from the lowercase snake_case strings used on the wire.
 * ToWireValue holds the enum-to-string table, and the converter's Format reuses it. Parse holds
 * the reverse table, so both switches must be kept in step when a member is added. Anything
 * outside either table falls back to "unknown" or HostDisplay.Unknown instead of throwing.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class HostDisplayWireValue
    {
        public static string ToWireValue(this HostDisplay value)
            => value switch
            {
                HostDisplay.Enabled => "enabled",
                HostDisplay.DisableOnReboot => "disable_on_reboot",
                HostDisplay.Disabled => "disabled",
                HostDisplay.EnableOnReboot => "enable_on_reboot",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class HostDisplayConverter : Miletra.XenApi.Json.XenEnumConverter<HostDisplay>
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "Enabled" or any unlisted string yields
        /// HostDisplay.Unknown.
        /// </summary>
        protected override HostDisplay Parse(string value)
            => value switch
            {
                "enabled" => HostDisplay.Enabled,
                "disable_on_reboot" => HostDisplay.DisableOnReboot,
                "disabled" => HostDisplay.Disabled,
                "enable_on_reboot" => HostDisplay.EnableOnReboot,
                _ => HostDisplay.Unknown,
            };

        protected override string Format(HostDisplay value)
            => HostDisplayWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
