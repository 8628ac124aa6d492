/*
 * Converts OnBoot between the lowercase strings "reset" and "persist" and the enum. The
 * converter's Format reuses ToWireValue, keeping the forward mapping in one place. Parse must be
 * edited alongside it when a value is added.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class OnBootWireValue
    {
        public static string ToWireValue(this OnBoot value)
            => value switch
            {
                OnBoot.Reset => "reset",
                OnBoot.Persist => "persist",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class OnBootConverter : Miletra.XenApi.Json.XenEnumConverter<OnBoot>
    {
        /// <summary>
        /// Exact, case-sensitive match; any other input, for example "Reset", gives OnBoot.Unknown
        /// instead of an exception.
        /// </summary>
        protected override OnBoot Parse(string value)
            => value switch
            {
                "reset" => OnBoot.Reset,
                "persist" => OnBoot.Persist,
                _ => OnBoot.Unknown,
            };

        protected override string Format(OnBoot value)
            => OnBootWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
