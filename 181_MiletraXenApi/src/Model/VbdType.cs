/*
 * Converts VbdType between the wire strings "CD", "Disk" and "Floppy" and the enum used by
 * Vbd.Type. ToWireValue is the single forward table, which the converter's Format calls. Parse
 * must be kept in step with it.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    public static class VbdTypeWireValue
    {
        public static string ToWireValue(this VbdType value)
            => value switch
            {
                VbdType.Cd => "CD",
                VbdType.Disk => "Disk",
                VbdType.Floppy => "Floppy",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class VbdTypeConverter : Miletra.XenApi.Json.XenEnumConverter<VbdType>
    {
        /// <summary>
        /// Casing differs per value ("CD" is all upper case, while "Disk" and "Floppy" are
        /// capitalised), and a mismatch such as "disk" or "cd" gives VbdType.Unknown.
        /// </summary>
        protected override VbdType Parse(string value)
            => value switch
            {
                "CD" => VbdType.Cd,
                "Disk" => VbdType.Disk,
                "Floppy" => VbdType.Floppy,
                _ => VbdType.Unknown,
            };

        protected override string Format(VbdType value)
            => VbdTypeWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
