/*
 * Pairs a MAC address with an IP address. HostName resolves the IP by reverse DNS on first read
 * and caches the name. GetIpInfo returns the first entry whose MAC is exactly equal to the given
 * one, or null if there is none.
 */
using System.Net;

namespace Miletra.VCenterScanning.Domain;

public class IpMacInfo
{
    /// <summary>
    /// Caches HostName. An empty value means "not yet resolved", so a failed lookup is tried again
    /// on every read.
    /// </summary>
    private string _hostName = string.Empty;

    public IpMacInfo(string macAddress, string ipAddress)
    {
        MacAddress = macAddress;
        IpAddress = ipAddress;
    }

    public string? MacAddress { get; set; }

    public string? IpAddress { get; set; }

    public string? HostName
    {
        get
        {
            if (!string.IsNullOrEmpty(_hostName))
            {
                return _hostName;
            }

            try
            {
                // Changing IpAddress after a successful lookup does not refresh the cached name. A
                // null IpAddress makes Parse throw, and the inner catch turns that into an empty
                // result.
                _hostName = GetDnsNameForIpAddressExcludeScanServerName(IpAddress!);
            }
            catch
            {
                _hostName = string.Empty;
            }

            return _hostName;
        }
    }

    public static IpMacInfo? GetIpInfo(List<IpMacInfo> ipInfo, string macAddress)
    {
        return ipInfo
            .Where(x => x.MacAddress == macAddress)
            .Select(x => x)
            .FirstOrDefault();
    }

    private static string GetDnsNameForIpAddressExcludeScanServerName(string ipAddress, string serverName = "")
    {
        var scanValue = string.Empty;
        try
        {
            var hostIpaddress = IPAddress.Parse(ipAddress);
            var hostInfo = Dns.GetHostEntry(hostIpaddress);
            // A name is kept only if it is not the IP text echoed back, and it is neither the
            // server name nor a name under it, such as server.domain.
            if (!(string.Equals(hostInfo.HostName, hostIpaddress.ToString(), StringComparison.InvariantCultureIgnoreCase)
                  || string.Equals(hostInfo.HostName, serverName, StringComparison.InvariantCultureIgnoreCase)
                  || hostInfo.HostName.StartsWith($"{serverName}.", StringComparison.InvariantCultureIgnoreCase)))
            {
                scanValue = hostInfo.HostName;
            }
        }
        catch
        {
            scanValue = string.Empty;
        }

        return scanValue;
    }
}
