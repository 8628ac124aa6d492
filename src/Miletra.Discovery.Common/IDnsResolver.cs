// Missing product code (Miletra.Discovery.Common.IDnsResolver), written from 221's ScanOptions/IpScanOptions.
namespace Miletra.Discovery.Common;

public interface IDnsResolver
{
    /// <summary>The address (as text) a host name or FQDN resolves to; null or empty when it does not resolve.</summary>
    string GetIpAddressForFqdnOrHostName(string hostName);
}

