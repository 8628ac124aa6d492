/*
 * Maps a device model string to a fixed category label, or to null when the input is blank or no
 * rule matches. The model is upper-cased invariantly into a stack buffer, one leading "--" is cut
 * off, and an ordered chain of rules then tests it, the first match returning.
 */
using System;

namespace Miletra.Lookups.Siemens;

/// <summary>
/// This class contains methods to get the components type from low-level Siemens models.
/// </summary>
public static class ComponentTypes
{
    private static readonly string[] Oscilloscopes =
    [
        "1210A160 ANALOG SCOPE",
        "1210A250 2CH OSCILLOSCOPE",
        "1210A350 3CH OSCILLOSCOPE",
        "1210A360 3CH OSCILLOSCOPE",
        "1210A400 4CH OSCILLOSCOPE"
    ];

    /// <summary>
    /// Entries are also read by index in the DLX3000 and WT3000 rules, so reordering this array
    /// changes their results.
    /// </summary>
    private static readonly string[] Profibus =
    [
        "2USBPROFIFASTCONN",
        "2XPROFIBUSTRANSIT"
    ];

    private static readonly string[] Ethernet =
    [
        "2XGOMULTIPORT",
        "2XXRNEWCLAMP"
    ];

    /// <summary>
    /// Gets the component type from a low-level model.
    /// </summary>
    public static string? GetComponentTypeFromModel(string model)
    {
        if (string.IsNullOrWhiteSpace(model)) return null;

        // create a span that is uppercase, without its leading prefix
        Span<char> upperTrimmedSpan = stackalloc char[model.Length];
        model.AsSpan().ToUpperInvariant(upperTrimmedSpan);
        var upperTrimmed = StripPrefix(upperTrimmedSpan);

        // Despite the name this is a prefix test, so "1210A250 2CH OSCILLOSCOPE REV B" still
        // matches.
        static bool EqualsAny(ReadOnlySpan<char> s, string[] candidates)
        {
            foreach (var candidate in candidates)
            {
                if (s.StartsWith(candidate)) return true;
            }

            return false;
        }

        // Order matters because the first hit returns; SIPLUS is sought anywhere in the text, the
        // other literals only at its start.
        if (upperTrimmed.StartsWith("XM150")) return "WIRELESS DEVICE";
        if (upperTrimmed.IndexOf("SIPLUS") != -1) return "INDUSTRIAL PRODUCTS";
        if (EqualsAny(upperTrimmed, Oscilloscopes)) return "OSCILLOSCOPE";
        if (EqualsAny(upperTrimmed, Profibus)) return "PROFIBUS DEVICE";
        if (EqualsAny(upperTrimmed, Ethernet)) return "NETWORK & IT";
        if (upperTrimmed.StartsWith("6NH7")) return "MULTIMEDIA DEVICE";
        // Example: "--dlx3000 2xprofibustransit" becomes "DLX3000 2XPROFIBUSTRANSIT", which
        // contains Profibus[1], so the result is NETWORK & IT.
        if (upperTrimmed.StartsWith("DLX3000"))
        {
            return upperTrimmed.IndexOf(Profibus[1]) != -1 ? "NETWORK & IT" : "MULTIMEDIA DEVICE";
        }

        if (upperTrimmed.StartsWith("WT3000"))
        {
            return upperTrimmed.IndexOf(Profibus[0]) != -1 ? "NETWORK & IT" : "MULTIMEDIA DEVICE";
        }

        return null;
    }

    private static ReadOnlySpan<char> StripPrefix(Span<char> span)
    {
        // Only one "--" is removed, so "----AB" yields "--AB".
        return span.StartsWith("--") ? span[2..] : span;
    }
}
