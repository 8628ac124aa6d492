/*
 * Reads the Active Directory root DSE and a domain's base object over an LDAP connection the
 * caller supplies, and maps their attributes into model objects. Each scan method sends a
 * base-scope search through the injected communication service, takes the first entry returned,
 * and passes it to a populate method; if no entry comes back, the scan returns null. The populate
 * methods read string attributes through an extension method and read SID, GUID and timestamps
 * through the common helper. Any exception raised while mapping is logged as a warning and does
 * not propagate. Password-age attributes are parsed from integer strings and converted to whole
 * days.
 */
using System;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using Miletra.ActiveDirectoryScanning.Enums;
using Miletra.ActiveDirectoryScanning.ExtensionMethods;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.ActiveDirectoryScanning.Tools;
using Miletra.Discovery.Common.Extensions;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning;

public class ActiveDirectoryDomainScanning:IActiveDirectoryDomainScanning
{
    private readonly IActiveDirectoryCommunication _activeDirectoryCommunication;
    private readonly IActiveDirectoryCommon _activeDirectoryCommon;
    private readonly ILogger<ActiveDirectoryDomainScanning> _logger;

    public ActiveDirectoryDomainScanning(IActiveDirectoryCommunication activeDirectoryCommunication,
        IActiveDirectoryCommon activeDirectoryCommon, ILogger<ActiveDirectoryDomainScanning> logger)
    {
        _activeDirectoryCommunication = activeDirectoryCommunication;
        _activeDirectoryCommon = activeDirectoryCommon;
        _logger = logger;
    }

    /// <summary>
    /// Searches with no base DN and no filter at base scope and maps only the first entry. Returns
    /// null when the search yields nothing or when mapping fails.
    /// </summary>
    public ActiveDirectoryRootDse? ScanActiveDirectoryRootDse(LdapConnection ldapConnection)
    {
        _logger.LogDebug("Scan active directory root Dse");
        var searchResultEntry =
            _activeDirectoryCommunication
                .SendSearchRequest(ldapConnection, null, null, SearchScope.Base)
                .FirstOrDefault();

        if (searchResultEntry != null)
        {
            _logger.LogDebug("active directory root Dse scan completed.");
            return PopulateActiveDirectoryRootDse(searchResultEntry);
        }

        return null;
    }


    public ActiveDirectoryDomain? ScanActiveDirectoryBase(string adsiPath, string domainDns,
        LdapConnection ldapConnection)
    {
        _logger.LogDebug("Scan active directory base.");

        // Base scope reads only the object at adsiPath itself, not its children, so at most one
        // entry is expected; any further entries are ignored.
        var searchResultEntries = _activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, null,
            SearchScope.Base);

        if (searchResultEntries.Count != 0)
        {
            _logger.LogDebug("AD base scan completed.");
            return PopulateActiveDirectoryDomain(searchResultEntries.First(), domainDns);
        }

        return null;
    }

    /// <summary>
    /// If an attribute read throws inside the object initializer, the assignment never happens and
    /// the method returns null. If only the DomainDns derivation throws, the filled object is still
    /// returned, but without DomainDns.
    /// </summary>
    public ActiveDirectoryDomain? PopulateActiveDirectoryDomain(SearchResultEntry searchResultEntry, string domainDns)
    {
        _logger.LogDebug("Map active directory domain.");

        ActiveDirectoryDomain? activeDirectoryDomain = null;
        // Declared outside the try block so that the catch block can include the distinguished
        // name in the warning, even when it is still null.
        string? distinguishedName = null;

        try
        {
            distinguishedName = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName
                .GetDescription(), _logger);

            activeDirectoryDomain = new ActiveDirectoryDomain
            {
                DistinguishedName = distinguishedName,
                Name = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.Name.GetDescription(),
                    _logger),
                ObjectClass = searchResultEntry.GetStringAttribute(
                    ActiveDirectoryObjectAttribute.ObjectClass.GetDescription(), _logger),
                ObjectSid = _activeDirectoryCommon.GetObjectSsid(searchResultEntry),
                ObjectGuid = _activeDirectoryCommon.GetObjectGuid(searchResultEntry),
                WhenCreated = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry,
                    ActiveDirectoryObjectAttribute.WhenCreated),
                WhenChanged = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry,
                    ActiveDirectoryObjectAttribute.WhenChanged),
                MinimumPasswordAge = GetMinimumPasswordAge(searchResultEntry),
                MaximumPasswordAge = GetMaximumPasswordAge(searchResultEntry)
            };
            // DomainDns is left unset when the entry has no distinguished name, because there is
            // nothing to derive it from.
            if (distinguishedName != null)
            {
                activeDirectoryDomain.DomainDns =
                    ActiveDirectoryTools.GetDomainDnsFromDistinguishedName(distinguishedName);
            }
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Something went wrong while populating active directory group: {distinguishedName}",
                distinguishedName);
        }

        return activeDirectoryDomain;
    }


    /// <summary>
    /// As with the domain mapping, an exception in any attribute read leaves the result null rather
    /// than partly filled.
    /// </summary>
    private ActiveDirectoryRootDse? PopulateActiveDirectoryRootDse(SearchResultEntry searchResult)
    {
        _logger.LogDebug("Map active directory DN.");
        ActiveDirectoryRootDse? activeDirectoryRootDse = null;

        try
        {
            activeDirectoryRootDse = new ActiveDirectoryRootDse()
            {
                DnsHostname = searchResult.GetStringAttribute(ActiveDirectoryRootDseAttribute.DnsHostName.GetDescription(),
                    _logger),
                RootDomainNamingContext = searchResult.GetStringAttribute(
                    ActiveDirectoryRootDseAttribute.RootDomainNamingContext.GetDescription(), _logger),
                ConfigurationNamingContext = searchResult.GetStringAttribute(
                    ActiveDirectoryRootDseAttribute.ConfigurationNamingContext.GetDescription(),
                    _logger)
            };
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Something went wrong while populating root DSE");
        }

        return activeDirectoryRootDse;
    }
    
      /// <summary>
      /// Returns null when the attribute is absent, is not a parseable integer, or equals
      /// long.MinValue; otherwise it returns whole days.
      /// </summary>
      private int? GetMinimumPasswordAge(SearchResultEntry searchResultEntry)
        {
            var passwordChangeableDate =
                searchResultEntry.GetStringAttribute(ActiveDirectoryDomainAttribute.PasswordChangeableDate
                    .GetDescription() ?? "", _logger);

            int? minimumPasswordAge = null;

            if (passwordChangeableDate != null &&
                long.TryParse(passwordChangeableDate, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var minimumPasswordAgeLong) &&
                minimumPasswordAgeLong != long.MinValue)
            {
                minimumPasswordAge = ConvertAdPasswordAge(minimumPasswordAgeLong);
            }

            return minimumPasswordAge;
        }

        /// <summary>
        /// Follows the same parse-and-convert steps as the minimum age, on the other attribute.
        /// </summary>
        private int? GetMaximumPasswordAge(SearchResultEntry searchResultEntry)
        {
            var maxPwdAge =
                searchResultEntry.GetStringAttribute(ActiveDirectoryDomainAttribute.PasswordExpirationDate
                    .GetDescription(), _logger);

            int? maximumPasswordAge = null;

            // The long.MinValue check filters that one value out before conversion, so it yields
            // null instead of a day count.
            if (maxPwdAge != null &&
                long.TryParse(maxPwdAge, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var maximumPasswordAgeLong) &&
                maximumPasswordAgeLong != long.MinValue)
            {
                maximumPasswordAge = ConvertAdPasswordAge(maximumPasswordAgeLong);
            }

            return maximumPasswordAge;
        }

        /// <summary>
        /// The stored value is a negative count of 100-nanosecond ticks, and one day is
        /// 864000000000 ticks. Dividing by the negative constant gives a positive number of days,
        /// truncated toward zero. For example, -25920000000000 / -864000000000 = 30 days.
        /// </summary>
        private static int ConvertAdPasswordAge(long passwordAge)
        {
            // https://docs.microsoft.com/en-us/windows/desktop/ad/maximum-password-age-and-minimum-password-age#maximum-password-age
            return (int)(passwordAge / -864000000000);
        }
}
