/*
 * Helpers for Active Directory values. They turn attribute file-time strings into UTC dates,
 * convert between dotted domain names and DC= path components, and pick the default LDAP port for
 * a connection type.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;

namespace Miletra.ActiveDirectoryScanning.Tools;

public static class ActiveDirectoryTools
{
    public static DateTime? AdDateToDateTime(this string? adDate)
    {
        if (adDate is null)
        {
            return null;
        }
        try
        {
            // FromFileTimeUtc reads the value as 100-nanosecond intervals since 1601 UTC.
            // Non-numeric text or an out-of-range value lands in the empty catch and gives null.
            var longValue = long.Parse(adDate);

            // longValue is set to 0 if the attribute does not have a value
            // longValue is max if the attribute will never expire
            if (longValue is not (0 or long.MaxValue))
            {
                return DateTime.FromFileTimeUtc(longValue).SetKind(DateTimeKind.Utc);
            }
        }
        catch { }

        return null;
    }

    public static string ConvertDomainDnsToAdsiPath(string domainDns)
    {
        // For "a.b.c" the result is "DC=a,DC=b,DC=c".
        return string.Join(',', domainDns.Split('.').Select(x => $"DC={x}"));
    }

    public static string GetBaseAdsiPathFromAdsiPath(string adsiPath)
    {
        return string.Join(',', adsiPath.Split(',').Where(x => x.Contains("DC=", StringComparison.InvariantCultureIgnoreCase)));
    }

    public static string GetDomainDnsFromDistinguishedName(string distinguishedName)
    {
        return string.Join('.', distinguishedName.Split(',').Where(x => x.StartsWith("DC=", StringComparison.InvariantCultureIgnoreCase)).Select(x => x.Replace("DC=", string.Empty)));
    }

    public static int SetDefaultADPort(LdapType ldapType)
    {
        return ldapType switch
        {
            LdapType.Ldaps => 636,
            _ => 389,
        };
    }
}
