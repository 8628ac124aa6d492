/*
 * Rejects an asset whose known manufacturer lacks "apple" or whose ping TTL exceeds 64, while an
 * empty manufacturer passes. Otherwise the asset counts as Apple only if TCP port 62078 and UDP
 * port 5353 are both open.
 */
using PrineMex.Domain.Scanning;

internal sealed class AppleDeviceDetector
{
    public static bool IsAppleDevice(IScanningAsset scanningAsset)
    {
        if (!string.IsNullOrEmpty(scanningAsset.Manufacturer) && !scanningAsset.Manufacturer.ToLowerInvariant().Contains("apple"))
        {
            return false;
        }

        if (scanningAsset.PingTTL > 64 && scanningAsset.PingTTL != 0)
        {
            return false;
        }

        return scanningAsset.PortScanner.CheckOpenPortTcp(62078) &&
               scanningAsset.PortScanner.CheckOpenPortUdp(5353, 0);
    }
}
