/*
 * Turns the text exclusion entries into IP addresses. Each entry is tried first as a single
 * address, then as an address range that is fully expanded, and last as a host name resolved
 * through the DNS resolver.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Miletra.Discovery.Common;
using NetTools;

namespace Miletra.Discovery.Model.Scan.ScanOptions
{
    public partial class ScanOptions
    {
        #region Public Methods and Operators

        /// <summary>
        /// The result is lazy and may hold duplicates; the IpScanOptions caller applies Distinct
        /// before building its set.
        /// </summary>
        public IEnumerable<IPAddress> GetExclusionsIpAddresses(IDnsResolver dnsResolver)
        {
            foreach (var exclusion in Exclusions)
            {
                if (IPAddress.TryParse(exclusion, out var singleIp))
                {
                    yield return singleIp;
                    continue;
                }

                if (IPAddressRange.TryParse(exclusion, out var ipRange))
                {
                    foreach (var ip in ipRange.AsEnumerable())
                    {
                        yield return ip;
                    }

                    continue;
                }

                // An entry that fails all three forms, or whose resolved value is blank or not an
                // IP, is skipped without error.
                var possibleIpAddress = dnsResolver.GetIpAddressForFqdnOrHostName(exclusion);
                if (!string.IsNullOrWhiteSpace(possibleIpAddress) && IPAddress.TryParse(possibleIpAddress, out var outIp))
                    yield return outIp;
            }
        }

        #endregion
    }
}
