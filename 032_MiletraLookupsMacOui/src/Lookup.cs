using System;
using System.Collections.Frozen;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Miletra.MacTools;

namespace Miletra.Lookups.MacOui;

/// <summary>
/// This class provides methods to look up the vendor information from a MAC address during runtime.
/// </summary>
public static partial class Lookup
{
    /// <summary>
    /// Each table is built by its reader only on first access to Value, so a caller that always
    /// matches in MA-S never loads the MA-M or OUI tables. Lazy's default mode is thread-safe, so
    /// concurrent first lookups build a table once.
    /// </summary>
    private static readonly Lazy<FrozenDictionary<Miletra.MacTools.MacOui, string>> ouiVendors = new(ReadAllOuis);
    private static readonly Lazy<FrozenDictionary<MacMaM, string>> mamVendors = new(ReadAllMaMs);
    private static readonly Lazy<FrozenDictionary<MacMaS, string>> masVendors = new(ReadAllMaSs);

    /// <summary>
    /// Tries to get the vendor associated with the specified MAC address.
    /// </summary>
    /// <param name="mac">The MAC address.</param>
    /// <param name="vendor">When this method returns, contains the vendor associated with the specified MAC address, if the MAC address is found; otherwise, <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if the vendor is found; otherwise, <see langword="false"/>.</returns>
    public static bool TryGetVendor(string mac, [NotNullWhen(true)] out string? vendor)
    {
        vendor = null;
        // Text that does not parse returns false with vendor null, and no vendor table is loaded.
        if (!MacAddress.TryParse(mac, out var parsedMac)) { return false; }
        return TryGetVendor(parsedMac, out vendor);
    }

    /// <summary>
    /// Tries to get the vendor associated with the specified MAC address.
    /// </summary>
    /// <param name="mac">The MAC address.</param>
    /// <param name="vendor">When this method returns, contains the vendor associated with the specified MAC address, if the MAC address is found; otherwise, <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if the vendor is found; otherwise, <see langword="false"/>.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool TryGetVendor(PhysicalAddress mac, [NotNullWhen(true)] out string? vendor)
    {
        return TryGetVendor(MacAddress.FromPhysicalAddress(mac), out vendor);
    }

    /// <summary>
    /// Tries to get the vendor associated with the specified MAC address.
    /// </summary>
    /// <param name="macBytes">The MAC address as a byte array.</param>
    /// <param name="vendor">When this method returns, contains the vendor associated with the specified MAC address, if the MAC address is found; otherwise, <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if the vendor is found; otherwise, <see langword="false"/>.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool TryGetVendor(ReadOnlySpan<byte> macBytes, [NotNullWhen(true)] out string? vendor)
    {
        // The span goes straight to the MacAddress constructor. Any length check or exception for
        // a short or long span comes from that constructor.
        return TryGetVendor(new MacAddress(macBytes), out vendor);
    }

    /// <summary>
    /// Tries to get the vendor associated with the specified MAC address.
    /// </summary>
    /// <param name="mac">The MAC address.</param>
    /// <param name="vendor">When this method returns, contains the vendor associated with the specified MAC address, if the MAC address is found; otherwise, <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if the vendor is found; otherwise, <see langword="false"/>.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool TryGetVendor(MacAddress mac, [NotNullWhen(true)] out string? vendor)
    {
        // Each TryGetValue below assigns vendor, so on a miss it is left at the dictionary's
        // default value. This line only keeps the out parameter assigned on every path.
        vendor = null;

        // Check for a MA-S first as it is the most specific.
        if (masVendors.Value.TryGetValue(mac.MaS, out vendor)) { return true; }

        // Next, check for a MA-M.
        if (mamVendors.Value.TryGetValue(mac.MaM, out vendor)) { return true; }

        // Lastly, check for an OUI.
        return ouiVendors.Value.TryGetValue(mac.Oui, out vendor);
    }
}
