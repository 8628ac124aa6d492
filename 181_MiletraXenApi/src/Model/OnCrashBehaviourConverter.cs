/*
 * Converts OnCrashBehaviour between its six snake_case wire strings and the enum. ToWireValue is
 * the forward table, and the converter's Format simply calls it. Parse is the hand-written reverse
 * table, so a new member must be added to both switches. Otherwise it would format as "unknown"
 * and its string would parse as Unknown.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class OnCrashBehaviourWireValue
    {
        public static string ToWireValue(this OnCrashBehaviour value)
            => value switch
            {
                OnCrashBehaviour.Destroy => "destroy",
                OnCrashBehaviour.CoredumpAndDestroy => "coredump_and_destroy",
                OnCrashBehaviour.Restart => "restart",
                OnCrashBehaviour.CoredumpAndRestart => "coredump_and_restart",
                OnCrashBehaviour.Preserve => "preserve",
                OnCrashBehaviour.RenameRestart => "rename_restart",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class OnCrashBehaviourConverter : Miletra.XenApi.Json.XenEnumConverter<OnCrashBehaviour>
    {
        /// <summary>
        /// Compound names map word for word: "coredump_and_restart" becomes CoredumpAndRestart, and
        /// "rename_restart" becomes RenameRestart. Each string is compared whole and
        /// case-sensitively, and anything unlisted yields Unknown.
        /// </summary>
        protected override OnCrashBehaviour Parse(string value)
            => value switch
            {
                "destroy" => OnCrashBehaviour.Destroy,
                "coredump_and_destroy" => OnCrashBehaviour.CoredumpAndDestroy,
                "restart" => OnCrashBehaviour.Restart,
                "coredump_and_restart" => OnCrashBehaviour.CoredumpAndRestart,
                "preserve" => OnCrashBehaviour.Preserve,
                "rename_restart" => OnCrashBehaviour.RenameRestart,
                _ => OnCrashBehaviour.Unknown,
            };

        /// <summary>
        /// Formatting Unknown writes "unknown", which Parse turns back into Unknown through its
        /// default arm.
        /// </summary>
        protected override string Format(OnCrashBehaviour value)
            => OnCrashBehaviourWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
