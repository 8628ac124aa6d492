namespace PrineMex.DeviceDiscovery;

public static partial class ConnectedDeviceHelper
{
    private static readonly System.Text.RegularExpressions.Regex NormalizedMac = new("^[0-9A-F]{2}(:[0-9A-F]{2}){5}$", System.Text.RegularExpressions.RegexOptions.None, System.TimeSpan.FromMilliseconds(200));

    /// <summary>A MAC in any notation as AA:BB:CC:DD:EE:FF, null when it is no MAC (as 128's Wol normalizes one).</summary>
    public static string NormalizeMacAddress(object macAddress) =>
        PrineMex.Utilities.MacAddresses.MacAddressConverter.ConvertMac(macAddress?.ToString()) is { } mac && NormalizedMac.IsMatch(mac) ? mac : null;
}
