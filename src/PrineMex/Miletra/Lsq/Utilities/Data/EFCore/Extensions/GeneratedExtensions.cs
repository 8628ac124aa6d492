using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Miletra.Lsq.Utilities.Data.EFCore.Extensions;

public static partial class GeneratedExtensions
{
    /// <summary>The IPv4 address a text names: itself when it is one, else the first its host name resolves to; empty when neither.</summary>
    public static string GetIpAddress(this string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;
        if (IPAddress.TryParse(value.Trim(), out var address) && address.AddressFamily == AddressFamily.InterNetwork) return address.ToString();
        try
        {
            return Dns.GetHostAddresses(value.Trim()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
        }
        catch (SocketException)
        {
            return string.Empty;
        }
    }
}
