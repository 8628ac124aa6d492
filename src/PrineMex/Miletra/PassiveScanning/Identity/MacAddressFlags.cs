// [SVC-1] The U/L bit of a MAC address (bit 1 of its first octet): set on addresses a host made up (random, virtual) rather than
// the maker's (IEEE 802). Device discovery creates no asset for those.
namespace Miletra.PassiveScanning.Identity;

public static partial class MacAddressFlags
{
    /// <summary>Whether the MAC ("00:1B:…", "00-1b-…", "001B…") is locally administered; false for text that is no MAC.</summary>
    public static bool IsLocallyAdministered(object macAddress)
    {
        var hex = new string((macAddress?.ToString() ?? string.Empty).Where(Uri.IsHexDigit).ToArray());
        return hex.Length == 12 && (Convert.ToByte(hex.Substring(0, 2), 16) & 0x02) != 0;
    }
}
