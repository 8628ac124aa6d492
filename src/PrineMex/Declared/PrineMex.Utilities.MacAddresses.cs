// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.MacAddresses;

public partial class MacAddressConverter
{
    // 12 hex digits in any notation (00-15-5d-0a-0b-0c, 0015.5d0a.0b0c, 00155D0A0B0C) as 00:15:5D:0A:0B:0C; anything else as it came
    public static string ConvertMac(string macAddress)
    {
        var hex = macAddress?.Replace(":", "").Replace("-", "").Replace(".", "").Replace(" ", "").ToUpperInvariant();
        return hex?.Length == 12 && hex.All(System.Uri.IsHexDigit) ? string.Join(":", System.Linq.Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2))) : macAddress;
    }
}
