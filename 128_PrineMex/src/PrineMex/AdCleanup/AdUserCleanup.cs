/*
 * Checks the AD user records stored for one scanning server against the directory, deletes the
 * ones that are gone or disabled, and refreshes the rest. Cleanup opens one connection and context
 * and marks this server's cached cleanup status Running. It then loads users, passing the
 * unavailable domain names to GetAll. GetADUsersWhereUserIsRemovedOrDisabled fetches statuses per
 * domain and removes users as the RMADUSER and RMDIUSER flags allow. It returns the surviving
 * users together with a per-domain status map. When REFRADUSERS is set, CleanupRefreshAdUsers
 * looks each survivor up again and reuses that map. The status ends as Idle on success or Error on
 * failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Interfaces;

namespace PrineMex.AdCleanup
{
  public class AdUserCleanup
  {
    private readonly ITsysASServersCachedRow _server;
    private readonly IActiveDirectory _activeDirectory;
    private readonly IAdUserManager _adUserManager;
    private readonly IAssetUserRelationManager _assetUserRelationManager;
    private readonly IDB _db;
    /// <summary>
    /// Keys are domain names compared after ToLower, so entries must be stored lower case to match;
    /// the same table is handed on to the directory calls.
    /// </summary>
    private readonly Hashtable _domainsNotAvailableList;
    private readonly IScanConfig _scanConfig;
    /// <summary>
    /// Milliseconds passed to Thread.Sleep after each disabled-user removal and each refresh
    /// lookup, and to GetADObjectsStatuses; with the default 0, Sleep(0) only yields the thread.
    /// </summary>
    private readonly int _throttleTime;

    /// <summary>
    /// Every dependency except throttleTime is required; a null argument throws
    /// ArgumentNullException before any field is used.
    /// </summary>
    public AdUserCleanup(IDB db, ITsysASServersCachedRow server, IActiveDirectory activeDirectory,
      IAdUserManager adUserManager, IAssetUserRelationManager assetUserRelationManager, Hashtable domainsNotAvailableList,
      IScanConfig scanConfig, int throttleTime = 0)
    {
      _db = db ?? throw new ArgumentNullException(nameof(db));
      _server = server ?? throw new ArgumentNullException(nameof(server));
      _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
      _adUserManager = adUserManager ?? throw new ArgumentNullException(nameof(adUserManager));
      _assetUserRelationManager = assetUserRelationManager ?? throw new ArgumentNullException(nameof(assetUserRelationManager));
      _domainsNotAvailableList = domainsNotAvailableList ?? throw new ArgumentNullException(nameof(domainsNotAvailableList));
      _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
      _throttleTime = throttleTime;
    }

    /// <summary>
    /// Any exception is rethrown after the status is recorded. If ThisServerCachedConfiguration is
    /// null, the assignment before the load throws, and the catch rethrows without touching the
    /// status again.
    /// </summary>
    public void Cleanup()
    {
      try
      {
        // Using declarations dispose the context and then the connection when the try block exits,
        // on success or on throw.
        using var conn = _db.NewDbConnection();
        using DatabaseContext context = new DatabaseContext(conn);
        Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, "Cleanup AD users");

        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdUser = CleanupStatus.Running;

        List<AdUser> adUserList = _adUserManager.GetAll(context, _domainsNotAvailableList.Keys.Cast<string>().ToList());
        // When neither removal flag is set, the list comes back unchanged and the status map stays
        // empty, so every later refresh lookup gets a null status.
        adUserList = GetADUsersWhereUserIsRemovedOrDisabled(context, adUserList, out Dictionary<string, Dictionary<string, AdObjectStatusInfo>> usernameDomainWithStatus);

        if (_server.REFRADUSERS)
        {
          CleanupRefreshAdUsers(adUserList, conn, usernameDomainWithStatus);
        }

        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdUser = CleanupStatus.Idle;
      }
      catch (Exception)
      {
        if (_scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration == null)
          throw;

        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdUser = CleanupStatus.Error;
        throw;
      }
    }

    /// <summary>
    /// Returns only users confirmed to exist and be enabled, not the input list. An exception
    /// inside the loop is logged, not rethrown, and the users collected so far are returned.
    /// Example: if the second of three domains throws, only the first domain's survivors are
    /// refreshed.
    /// </summary>
    private List<AdUser> GetADUsersWhereUserIsRemovedOrDisabled(DatabaseContext context, List<AdUser> adUserList,
      out Dictionary<string, Dictionary<string, AdObjectStatusInfo>> usernameDomainWithStatus)
    {
      usernameDomainWithStatus = new Dictionary<string, Dictionary<string, AdObjectStatusInfo>>();

      if (!_server.RMADUSER && !_server.RMDIUSER)
        return adUserList;

      List<AdUser> onlyExistingUsersToRefreshUserInfo = new();

      try
      {
        if (_server.RMADUSER)
          Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, $"Cleanup RMADUSER ({adUserList.Count})");

        if (_server.RMDIUSER)
          Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, $"Cleanup RMDIUSER ({adUserList.Count})");

        // remove AD users per domain
        Dictionary<string, List<AdUser>> adUsersByDomain = adUserList.Where(x => x.Userdomain != null).GroupBy(x => x.Userdomain).ToDictionary(e => e.Key, ex => ex.ToList());
        // Users with a null Userdomain are left out of the grouping, so they are neither checked
        // nor refreshed once either flag is on. Grouping is case-sensitive, but the availability
        // check lower-cases the name.
        foreach (var domain in adUsersByDomain.Keys)
        {
          if (_domainsNotAvailableList.ContainsKey(domain.ToLower()))
          {
            Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, $"Cleanup RMADUSER/RMDIUSER - Users in {domain} skipped due to domain unavailable");
            continue;
          }

          // The result is keyed by username, and each value carries StillExists and IsDisabled for
          // that name.
          var stillExistingAdUsers = _activeDirectory.GetADObjectsStatuses(adUsersByDomain[domain].Select(db => db.Username).ToList(), domain, _domainsNotAvailableList, LogSection.Cleanup, _throttleTime);

          // store for future use by RefreshAdUsers
          usernameDomainWithStatus[domain] = stillExistingAdUsers;

          // Both removals can run for the same domain; missing users are removed before disabled
          // ones.
          if (_server.RMADUSER)
            RemoveAdUsersNotInAd(context, stillExistingAdUsers, domain);

          if (_server.RMDIUSER)
            RemoveAdUsersDisabledInAd(context, stillExistingAdUsers, domain);

          // refresh AD user information only if user exists and isn't disabled
          Dictionary<string, AdUser> adUsersForCurrentAdDomain = adUsersByDomain[domain].GroupBy(db => db.Username).ToDictionary(e => e.Key, ex => ex.First());

          // Duplicate usernames in a domain collapse to their first record, and status keys with
          // no stored record are dropped by the null filter. Example: a enabled, b disabled, c
          // missing gives only a's record.
          onlyExistingUsersToRefreshUserInfo.AddRange(stillExistingAdUsers.Where(stillExistingAdUser => !stillExistingAdUser.Value.IsDisabled && stillExistingAdUser.Value.StillExists).Select(stillExistingAdUser => adUsersForCurrentAdDomain.GetValueOrDefault(stillExistingAdUser.Key)).Where(x => x != null));
        }
      }
      catch (Exception e)
      {
        Logger.Info(e, "Error during remove users not in AD: CLEANUP RMADUSER ");
      }

      return onlyExistingUsersToRefreshUserInfo;
    }

    /// <summary>
    /// Deletes both the user record and its asset-user relations. A failure for one user is logged
    /// and the loop continues, and the pause runs even after a failure.
    /// </summary>
    private void RemoveAdUsersDisabledInAd(DatabaseContext context, Dictionary<string, AdObjectStatusInfo> stillExistingAdUsers, string adDomainName)
    {
      foreach (var adUserRemovedInAd in stillExistingAdUsers.Where(r => r.Value.IsDisabled))
      {
        try
        {
          _adUserManager.RemoveBy(adUserRemovedInAd.Key, adDomainName, context);
          _assetUserRelationManager.RemoveBy(adUserRemovedInAd.Key, adDomainName, context);

          Logger.DBG($@"Cleanup RMDIUSER - {adDomainName}\{adUserRemovedInAd.Key} removed by AD disabled user cleanup (disabled in AD)");
        }
        catch (Exception e)
        {
          Logger.DBG(e, "RMDIUSER");
        }
        Thread.Sleep(_throttleTime);
      }
    }

    /// <summary>
    /// Deletes only the user record, leaves the relations untouched, and does not pause between
    /// users; each failure is logged and skipped.
    /// </summary>
    private void RemoveAdUsersNotInAd(DatabaseContext context, Dictionary<string, AdObjectStatusInfo> stillExistingAdUsers, string adDomainName)
    {
      foreach (var adUserRemovedInAd in stillExistingAdUsers.Where(r => r.Value.StillExists == false))
      {
        try
        {
          _adUserManager.RemoveBy(adUserRemovedInAd.Key, adDomainName, context);
          Logger.DBG($@"Cleanup RMADUSER - {adDomainName}\{adUserRemovedInAd.Key} removed by AD user cleanup (does not exist in AD)");
        }
        catch (Exception e)
        {
          Logger.DBG(e, "Error during remove users not in AD: RMADUSER");
        }
      }
    }

    /// <summary>
    /// Unavailable domains are filtered here again, because the list is not filtered by domain when
    /// both removal flags are off. One try covers all the domains, so a single exception stops
    /// every remaining lookup.
    /// </summary>
    private void CleanupRefreshAdUsers(List<AdUser> users, IDbConnection conn, Dictionary<string, Dictionary<string, AdObjectStatusInfo>> usernameDomainWithStatus)
    {
      try
      {
        Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, "Cleanup REFRADUSERS");

        var usersGroupedByDomain = users
          .Where(db => db.Userdomain != null && !_domainsNotAvailableList.ContainsKey(db.Userdomain.ToLower()))
          .GroupBy(x => x.Userdomain)
          .ToDictionary(e => e.Key, ex => ex.ToList());

        foreach (var domain in usersGroupedByDomain)
        {
          // A fresh dictionary for each domain, passed by ref and shared across that domain's
          // lookups.
          Dictionary<string, object> extraDomainInfo = new Dictionary<string, object>();
          Logger.LogSection(LogSection.Cleanup, LogLevel.InformationalDebugging, $"Cleanup REFRADUSERS - domain: {domain.Value.First().Userdomain} ({domain.Value.Count})");
          foreach (var adUser in domain.Value)
          {
            // The status is null when the domain or username was not checked, for example when
            // both removal flags are off.
            AdObjectStatusInfo userToRefresh = (usernameDomainWithStatus != null && usernameDomainWithStatus.ContainsKey(adUser.Userdomain) && usernameDomainWithStatus[adUser.Userdomain].ContainsKey(adUser.Username))
              ? usernameDomainWithStatus[adUser.Userdomain][adUser.Username]
              : null;

            _activeDirectory.UserLookup(adUser.Username, adUser.Userdomain, _domainsNotAvailableList, conn, ref extraDomainInfo, true, userToRefresh);
            Thread.Sleep(_throttleTime);
          }
        }
      }
      catch (Exception e)
      {
        Logger.Info(e, "CLEANUP REFRADUSERS ");
      }
    }
  }
}
