/*
 * Maps NetworkDefaultLockingMode to the lowercase strings "unlocked" and "disabled" and back.
 * Network.DefaultLockingMode is typed with this enum. Format reuses ToWireValue, so the two
 * switches must list the same pairs. Any other value or string becomes "unknown" or Unknown.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class NetworkDefaultLockingModeWireValue
    {
        public static string ToWireValue(this NetworkDefaultLockingMode value)
            => value switch
            {
                NetworkDefaultLockingMode.Unlocked => "unlocked",
                NetworkDefaultLockingMode.Disabled => "disabled",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class NetworkDefaultLockingModeConverter : Miletra.XenApi.Json.XenEnumConverter<NetworkDefaultLockingMode>
    {
        /// <summary>
        /// Only the two exact lowercase strings are recognised, and everything else, including
        /// "Unlocked", yields NetworkDefaultLockingMode.Unknown.
        /// </summary>
        protected override NetworkDefaultLockingMode Parse(string value)
            => value switch
            {
                "unlocked" => NetworkDefaultLockingMode.Unlocked,
                "disabled" => NetworkDefaultLockingMode.Disabled,
                _ => NetworkDefaultLockingMode.Unknown,
            };

        protected override string Format(NetworkDefaultLockingMode value)
            => NetworkDefaultLockingModeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
