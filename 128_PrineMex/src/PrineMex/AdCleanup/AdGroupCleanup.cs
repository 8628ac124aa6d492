/*
 * Removes database records of AD groups whose accounts no longer exist in their Active Directory
 * domain. Cleanup opens a connection and context, marks this server's cached AD group cleanup
 * status Running, loads every group with its AD object, and runs RemoveNotFoundAdGroups only when
 * the server row enables it, then sets the status to Finished, or to Error on failure.
 * RemoveNotFoundAdGroups groups the records by domain and skips domains listed as unavailable. It
 * then asks the directory for the status of each domain's account names and removes each group
 * reported missing under the shared AD relations lock.
 */
namespace PrineMex.AdCleanup {
    using Miletra.EF.Toolkit;
    using PrineMex.BL;
    using PrineMex.DL;
    using PrineMex.Domain.ActiveDirectory;
    using PrineMex.Domain.Enums;
    using PrineMex.IBL.ActiveDirectory;
    using PrineMex.IBL.DatabaseCache;
    using PrineMex.Logging;
    using PrineMex.Utilities.Data;
    using PrineMex.AD;
    using PrineMex.Interfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// The AD group cleanup.
    /// </summary>
    public class AdGroupCleanup {

        /// <summary>
        /// The container
        /// </summary>
        private readonly ITsysASServersCachedRow container;

        /// <summary>
        /// The active directory
        /// </summary>
        private readonly IActiveDirectory activeDirectory;

        /// <summary>
        /// The ad group manager
        /// </summary>
        private readonly IAdGroupManager adGroupManager;

        private readonly IDB db;
        /// <summary>
        /// Looked up with lowercased domain names, so its keys are expected in lowercase; it is
        /// also handed to each status query.
        /// </summary>
        private readonly Hashtable domainsNotAvailableList;
        private readonly IScanConfig scanConfig;
        /// <summary>
        /// Milliseconds to sleep after each missing group is handled; it is also passed to the
        /// status query. Defaults to 0.
        /// </summary>
        private readonly int throttleTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdGroupCleanup"/> class.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="server">The server.</param>
        /// <param name="activeDirectory">The active directory.</param>
        /// <param name="adGroupManager">The ad group manager.</param>
        /// <param name="domainsNotAvailableList">The domains not available list.</param>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="throttleTime"></param>
        /// <exception cref="System.ArgumentNullException">db</exception>
        public AdGroupCleanup(IDB db, ITsysASServersCachedRow server, IActiveDirectory activeDirectory,
            IAdGroupManager adGroupManager, Hashtable domainsNotAvailableList, IScanConfig scanConfig,
            int throttleTime = 0) {
            this.db = db ?? throw new ArgumentNullException("db");
            this.container = server ?? throw new ArgumentNullException("server");
            this.activeDirectory = activeDirectory ?? throw new ArgumentNullException("activeDirectory");
            this.adGroupManager = adGroupManager ?? throw new ArgumentNullException("adGroupManager");
            this.domainsNotAvailableList = domainsNotAvailableList ?? throw new ArgumentNullException("domainsNotAvailableList");
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.throttleTime = throttleTime;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public void Cleanup() {
            try {
                using IDbConnection connection = this.db.NewDbConnection();
                using DatabaseContext context = new DatabaseContext(connection);
                Logger.LogSection(LogSection.Cleanup, LogLevel.Cleanup, "Cleanup AD groups");

                this.scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdGroup = CleanupStatus.Running;
                List<AdGroup> adGroups = this.adGroupManager.GetAllIncludingAdObjects(context);
                // When this flag is off, the groups are still loaded and the status still ends as
                // Finished, with nothing removed.
                if (this.container.RemoveNotFoundAdGroups) {
                    this.RemoveNotFoundAdGroups(context, adGroups);
                }

                this.scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdGroup = CleanupStatus.Finished;
            } catch (Exception) {
                // With no cached configuration, setting the status would throw a
                // NullReferenceException, so the original exception is rethrown unchanged.
                if (this.scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration == null) {
                    throw;
                }

                this.scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AdGroup = CleanupStatus.Error;
                throw;
            }
        }

        /// <summary>
        /// Removes the not found ad groups.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="adGroups">The ad group to remove.</param>
        private void RemoveNotFoundAdGroups(DatabaseContext context, List<AdGroup> adGroups) {
            // Failures in this method are logged at Info and swallowed, so Cleanup still records
            // Finished afterwards.
            try {
                Logger.LogSection(LogSection.Cleanup, LogLevel.Cleanup, $"Cleanup RemoveNotFoundAdGroups ({adGroups.Count})");

                // Groups lacking an AD object or domain are dropped. Grouping keeps the domain's
                // original case, so "Corp.Local" and "corp.local" become two queries, but both are
                // filtered by the single "corp.local" availability key.
                var adObjectToCheckByDomain =
                        adGroups
                        .Where(e => e.AdObject?.Domain != null && !domainsNotAvailableList.ContainsKey(e.AdObject.Domain.ToLowerInvariant()))
                        .GroupBy(by => by.AdObject.Domain)
                        .ToDictionary(e => e.Key, e => e.ToList());

                foreach (string key in adObjectToCheckByDomain.Keys) {
                    // Only entries whose StillExists is false are enumerated; each entry's key is
                    // compared with SamAccountName below.
                    using var statuses = this.activeDirectory
                        .GetADObjectsStatuses(
                            adObjectToCheckByDomain[key].Select(sel => sel.AdObject.SamAccountName).ToList(),
                            key,
                            this.domainsNotAvailableList,
                            LogSection.Cleanup,
                            this.throttleTime)
                        .Where(e => !e.Value.StillExists)
                        .GetEnumerator();

                    while (statuses.MoveNext()) {
                        var status = statuses.Current;

                        try {
                            // The match uses case-sensitive string Equals and returns only the
                            // first group with that account name, so a duplicate name in the same
                            // domain leaves its later records in place.
                            AdGroup adGroup =
                                adObjectToCheckByDomain[key]
                                .FirstOrDefault(db => db.AdObject.SamAccountName.Equals(status.Key));

                            // Removal and cache invalidation share one hold of AdRelationsLock, so
                            // no other holder of that lock sees the group removed while its caches
                            // are still valid.
                            lock (this.scanConfig.AdRelationsLock) {
                                this.adGroupManager.Remove(adGroup, context);

                                if (adGroup?.AdObject != null) {
                                    ADObject.InvalidateCaches(adGroup.AdObject.Id, this.scanConfig.AdRelationsLock);
                                }
                            }

                            Logger.DBG("Cleanup RemoveNotFoundAdGroups - " + status.Key + " removed by AD group cleanup (does not exist in AD)");

                        } catch (Exception exc) {
                            // A failure on one group is logged, and the loop moves on to the next
                            // missing account.
                            Logger.DBG(exc, "Error during remove groups not in AD: RemoveNotFoundAdGroups");
                        }

                        // The sleep runs after every missing group, including ones whose removal
                        // failed; with the default of 0 it only yields the thread's time slice.
                        Thread.Sleep(this.throttleTime);
                    }
                }
            } catch (Exception ex) {
                Logger.Info(ex, "Error during remove groups not in AD: CLEANUP RemoveNotFoundAdGroups ");
            }
        }
    }
}
