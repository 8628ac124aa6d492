/*
 * Looks up an asset's DNS name by IP address, excluding the scan server's own name, only while
 * AlreadyCheckedDnsName is false. After that, the asset's DNSName property is returned, which this
 * method does not write.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.IpAddresses;

internal static class DnsNameResolver
{
    public static string? ResolveDnsName(IScanningAsset scanningAsset)
    {
        if (scanningAsset.AlreadyCheckedDnsName)
        {
            return scanningAsset.DNSName;
        }

        var dnsName = IpTools.GetDnsNameForIpAddressExcludeScanServerName(scanningAsset.IpAddress, ServiceStart.ScanConfig.ThisServer);
        scanningAsset.AlreadyCheckedDnsName = true;
        return dnsName;
    }
}
