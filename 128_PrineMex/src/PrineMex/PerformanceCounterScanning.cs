/*
 * Queues performance-counter rescans for the assets that this scan server handles. Each Scan call
 * takes the cached targets that are due now and resolves each one, according to its group type, to
 * the ids of Windows Server and Linux assets on this server. It then queues a rescan for every
 * asset not scanned within the last 290 seconds, and for each target it writes a scan row holding
 * the time and any error text. Interrupt and Continue toggle a flag that Scan polls before the run
 * and between targets and assets, so an interrupted run stops at the next check rather than at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Sql;

namespace PrineMex
{
    public class PerformanceCounterScanning : Interfaces.IPerformanceCounterScanning
    {
        readonly IScanConfig scanConfig;
        readonly IDbContextFactory contextFactory;
        readonly IDB database;
        readonly IAssetRepository assetRepo;
        readonly IDynamicGroupRepository dynamicGroupRepo;
        readonly IPerformanceCounterTargetScanRepository targetScanRepository;
        readonly IPerformanceCountersScanRepository countersScanRepository;
        readonly IDateTimeService dateTimeProvider;
        /// <summary>
        /// Set by Interrupt and cleared by Continue. It is read without locking, only between steps
        /// of Scan.
        /// </summary>
        bool interrupted;

        public PerformanceCounterScanning(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory, IDB db,
            IAssetRepository assetRepository, IDynamicGroupRepository dynamicGroupRepository,
            IPerformanceCounterTargetScanRepository performanceCounterTargetScanRepository,
            IPerformanceCountersScanRepository performanceCountersScanRepository, IDateTimeService dateTimeService)
        {
            if (scanConfiguration == null)
                throw new ArgumentNullException(nameof(scanConfiguration));

            if (dbContextFactory == null)
                throw new ArgumentNullException(nameof(dbContextFactory));

            if (db == null)
                throw new ArgumentNullException(nameof(db));

            if (assetRepository == null)
                throw new ArgumentNullException(nameof(assetRepository));

            if (dynamicGroupRepository == null)
                throw new ArgumentNullException(nameof(dynamicGroupRepository));

            if (performanceCounterTargetScanRepository == null)
                throw new ArgumentNullException(nameof(performanceCounterTargetScanRepository));

            if (performanceCountersScanRepository == null)
                throw new ArgumentNullException(nameof(performanceCountersScanRepository));

            if (dateTimeService == null)
                throw new ArgumentNullException(nameof(dateTimeService));

            this.scanConfig = scanConfiguration;
            this.contextFactory = dbContextFactory;
            database = db;
            this.assetRepo = assetRepository;
            this.dynamicGroupRepo = dynamicGroupRepository;
            targetScanRepository = performanceCounterTargetScanRepository;
            countersScanRepository = performanceCountersScanRepository;
            dateTimeProvider = dateTimeService;
        }

        public void Interrupt()
        {
            interrupted = true;
        }

        public void Continue()
        {
            interrupted = false;
        }

        /// <summary>
        /// One database context is created for the whole run and disposed in the finally block, so
        /// every repository call within a run shares it.
        /// </summary>
        public void Scan(IDbConnection dbConnection)
        {
            if (interrupted)
                return;

            // Nothing happens when the cache is absent or empty. The pattern also binds the
            // non-empty collection used by the filter below.
            if (scanConfig.PerformanceCounterTargetsCache?.CachedItems is not { Count: > 0 } performanceCounterTargets)
                return;

            var dbContext = contextFactory.Create(dbConnection);

            try
            {
                var databaseDateTime = dateTimeProvider.GetDatabaseDateTime();
                // IsScanNow is evaluated against one database time that is read once per run, so
                // all targets in a run are judged at the same instant.
                var performanceCounterTargetsToScan = performanceCounterTargets
                    .Where(e => e.IsScanNow(scanConfig.ThisServer, databaseDateTime))
                    .ToList();

                // Returning here still disposes the context through finally, but it skips the
                // cache update and the end log below.
                if (performanceCounterTargetsToScan.IsNullOrEmpty())
                    return;

                Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Debug, "PerformanceCounterScanningJob: Trigger PerformanceCounter scanning");
                foreach (var performanceCounterTarget in performanceCounterTargetsToScan)
                {
                    if (interrupted)
                        break;

                    // Each target keeps one scan row per scan server, matched ignoring case. When
                    // no row exists for this server, a new unsaved one is built, and
                    // AddOrUpdateAndSave below persists either kind.
                    var currentScan = performanceCounterTarget.PerformanceCounterTargetScans.FirstOrDefault(e =>
                        string.Equals(e.ScanServer, scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase));

                    // Record doesn't exist
                    currentScan ??= new PerformanceCounterTargetScan
                                    {
                                        PerformanceCounterTargetId = performanceCounterTarget.Id, ScanServer = scanConfig.ThisServer
                                    };

                    PerformanceCounterTargetScan performanceCounterTargetScan = currentScan;

                    try
                    {
                        // Cleared first so that a row reused from an earlier run does not keep a
                        // stale error after a successful pass.
                        performanceCounterTargetScan.ErrorText = string.Empty;
                        
                        List<int>? assetIds = null;

                        switch (performanceCounterTarget.TargetGroupType)
                        {
                            // None and unknown values record an error and leave assetIds null.
                            // That null falls into the no-assets log below, and the row is still
                            // saved with the error text.
                            case TargetGroupType.None:
                                performanceCounterTargetScan.ErrorText = "Invalid target group type";
                                break;
                            // The report's asset ids are turned into entities through a repository
                            // call that also receives this server's name, and the result is then
                            // narrowed to the two asset types.
                            case TargetGroupType.Report:
                                // Windows Server or Linux.
                                assetIds = assetRepo
                                          .GetAssetByIdsAndScanServer(
                                               GetAssetsFromReport(performanceCounterTarget.ReportQuery, dbConnection)
                                                  .ToList(), scanConfig.ThisServer, dbContext)
                                          .Where(e =>
                                               e.Assettype == AssetTypes.WindowsServer ||
                                               e.Assettype == AssetTypes.Linux).Select(e => e.Id).ToList();
                                break;
                            case TargetGroupType.AssetGroup:
                                // A null Dynamic flag counts as a static group. Dynamic groups are
                                // evaluated by a query whose rows are filtered with a DataTable
                                // select expression on the numeric asset-type values and read
                                // through their AssetID column. Static groups are filtered in
                                // memory by scan server and asset type.
                                if (performanceCounterTarget.AssetGroup.Dynamic.GetValueOrDefault())
                                    assetIds = dynamicGroupRepo.Querybuilder(performanceCounterTarget.AssetGroup.AssetGroupId,
                                                      scanConfig.ThisServer, dbConnection, 0, true, false)
                                                  .Select($"Assettype={(int)AssetTypes.WindowsServer} OR Assettype={(int)AssetTypes.Linux}")
                                                  .Select(x => x.Field<int>("AssetID")).ToList();
                                else
                                    assetIds = assetRepo
                                              .GetAssetsFromGroup(performanceCounterTarget.AssetGroup.AssetGroupId,
                                                   dbContext).Where(e =>
                                                   string.Equals(e.Scanserver, scanConfig.ThisServer,
                                                       StringComparison.InvariantCultureIgnoreCase) &&
                                                   (e.Assettype == AssetTypes.WindowsServer ||
                                                    e.Assettype == AssetTypes.Linux)).Select(e => e.Id).ToList();
                                break;
                            case TargetGroupType.Asset:
                                // Directly assigned assets get the same in-memory filter on scan
                                // server and asset type as a static group.
                                assetIds = performanceCounterTarget.PerformanceCounterTargetAssets.Select(e => e.Asset)
                                                                   .Where(e =>
                                                                        string.Equals(e.Scanserver, scanConfig.ThisServer,
                                                                            StringComparison.InvariantCultureIgnoreCase) &&
                                                                        (e.Assettype == AssetTypes.WindowsServer ||
                                                                         e.Assettype == AssetTypes.Linux))
                                                                   .Select(e => e.Id).ToList();
                                break;
                            default:
                                performanceCounterTargetScan.ErrorText = "Invalid target group type";
                                break;
                        }

                        if (assetIds.IsNullOrEmpty())
                        {
                            Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Debug,
                                $"PerformanceCounterScanningJob: Performance target '{performanceCounterTarget.Name}' doesn't target any Windows or Linux assets with '{scanConfig.ThisServer}' as scan server.");
                        }
                        else
                        {
                            int noAssets = assetIds.Count;
                            int count = 0;

                            // Last scan times are fetched once for all ids. The comparison time is
                            // then read fresh from the database, after target resolution has
                            // finished.
                            var lastScanDateTimes = countersScanRepository.GetLastScanDateTimes(assetIds, database, dbConnection);
                            DateTime currentDateTime = dateTimeProvider.GetDatabaseDateTime();
                            // Assets are queued again only when more than 290 seconds have passed
                            // since their last scan. Example: a last scan 200 seconds ago gives
                            // 200 > 290, which is false, so the asset is skipped. An asset with no
                            // entry uses DateTime.MinValue, so the gap is huge and it is queued.
                            TimeSpan minimumInterval = TimeSpan.FromSeconds(290);

                            for (int i = 0; i < noAssets; i++)
                            {
                                // Breaking here still logs the partial count and saves the
                                // target's scan row.
                                if (interrupted)
                                    break;

                                int assetId = assetIds[i];

                                if (!lastScanDateTimes.TryGetValue(assetId, out DateTime lastScanDateTime))
                                    lastScanDateTime = DateTime.MinValue;

                                if ((currentDateTime - lastScanDateTime) > minimumInterval)
                                {
                                    // When the target's Metrics is null, the fixed fallback value
                                    // is passed instead. The variable count tallies only the
                                    // assets actually queued.
                                    AssetRescanService.ScanAssetById(assetId, ScanMethod.PerformanceCounterScanning, false,
                                        dbConnection, 0, 15, (PerformanceMetrics) (performanceCounterTarget?.Metrics ?? 4095L));
                                    count++;
                                }
                                else
                                    Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Debug, $"PerformanceCounterScanningJob: Asset {assetId} not added to the queue because the previous scan was less than 5 minutes (minimum scanning interval) ago.");
                            }

                            Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Debug, $"PerformanceCounterScanningJob: Added {count} target(s) to queue");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one target is stored in its row and logged, and the loop
                        // goes on with the next target.
                        performanceCounterTargetScan.ErrorText = ex.Message;
                        Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Info, ex, "PerformanceCounterScanningJob: Error scanning performance counters");
                    }

                    // Lastscanned is stamped and saved whether the target succeeded, failed or
                    // found no assets.
                    performanceCounterTargetScan.Lastscanned = dateTimeProvider.GetDatabaseDateTime();
                    targetScanRepository.AddOrUpdateAndSave(performanceCounterTargetScan, dbContext);
                }
            }
            finally
            {
                dbContext?.Dispose();
            }

            // Forces the targets cache to update after a run that had due targets. Runs that
            // returned early, or that threw out of the outer try, do not reach this call.
            scanConfig.PerformanceCounterTargetsCache?.ForceUpdate(null);

            Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Debug, "PerformanceCounterScanningJob: Ended PerformanceCounter scanning");
        }

        /// <summary>
        /// Lazily yields the distinct positive asset ids from the report object named by itemId.
        /// The query runs only when the sequence is enumerated, which here happens in the ToList of
        /// the Report case. An empty id, or a query failure (which is logged), yields no ids.
        /// </summary>
        IEnumerable<int> GetAssetsFromReport(string itemId, IDbConnection dbConnection)
        {
            if (string.IsNullOrEmpty(itemId)) yield break;

            DataTable? dt = null;
            try
            {
                // The report id goes through SqlUtils.QuoteName before it is placed in the FROM
                // clause, and DISTINCT removes duplicate ids.
                string sqlstr = $"SELECT DISTINCT AssetID FROM {SqlUtils.QuoteName(itemId)}";
                dt = database.ExecuteDataset(dbConnection, sqlstr);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PerformanceCountersScanningJob, LogLevel.Error, $"PerformanceCounterScanningJob: Error getting assets for report '{itemId}': {ex.Message}");
            }

            if (dt == null) yield break;

            foreach (DataRow dataRow in dt.Rows)
            {
                // Only converted values above zero are yielded; every other value is dropped.
                int num = Utils.FixDbNullInt(dataRow[0]);
                if (num > 0)
                    yield return num;
            }
            dt.Dispose();
        }
    }
}
