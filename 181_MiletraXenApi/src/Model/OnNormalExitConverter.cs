/*
 * Converts OnNormalExit between the strings "destroy" and "restart" and the enum. The converter's
 * Format reuses ToWireValue, so the forward mapping lives in one switch and the reverse in Parse.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class OnNormalExitWireValue
    {
        public static string ToWireValue(this OnNormalExit value)
            => value switch
            {
                OnNormalExit.Destroy => "destroy",
                OnNormalExit.Restart => "restart",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class OnNormalExitConverter : Miletra.XenApi.Json.XenEnumConverter<OnNormalExit>
    {
        /// <summary>
        /// These strings coincide with two of the OnCrashBehaviour strings, but each converter only
        /// ever yields its own enum type. Unlisted or differently cased input gives
        /// OnNormalExit.Unknown.
        /// </summary>
        protected override OnNormalExit Parse(string value)
            => value switch
            {
                "destroy" => OnNormalExit.Destroy,
                "restart" => OnNormalExit.Restart,
                _ => OnNormalExit.Unknown,
            };

        protected override string Format(OnNormalExit value)
            => OnNormalExitWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
