using System.Collections.Generic;
using Microsoft.Extensions.Logging.Abstractions;

namespace PrineMex.LECServiceAgent.BL;

/// <summary>The MAC blacklist of 024 (its default patterns) with this installation's own patterns (tsysMacBlacklist) added.</summary>
public partial class MacAddressBlackListFilter : PrineMex.LECServiceAgent.BL.IMacAddressBlackListFilter
{
    private readonly Miletra.Lookups.MacBlackList.MacAddressBlackListFilter filter = new(NullLogger<Miletra.Lookups.MacBlackList.MacAddressBlackListFilter>.Instance);

    public MacAddressBlackListFilter(PrineMex.Domain.Helper.FileLogger arg0, TsysMacBlacklistCache arg1)
    {
        if (arg1.GetData().Count > 0)
        {
            filter.AddCustomPatterns(arg1.GetData());
        }
    }

    /// <summary>The MAC, or empty when it is blacklisted.</summary>
    public string Filter(string mac) => filter.IsMatch(mac) ? string.Empty : mac;

    public bool IsMatch(object macAddress) => macAddress is not string && macAddress is IEnumerable<string> macs ? filter.IsMatch(macs) : filter.IsMatch(macAddress?.ToString());
}
