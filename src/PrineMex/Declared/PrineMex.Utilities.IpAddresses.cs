// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.IpAddresses;

// tblAssets.CreatedBy: a computer scan's new asset is Agent here (ComputerScanner) and 1 in the other implementation (ComputerScanning)
public enum AssetCreatedBy { Agent = 1, Api, Import, Scan }

public partial class IpAddressDataProvider : Miletra.VCenterScanning.Interfaces.IIpAddressDataProvider
{
}

public static partial class IpAddressesLoggedOnUtils
{
}

public static partial class IPInfo
{
}

public static partial class IpTools
{
    // the first IPv4 address the name resolves to; empty when it does not resolve
    public static string GetIpAddress(string name)
    {
        try
        {
            return System.Linq.Enumerable.FirstOrDefault(System.Net.Dns.GetHostAddresses(name), a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return string.Empty;
        }
    }
    public static string GetIpAddressForFqdnOrHostName(object fQDN, object assetName) => throw new NotImplementedException();
    // an IPv4 address as its 32-bit number (tblAssets.IPnumeric, BIGINT); null for anything else
    public static long? IPtoIPnumeric(string detectedIpAddress) => System.Net.IPAddress.TryParse(detectedIpAddress ?? string.Empty, out var address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? (long)Miletra.IpTools.IpAddressExtensions.ToNumber(address) : null;
    public static bool IsPrivateIp(string existingIp) => System.Net.IPAddress.TryParse(existingIp ?? string.Empty, out var address) && Miletra.IpTools.IpAddressExtensions.IsPrivate(address);
    public static bool IsPublicIp(string ipAddress) => System.Net.IPAddress.TryParse(ipAddress ?? string.Empty, out var address) && Miletra.IpTools.IpAddressExtensions.IsPublic(address);
}
