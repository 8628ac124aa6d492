using System.Net.NetworkInformation;

/// <summary>
/// Missing own helper of 109 (DnsSdClient's TXT keys that carry a MAC): reads a MAC written with ':' or '-'
/// separators or as twelve bare hex digits, and gives it as AA:BB:CC:DD:EE:FF; false for anything else.
/// </summary>
internal static class MacAddressConverter
{
    internal static bool TryConvert(ReadOnlySpan<char> text, out string? mac)
    {
        mac = null;
        text = text.Trim();
        if (text.Length is not (12 or 17) || !PhysicalAddress.TryParse(text, out PhysicalAddress? address)
            || address.GetAddressBytes().Length != 6)
            return false;
        mac = string.Join(':', address.GetAddressBytes().Select(b => b.ToString("X2")));
        return true;
    }
}
