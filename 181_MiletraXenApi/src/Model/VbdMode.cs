/*
 * Converts VbdMode between the short wire strings "RO" and "RW" and the ReadOnly and ReadWrite
 * members. The converter's Format reuses ToWireValue, and Parse holds the reverse table.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    public static class VbdModeWireValue
    {
        public static string ToWireValue(this VbdMode value)
            => value switch
            {
                VbdMode.ReadOnly => "RO",
                VbdMode.ReadWrite => "RW",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class VbdModeConverter : Miletra.XenApi.Json.XenEnumConverter<VbdMode>
    {
        /// <summary>
        /// Only the exact upper-case strings match, so "ro" or "rw" yield VbdMode.Unknown, as does
        /// any other input.
        /// </summary>
        protected override VbdMode Parse(string value)
            => value switch
            {
                "RO" => VbdMode.ReadOnly,
                "RW" => VbdMode.ReadWrite,
                _ => VbdMode.Unknown,
            };

        /// <summary>
        /// Unknown formats as "unknown" and parses back to Unknown through the default arm.
        /// </summary>
        protected override string Format(VbdMode value)
            => VbdModeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
