using System.Linq;
using System.Net.NetworkInformation;
using System.Buffers;

namespace Miletra.MacTools;

public static class PhysicalAddressExtensions
{
    /// <summary>
    /// Returns a colon-separated formatted string of the physical address bytes, e.g. "00:1A:2B:3C:4D:5E".
    /// </summary>
    public static string ToFormattedString(this PhysicalAddress source)
    {
        // The array from GetAddressBytes is used only inside string.Create, so the source address
        // is not touched.
        var bytes = source.GetAddressBytes();
        // Zero bytes would make the length below -1, so the empty case returns before
        // string.Create.
        if (bytes.Length == 0)
            return string.Empty;

        // Each byte takes two hex chars, plus a colon between bytes. A 6-byte address is 6 * 3 - 1
        // = 17 chars.
        return string.Create(bytes.Length * 3 - 1, bytes, static (span, state) =>
        {
            int pos = 0;
            for (int i = 0; i < state.Length; i++)
            {
                var b = state[i];
                span[pos++] = GetHexNibble((byte)(b >> 4));
                span[pos++] = GetHexNibble((byte)(b & 0x0F));
                // No colon is written after the last byte, which keeps the length at n*3-1.
                if (i != state.Length - 1)
                    span[pos++] = ':';
            }
        });
    }
    private static char GetHexNibble(byte value) =>
        (char)(value < 10 ? '0' + value : 'A' + (value - 10));

    /// <summary>
    /// Returns the fallback address if the primary address is null or PhysicalAddress.None.
    /// </summary>
    public static PhysicalAddress Or(this PhysicalAddress primary, PhysicalAddress fallback)
        => primary is null || primary.IsNone() ? fallback : primary;

    /// <summary>
    /// Returns the identity property if this address is not null; otherwise, returns PhysicalAddress.None.
    /// </summary>
    public static PhysicalAddress OrNone(this PhysicalAddress primary) => primary ?? PhysicalAddress.None;

    /// <summary>
    /// Returns the identity property if this address is not null; otherwise, returns the fallback address.
    /// </summary>
    public static PhysicalAddress OrNone(this PhysicalAddress primary, PhysicalAddress fallback)
        => primary.Or(fallback).OrNone();

    /// <summary>
    /// Returns the primary address if it is not null and not PhysicalAddress.None,
    /// otherwise returns the first non—null and non-None address from the supplied fallbacks.
    /// If none of the addresses match, returns null.
    /// </summary>
    public static PhysicalAddress Coalesce(this PhysicalAddress primary, params PhysicalAddress[] fallbacks)
    {
        // A null primary falls through to the fallbacks. The is not null check must come first,
        // because IsNone dereferences its argument.
        if (primary is not null && !primary.IsNone())
            return primary;

        // OfType drops null entries before IsNone runs on them. The result is null when nothing
        // qualifies, and a null fallbacks array throws.
        return fallbacks.OfType<PhysicalAddress>().FirstOrDefault(fallback => !fallback.IsNone());
    }

    /// <summary>
    /// Returns the coalesced physical address (the first non-null address that is not
    /// PhysicalAddress.None) if found; otherwise, returns PhysicalAddress.None.
    /// </summary>
    public static PhysicalAddress CoalesceNone(this PhysicalAddress primary, params PhysicalAddress[] fallbacks)
        => Coalesce(primary, fallbacks).OrNone();

    /// <summary>
    /// The address must not be null, because Equals is called on it.
    /// </summary>
    public static bool IsNone(this PhysicalAddress address)
        => address.Equals(PhysicalAddress.None);

    public static bool IsSome(this PhysicalAddress primary)
        => !primary.Equals(PhysicalAddress.None);
}
