/*
 * Decides whether a local network interface is selected by a set of filter rules. Rules are
 * checked in collection order and combine as an OR: the first rule whose type-specific comparison
 * succeeds wins. IsMatch reports that rule, while Matches discards it. Every text comparison
 * ignores case.
 */
using Miletra.NetworkInterfaces.Model;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Miletra.Protocols.DnsSd
{
    public record NicFilters(
        ICollection<NicFilterRule> Filters)
    {
        public bool Matches(LocalNetworkInterface nic)
        {
            return IsMatch(nic, out _);
        }

        internal bool IsMatch(LocalNetworkInterface nic, out NicFilterRule? matchingRule)
        {
            matchingRule = null;

            // An empty rule set selects no interface rather than every interface.
            if (Filters.Count == 0)
            {
                return false;
            }

            static bool MatchMac(LocalNetworkInterface nic, NicFilterRule rule)
            {
                // An empty value matches only interfaces with no MAC. Otherwise the value is
                // compared to the address's string form, which has no separators, e.g.
                // "001A2B3C4D5E".
                return (rule.FilterValue.Length == 0 && nic.MacAddress.Equals(PhysicalAddress.None)) ||
                    (rule.FilterValue.Length > 0 && rule.FilterValue.Equals(nic.MacAddress.ToString(), StringComparison.OrdinalIgnoreCase));
            }

            static bool MatchIp(LocalNetworkInterface nic, NicFilterRule rule)
            {
                // Only an exact textual match of the IP address counts; there is no subnet or
                // prefix matching.
                return rule.FilterValue.Equals(nic.IpAddress.ToString(), StringComparison.OrdinalIgnoreCase);
            }

            static bool MatchName(LocalNetworkInterface nic, NicFilterRule rule)
            {
                return rule.FilterValue.Equals(nic.Name, StringComparison.OrdinalIgnoreCase);
            }

            static bool MatchSystemInterfaceId(LocalNetworkInterface nic, NicFilterRule rule)
            {
                return rule.FilterValue.Equals(nic.SystemInterfaceId, StringComparison.OrdinalIgnoreCase);
            }

            foreach (var match in Filters)
            {
                // An unrecognised filter type never matches instead of throwing.
                var matches = match.FilterType switch
                {
                    NicFilterType.Mac => MatchMac(nic, match),
                    NicFilterType.Ip => MatchIp(nic, match),
                    NicFilterType.Name => MatchName(nic, match),
                    NicFilterType.SystemInterfaceId => MatchSystemInterfaceId(nic, match),
                    _ => false
                };
                if (matches)
                {
                    matchingRule = match;
                    return true;
                }
            }
            return false;
        }
    }
}
