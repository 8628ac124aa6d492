/*
 * Expands the scan targets into a lazy stream of IP addresses, dropping any address on the
 * exclusion list. The private iterator builds the exclusion set once per enumeration. It then
 * sends each target by type to a helper for a single address, an address range or a host name
 * resolved through the DNS resolver. Each helper checks its candidates against that shared set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Miletra.Discovery.Common;
using NetTools;

namespace Miletra.Discovery.Model.Scan.ScanOptions;

public partial class IpScanOptions
{
    private IEnumerable<IPAddress> GetIpsFromScanTargetInfos(bool applyExclusions, ScanOptions scanOptions,
        IDnsResolver dnsResolver)
    {
        // The set is built when enumeration starts and rebuilt on every new enumeration, including
        // DNS lookups for exclusion names. When applyExclusions is false the set is empty, so
        // nothing is filtered.
        var exclusionHashset =
            !applyExclusions ? new HashSet<IPAddress>() : scanOptions.GetExclusionsIpAddresses(dnsResolver).Distinct().ToHashSet();
        // Output is not deduplicated, so overlapping targets can yield the same address twice.
        foreach (var target in Targets)
        {
            if (target is null)
                continue;

            switch (target.Type)
            {
                // None and Local targets add no addresses.
                case ScanTargetInfo.ScanTargetInfoType.None:
                case ScanTargetInfo.ScanTargetInfoType.Local:
                    continue;
                case ScanTargetInfo.ScanTargetInfoType.IpAddress:
                    if (target.IpAddress == null)
                        continue;

                    foreach (var ip in GetIpsFromIp(target.IpAddress, exclusionHashset))
                        yield return ip;

                    break;
                case ScanTargetInfo.ScanTargetInfoType.IpAddressRange:
                    if (target.IpAddressRange == null)
                        continue;

                    foreach (var ip in GetIpsFromIpRange(target.IpAddressRange, exclusionHashset))
                        yield return ip;

                    break;
                // A name yields at most one address: the single string the resolver returns.
                case ScanTargetInfo.ScanTargetInfoType.Name:
                    foreach (var ip in GetIpsFromHostName(target.Fqdn, exclusionHashset, dnsResolver))
                        yield return ip;

                    break;
                default:
                    continue;
            }
        }
    }

    private static IEnumerable<IPAddress> GetIpsFromIp(IPAddress ip, HashSet<IPAddress> exclusions)
    {
        if (exclusions.Contains(ip))
            yield break;

        yield return ip;
    }

    private static IEnumerable<IPAddress> GetIpsFromIpRange(IPAddressRange ipRange, HashSet<IPAddress> exclusions)
    {
        var ips = ipRange.AsEnumerable();

        foreach (var ip in ips)
        {
            if (exclusions.Contains(ip))
                continue;

            yield return ip;
        }
    }

    private static IEnumerable<IPAddress> GetIpsFromHostName(string hostName, HashSet<IPAddress> exclusions,
        IDnsResolver dnsResolver)
    {
        var ipAsString = dnsResolver.GetIpAddressForFqdnOrHostName(hostName);
        // A blank or unparsable resolver result yields nothing instead of throwing.
        if (string.IsNullOrWhiteSpace(ipAsString) || !IPAddress.TryParse(ipAsString, out var ipAddress))
            yield break;

        if (exclusions.Contains(ipAddress))
            yield break;

        yield return ipAddress;
    }
}
