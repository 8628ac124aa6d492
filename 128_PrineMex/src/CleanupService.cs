/*
 * Runs an endless daily cleanup loop for the scan server this process belongs to. Each cycle opens
 * one connection and refreshes the per-server cleanup status cache. It then records the domains to
 * skip in a shared hashtable, starts AD user and AD group cleanup on two background tasks, and
 * runs the remaining steps in a fixed order on the calling thread. Most steps read a switch and a
 * day count from the cached server row, mark their CleanupStatus field Running and then Success or
 * Fail, and catch their own errors so later steps still run. Asset removal goes through
 * DeleteAssetList, which clears per-source detail rows before the tblAssets rows. The statuses are
 * saved once both tasks finish, and the loop then polls every five minutes until the 24-hour
 * schedule comes due.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Miletra.EF.Toolkit;
using Miletra.Scanning;
using PrineMex.BL.Credentials;
using PrineMex.DL.Toolkit;
using PrineMex.AdCleanup;
using PrineMex.Interfaces;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.DL.Repositories.Azure;
using PrineMex.IBL;
using PrineMex.IBL.AzureAd;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.UniTables;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.AssetChangeLog;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DistributedLocking;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using Miletra.FeatureToggles;
using AssetCustomState = PrineMex.Domain.Enums.AssetCustomStateEnum;
using AssetType = PrineMex.Utilities.BaseClasses.AssetTypes;
using WindowsCluster = PrineMex.Domain.WindowsCluster.WindowsCluster;
using WindowsClusterNode = PrineMex.Domain.WindowsCluster.WindowsClusterNode;

/// <summary>
/// Implementation of ICleanup. Periodically, cleans up unwanted data.
/// </summary>
internal sealed class CleanupService :
    ICleanup
{
    /// <summary>
    /// Schedule.
    /// </summary>
    private readonly Schedule _schedule;

    /// <summary>
    /// Memory helper.
    /// </summary>
    private readonly IMemoryHelper _memoryHelper;

    /// <summary>
    /// Scan configuration.
    /// </summary>
    private readonly PrineMex.BL.IScanConfig _scanConfig;

    /// <summary>
    /// Database object.
    /// </summary>
    private readonly IDB _db;

    /// <summary>
    /// Active directory object.
    /// </summary>
    private readonly IActiveDirectory _activeDirectory;

    /// <summary>
    /// Used for the per-cycle retention of Windows cluster logs on this server and, during asset
    /// deletion, for removing logs tied to deleted nodes, Hyper-V guests and clusters that no
    /// longer have a node in use.
    /// </summary>
    private readonly IWindowsClusterLogManager _windowsClusterLogManager;

    /// <summary>
    /// Used for the per-cycle retention of Hyper-V logs on this server and, inside
    /// DeleteHyperVGuests, for removing logs by asset ID and by Hyper-V guest ID.
    /// </summary>
    private readonly IHyperVLogManager _hyperVLogManager;

    /// <summary>
    /// Read and written only by DeleteUnusedWindowsClusters, which lists every cluster and removes
    /// those without a node that points at an asset.
    /// </summary>
    private readonly IWindowsClusterManager _windowsClusterManager;

    /// <summary>
    /// Maps asset IDs to cluster node IDs, unlinks nodes from deleted assets, lists all nodes so
    /// the clusters still in use can be derived, and removes the nodes of a cluster being deleted.
    /// </summary>
    private readonly IWindowsClusterNodeManager _windowsClusterNodeManager;

    /// <summary>
    /// Works through an IDbContext rather than raw SQL: it fetches asset radar assets not seen
    /// since a cutoff and removes assets by ID, singly for Hyper-V guest assets or as a list for
    /// radar assets.
    /// </summary>
    private readonly IAssetManager _assetManager;

    /// <summary>
    /// Dependency initialized variable for IAssetCustomManager
    /// </summary>
    private readonly IAssetCustomManager _assetCustomManager;

    /// <summary>
    /// Finds the Hyper-V guests whose guest asset is among the IDs being deleted, and removes guest
    /// rows by guest ID before their asset is removed.
    /// </summary>
    private readonly IHyperVGuestManager _hyperVGuestManager;

    /// <summary>
    /// Handed only to the AD user cleanup task. This class makes no calls on it directly.
    /// </summary>
    private readonly IAssetUserRelationManager _assetUserRelationManager;

    /// <summary>
    /// Supplies the user domain list checked at the start of every cycle, and is also handed to the
    /// AD user cleanup task.
    /// </summary>
    private readonly PrineMex.IBL.ActiveDirectory.IAdUserManager _adUserManager;

    /// <summary>
    /// Handed only to the AD group cleanup task.
    /// </summary>
    private readonly PrineMex.IBL.ActiveDirectory.IAdGroupManager _adGroupManager;

    /// <summary>
    /// Asset Radar Manager
    /// </summary>
    private readonly PrineMex.IBL.Recognition.IAssetRadarManager _assetRadarManager;

    /// <summary>
    /// Dependency initialized variable for IDbContextFactory
    /// </summary>
    private readonly IDbContextFactory _dbContextFactory;

    /// <summary>
    /// Dependency initialized variable for IDateTimeService
    /// </summary>
    private readonly PrineMex.Utilities.IDateTimeService _dateTimeService;
    /// <summary>
    /// Purged by RemoveOldRecognitionData, once through the 14-day old-and-unlinked rule and once
    /// more through RemoveOldHua.
    /// </summary>
    private readonly IDeviceFingerPrintRepository _deviceFingerPrintRepository;
    /// <summary>
    /// Purged by RemoveOldRecognitionData through the 14-day old-and-unlinked rule.
    /// </summary>
    private readonly IDeviceRecognitionRepository _deviceRecognitionRepository;
    /// <summary>
    /// Purged by RemoveOldRecognitionData through the 14-day old-and-unlinked rule, as the third
    /// and last repository in that step.
    /// </summary>
    private readonly ISystemRecognitionQueueRepository _systemRecognitionQueueRepository;
    /// <summary>
    /// Runs the Azure AD user, group and device cleanups. Its device removal is also called for
    /// every asset batch in DeleteAssetList, but only while the MS Graph Azure AD scanning toggle
    /// is on.
    /// </summary>
    private readonly IAzureAdManager _azureAdManager;
    /// <summary>
    /// Checked for logs older than the cutoff before anything is deleted, so the status field is
    /// only touched when there is work to do.
    /// </summary>
    private readonly IAssetChangeLogRepository _assetChangeLogRepository;
    /// <summary>
    /// Deletes local installation notifications through a context created per cycle. Which rows
    /// count as old is decided inside the manager.
    /// </summary>
    private readonly ILocalInstallationNotificationManager _localInstallationNotificationManager;
    /// <summary>
    /// Removes expired entries for a given day count, called once per cycle from
    /// RemovedExpiredLaps.
    /// </summary>
    private readonly ILapsCredentialManager _lapsCredentialManager;
    /// <summary>
    /// Receives the UniTableCleanupDays value and a context once per cycle, and decides itself what
    /// to remove.
    /// </summary>
    private readonly IUniTableManager _uniTableManager;
    /// <summary>
    /// Persists the cached per-server status object once per cycle, and only after both background
    /// tasks have finished.
    /// </summary>
    private readonly ICleanupConfigurationManager _cleanupConfigurationManager;
    /// <summary>
    /// Deletes the per-asset macOS information rows while an asset batch is being removed, one
    /// asset at a time.
    /// </summary>
    private readonly IMacOsInfoRepository _macOsInfoRepository;
    /// <summary>
    /// Deletes the per-asset Linux system rows while an asset batch is being removed, one asset at
    /// a time.
    /// </summary>
    private readonly ILinuxSystemRepository _linuxSystemRepository;
    /// <summary>
    /// Queried only by RemoveOrphanedIntuneApplications, which does nothing while the Intune scan
    /// type is reported busy.
    /// </summary>
    private readonly IScanProgress _scanProgress;
    /// <summary>
    /// Creates the named cross-process lock that PurgeNtLogMessages must hold before it deletes
    /// message rows.
    /// </summary>
    private readonly IDistributedLockProvider _lockProvider;

    /// <summary>
    /// Constructor initializing fields through dependency injection.
    /// </summary>
    public CleanupService(
        IMemoryHelper memoryHelper,
        PrineMex.BL.IScanConfig scanConfig,
        IDB db,
        IActiveDirectory activeDirectory,
        IWindowsClusterLogManager windowsClusterLogManager,
        IHyperVLogManager hyperVLogManager,
        IWindowsClusterManager windowsClusterManager,
        IWindowsClusterNodeManager windowsClusterNodeManager,
        IAssetManager assetManager,
        IHyperVGuestManager hyperVGuestManager,
        IAssetUserRelationManager assetUserRelationManager,
        PrineMex.IBL.ActiveDirectory.IAdUserManager adUserManager,
        PrineMex.IBL.ActiveDirectory.IAdGroupManager adGroupManager,
        PrineMex.IBL.Recognition.IAssetRadarManager assetRadarManager,
        IDbContextFactory dbContextFactory,
        PrineMex.Utilities.IDateTimeService dateTimeService,
        IAssetCustomManager assetCustomManager,
        IDeviceFingerPrintRepository deviceFingerPrintRepository,
        IDeviceRecognitionRepository deviceRecognitionRepository,
        ISystemRecognitionQueueRepository systemRecognitionQueueRepository,
        IAzureAdManager azureAdManager,
        IAssetChangeLogRepository assetChangeLogRepository,
        ILocalInstallationNotificationManager localInstallationNotificationManager,
        ILapsCredentialManager lapsCredentialManager,
        IUniTableManager uniTableManager,
        ICleanupConfigurationManager cleanupConfigurationManager,
        IMacOsInfoRepository macOsInfoRepository,
        ILinuxSystemRepository linuxSystemRepository,
        IScanProgress scanProgress,
        IDistributedLockProvider distributedLockProvider)
    {
        // Every dependency is required. A null argument fails construction with
        // ArgumentNullException naming that parameter, so the methods below never null-check these
        // fields.
        _memoryHelper = memoryHelper ?? throw new ArgumentNullException(nameof(memoryHelper));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        _windowsClusterLogManager = windowsClusterLogManager ?? throw new ArgumentNullException(nameof(windowsClusterLogManager));
        _hyperVLogManager = hyperVLogManager ?? throw new ArgumentNullException(nameof(hyperVLogManager));
        _windowsClusterManager = windowsClusterManager ?? throw new ArgumentNullException(nameof(windowsClusterManager));
        _windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
        _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
        _hyperVGuestManager = hyperVGuestManager ?? throw new ArgumentNullException(nameof(hyperVGuestManager));
        _assetUserRelationManager = assetUserRelationManager ?? throw new ArgumentNullException(nameof(assetUserRelationManager));
        _adUserManager = adUserManager ?? throw new ArgumentNullException(nameof(adUserManager));
        _adGroupManager = adGroupManager ?? throw new ArgumentNullException(nameof(adGroupManager));
        _assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
        _deviceFingerPrintRepository = deviceFingerPrintRepository ?? throw new ArgumentNullException(nameof(deviceFingerPrintRepository));
        _deviceRecognitionRepository = deviceRecognitionRepository ?? throw new ArgumentNullException(nameof(deviceRecognitionRepository));
        _systemRecognitionQueueRepository = systemRecognitionQueueRepository ?? throw new ArgumentNullException(nameof(systemRecognitionQueueRepository));
        _azureAdManager = azureAdManager ?? throw new ArgumentNullException(nameof(azureAdManager));
        _assetChangeLogRepository = assetChangeLogRepository ?? throw new ArgumentNullException(nameof(assetChangeLogRepository));
        _localInstallationNotificationManager = localInstallationNotificationManager ?? throw new ArgumentNullException(nameof(localInstallationNotificationManager));
        _lapsCredentialManager = lapsCredentialManager ?? throw new ArgumentNullException(nameof(lapsCredentialManager));
        _uniTableManager = uniTableManager ?? throw new ArgumentNullException(nameof(uniTableManager));
        _cleanupConfigurationManager = cleanupConfigurationManager ?? throw new ArgumentNullException(nameof(cleanupConfigurationManager));
        _macOsInfoRepository = macOsInfoRepository ?? throw new ArgumentNullException(nameof(macOsInfoRepository));
        _linuxSystemRepository = linuxSystemRepository ?? throw new ArgumentNullException(nameof(linuxSystemRepository));
        _scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
        _lockProvider = distributedLockProvider ?? throw new ArgumentNullException(nameof(distributedLockProvider));
        // The schedule is anchored at the database clock time of construction, with a step of 24
        // hours in ticks. CleanUp asks it for the next slot after every finished cycle.
        _schedule = Schedule.CreateSchedule(_dateTimeService.GetDatabaseDateTime().Ticks, new TimeSpan(24, 0, 0).Ticks, 0, 0);
    }

    private static readonly string BasicCleanupQuery = $@"SELECT tblAssets.AssetID, tblAssets.AssetName FROM tblAssets
                            INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                            LEFT OUTER JOIN tblAirWatchDevice ON tblAirWatchDevice.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN tblIntuneDevice ON tblIntuneDevice.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN tblAzureResourceGroup ON tblAzureResourceGroup.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN tblAWSContainer ON tblAWSContainer.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN tblAWSInstance ON tblAWSInstance.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN tblChromeOs ON tblChromeOs.AssetId = tblAssets.AssetID
                            LEFT OUTER JOIN (SELECT MAX(LastChanged) AS LastChanged, AssetId FROM tblIndirectScan GROUP BY AssetId) IndirectScan ON IndirectScan.AssetId = tblAssets.AssetID
                            WHERE
                            (
                                (tblAirWatchDevice.AirWatchDeviceId IS NOT NULL OR (tblAssets.ScannedBy & {(int)ScannedBy.Airwatch}) > 0) OR
                                (tblIntuneDevice.Id IS NOT NULL OR (tblAssets.ScannedBy & {(int)ScannedBy.Intune}) > 0) OR
                                (tblChromeOs.ChromeOsId IS NOT NULL OR (tblAssets.ScannedBy & {(int)ScannedBy.ChromeOs}) > 0) OR
                                tblAssets.AssetType = {(int)AssetType.AzureVirtualMachine} OR
                                tblAssets.AssetType = {(int)AssetType.Hyperv} OR
                                tblAssets.AssetType IN ({(int)AssetType.AmazonWebServicesAwsInstance}, {(int)AssetType.AmazonWebServicesAwsContainer}) OR
                                (tblAWSContainer.AWSContainerId IS NOT NULL OR tblAWSInstance.AWSInstanceId IS NOT NULL) OR
                                tblAssets.AssetUnique NOT LIKE '________-____-____-____-____________' OR
                                (
                                    tblAzureResourceGroup.Id IS NULL AND
                                    (
                                        tblAssets.AssetType = {(int)AssetType.AzureActiveDirectorygroup} OR
                                        tblAssets.AssetType = {(int)AssetType.AzureActiveDirectoryUser}
                                    )
                                )
                            )
                            AND (tblAssets.Firstseen IS NULL OR tblAssets.Firstseen < @LASTHOUR)
                            AND (tblAssets.Lastseen IS NULL OR tblAssets.Lastseen < @DATE)
                            AND (tblAssets.LastActiveScan IS NULL OR tblAssets.LastActiveScan < @DATE)
                            AND (tblAssets.LastIPScan IS NULL OR tblAssets.LastIPScan < @DATE)
                            AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL)
                            AND (IndirectScan.LastChanged IS NULL OR IndirectScan.LastChanged < @DATE)
                            AND tblAssets.Scanserver = @Scanserver";

    /// <summary>
    /// Read once when the type initializes, so changing the setting needs a restart. Only the exact
    /// value "0" drops the LastScheduled age filter; a missing setting (null) or any other value
    /// keeps it, and the fragment is appended right after BasicCleanupQuery.
    /// </summary>
    private static readonly string LastScheduledCleanupCriteria = ConfigurationManager.AppSettings["CleanupLastScheduled"] == "0" ? "" : " AND (tblAssets.LastScheduled IS NULL OR tblAssets.LastScheduled < @DATE)";

    /// <summary>
    /// Scan server name, escaped for use inside a quoted SQL literal.
    /// </summary>
    private string SqlThisServer => _scanConfig.ThisServer?.Replace("'", "''");

    /// <summary>
    /// Runs the cleanup once per day with the configured settings.
    /// </summary>
    public void CleanUp()
    {
        // One hashtable lives for the whole process. SetUnavailableDomains clears and refills it
        // at the start of each cycle, and the two background tasks and the main thread all read it
        // during that cycle.
        var adObjectStatusesData = new Hashtable();

        // The loop never ends; both catch blocks only log, so a failed cycle still falls through
        // to the wait and the next cycle.
        while (true)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Starting cleanup");

            try
            {
                // Every step of the cycle shares this one connection. The using block disposes it
                // at the end of the cycle, including when a step throws.
                using (var db = _db.NewDbConnection(185, "CleanUp", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                {
                    _db.OpenConn(db);

                    // Captured once per cycle and shared with the background tasks. CleanupAssets,
                    // InactivateUnusedMachines and IomtCleanup read the same cache entry again
                    // themselves.
                    var serviceData = _scanConfig.TsysAsServersCache.ThisServer;

                    // Must come before any step, because each step writes its status into
                    // ThisServerCachedConfiguration, which this refresh loads for the current
                    // cycle.
                    _scanConfig.CleanupConfigurationCache.RefreshCache(_dateTimeService.GetDatabaseDateTime(), db);

                    // Must run before the tasks start and before the AD computer steps. Those
                    // steps skip any domain whose lower-cased name has an entry in the hashtable.
                    SetUnavailableDomains(adObjectStatusesData, db);

                    try
                    {
                        // The same delay in milliseconds is handed to the AD user, AD group and AD
                        // computer cleanups, and RefreshMachineAdInformation sleeps for it after
                        // each computer row.
                        var threadSleepBetweenAdComputer = ConfigurationReader.GetIntSetting("AdCleanupThrottleTimeMs");
                        var tasks = new List<Task>();
                        // The AD user cleanup runs concurrently with every step below and is
                        // awaited only near the end of the cycle.
                        tasks.Add(Task.Run(() =>
                        {
                            // The task runs when no cloud configuration is loaded or when the AD
                            // flag is clear in BlockInOnPrem. For example, with only the Assets
                            // flag set, the masked value differs from AD and the cleanup runs.
                            if(_scanConfig.CloudConfigurationCache?.Config == null || (_scanConfig.TsysConfig.Config.BlockInOnPrem & BlockStates.AD) != BlockStates.AD)
                                new AdUserCleanup(_db, serviceData, _activeDirectory, _adUserManager, _assetUserRelationManager, adObjectStatusesData, _scanConfig, threadSleepBetweenAdComputer).Cleanup();
                        }));
                        // The AD group cleanup runs concurrently under the same AD block check as
                        // the user cleanup task.
                        tasks.Add(Task.Run(() =>
                        {
                            if(_scanConfig.CloudConfigurationCache?.Config == null || (_scanConfig.TsysConfig.Config.BlockInOnPrem & BlockStates.AD) != BlockStates.AD)
                                new AdGroupCleanup(_db, serviceData, _activeDirectory, _adGroupManager, adObjectStatusesData, _scanConfig, threadSleepBetweenAdComputer).Cleanup();
                        }));

                        // Runs before the AD refresh, which joins tblADComputers to tblAssets.
                        // Once duplicates are gone, that join yields one row per asset.
                        DeleteDuplicateAdComputerEntries(db);

                        // Asset removal and inactivation run on this thread while the AD user and
                        // group tasks may still be working.
                        CleanupAssets(db, adObjectStatusesData, threadSleepBetweenAdComputer);

                        // The refresh rechecks every AD computer row left after the duplicate and
                        // asset removals above.
                        RefreshMachineAdInformation(db, adObjectStatusesData, serviceData.REFRADCOMP, threadSleepBetweenAdComputer);

                        // History retention uses the DELHIST switch together with DELHISTDAYS,
                        // both read inside the method.
                        DeleteOldHistory(serviceData, db);

                        // The third argument is true only for a positive day count, so a value of
                        // 0 or less switches the step off. The same pattern holds for the other
                        // retention calls below.
                        DeleteOldEventLogs(serviceData.DELDEPLOYMENTLOGDAYS, db, (serviceData.DELDEPLOYMENTLOGDAYS > 0));

                        // Old event rows are deleted before the message purge, so messages left
                        // without an event by this delete are picked up by the purge in the same
                        // cycle.
                        DeleteOldEvents(serviceData.DELEVENTDAYS, db, (serviceData.DELEVENTDAYS > 0));

                        // The purge takes no day count. It deletes only message rows that no
                        // event, Windows cluster log or Hyper-V log row references.
                        PurgeNtLogMessages(db);

                        // Old rows in tsyserrors for this server are removed when DELSYSLOGDAYS is
                        // positive.
                        DeleteOldSyslogs(serviceData.DELSYSLOGDAYS, db, (serviceData.DELSYSLOGDAYS > 0));

                        // Logon history for Windows, Linux and Mac users is removed in one step
                        // when DELLOGONINFO is positive.
                        DeleteOldLogonInfo(serviceData.DELLOGONINFO, db, (serviceData.DELLOGONINFO > 0));

                        DeleteOldUptimeInfo(serviceData.DELUptimeDays, db, (serviceData.DELUptimeDays > 0));

                        DeleteConfigurationLogDays(serviceData.DelConfigurationLogDays, db, (serviceData.DelConfigurationLogDays > 0));

                        DeleteLoginLogDays(serviceData.DelLoginLogDays, db, (serviceData.DelLoginLogDays > 0));

                        // The server name is passed raw here; DeleteOldPerformanceCounters escapes
                        // quotes itself instead of using SqlThisServer.
                        DeleteOldPerformanceCounters(serviceData.DelPerformanceCounterDays, _scanConfig.ThisServer, db, (serviceData.DelPerformanceCounterDays > 0));

                        DeleteWindowsClusterLogsActions(serviceData.DelWindowsClusterLogsDays, db, serviceData.DelWindowsClusterLogsDays > 0);

                        DeleteHyperVLogsActions(serviceData.DelHyperVLogsDays, db, serviceData.DelHyperVLogsDays > 0);

                        // Asset radar log cleanup uses its own day count and is separate from the
                        // radar asset inactivation and deletion run inside CleanupAssets.
                        RemoveOldAssetRadarLogs(serviceData.DelAssetRadarLogDays, _scanConfig.ThisServer, db, serviceData.DelAssetRadarLogDays > 0);

                        RemoveOldUniTables(serviceData.UniTableCleanupDays, db, serviceData.UniTableCleanupDays > 0);

                        // Unlike the other retention calls, this step can still run with a false
                        // flag when the LAPS feature toggle is on.
                        RemovedExpiredLaps(serviceData.DelLapsDays, db, serviceData.DelLapsDays > 0);

                        // Runs after the bulk deletes above and is skipped when the configuration
                        // sets DoNotShrinkLogFiles.
                        ShrinkDatabaseLog(db);

                        // The Azure AD cleanup checks its feature toggle, the AD block flag and
                        // any running Azure AD scans itself before it touches anything.
                        CleanupAzureAd(serviceData, db);

                        // The change-log cutoff comes from an app setting, not from the server
                        // row.
                        DeleteOldAssetChangeLogs(db);

                        RemoveOldScanHistory(serviceData, db);

                        RemoveCheckedNotifications(db);

                        RemoveCheckedEvents(db);

                        RemoveOldNotifications(db);

                        // Recognition data uses a fixed 14-day cutoff with no per-server switch.
                        RemoveOldRecognitionData(db);

                        RemoveOldLocalInstallationNotifications(db);

                        // Cloud reference rows are removed only after all asset deletions above,
                        // since a row counts as unused only when no remaining asset row refers to
                        // it.
                        RemoveOldCloudReferenceData(db);

                        IomtCleanup(db);

                        // Applications are removed only after the device deletions above, which
                        // may have left them without any device link.
                        RemoveOrphanedIntuneApplications(db);

                        // Blocks until both AD tasks end. An exception from a task surfaces here
                        // as an AggregateException and goes to the catch below, which skips saving
                        // the statuses for this cycle.
                        tasks.ForEach(t => t.Wait());

                        // Saves the statuses written by every step in one call. Any exception
                        // thrown outside a step's own try/catch jumps past this line.
                        _cleanupConfigurationManager.UpdateAndSaveCleanupConfiguration(_scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration);
                    }
                    catch (Exception ex)
                    {
                        // Failures inside the step sequence are logged at Info level and the cycle
                        // still reaches the cache refresh and the wait.
                        Logger.Info(ex, "CLEANUP ");
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the step sequence, such as opening the connection or
                // refreshing the cache.
                Logger.Info(ex, "CLEANUP");
            }
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Finishing cleanup operations");

            // Runs after every cycle, successful or not, so the next cycle starts from freshly
            // loaded statuses.
            _scanConfig.CleanupConfigurationCache.ForceCacheRefresh();

            _memoryHelper.ForceGarbageCollector();

            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup complete");

            // The next slot is worked out from the time this cycle finished, so a long cycle
            // pushes the next one back instead of starting it right away.
            long initialTicksValue = _dateTimeService.GetDatabaseDateTime().Ticks;
            long nextScheduleTicks;
            do
            {
                // 300000 ms is five minutes, so a cycle starts at most about five minutes after
                // its slot comes due.
                Thread.Sleep(300000);
                // The loop keeps sleeping while the returned slot is at or after the current
                // database time. Example: with a slot at 02:00, a check at 01:57 sleeps again, and
                // the check at 02:02 ends the loop and starts the next cycle.
                nextScheduleTicks = _schedule.GetNextSchedule(initialTicksValue);
            } while (nextScheduleTicks >= _dateTimeService.GetDatabaseDateTime().Ticks);
        }
    }

    /// <summary>
    /// Asset and AD computer cleanups, skipped when blocked on premises.
    /// </summary>
    private void CleanupAssets(IDbConnection db, Hashtable adObjectStatusesData, int threadSleepBetweenAdComputer)
    {
        // Reads the cached server row again rather than taking the copy CleanUp captured, so both
        // come from the same cache.
        var serviceData = _scanConfig.TsysAsServersCache.ThisServer;

        // Every asset step below is skipped when a cloud configuration is loaded and the Assets
        // flag is set in BlockInOnPrem.
        if (_scanConfig.CloudConfigurationCache?.Config == null || (_scanConfig.TsysConfig.Config.BlockInOnPrem & BlockStates.Assets) != BlockStates.Assets)
        {
            // Removals run before inactivations, so assets deleted here are no longer candidates
            // for the inactivation steps that follow.
            RemoveMachinesNotInAd(db, adObjectStatusesData, serviceData.RMADCOMP, threadSleepBetweenAdComputer);

            InactivateMachinesNotInAd(db, adObjectStatusesData, serviceData.NAADCOMP, threadSleepBetweenAdComputer);

            // NACOMP is the switch, and the second flag is true only when NACOMPDAYS is positive.
            // InactivateUnusedMachines needs both to do anything.
            InactivateUnusedMachines(db, serviceData.NACOMP, serviceData.NACOMPDAYS > 0);

            RemoveMachinesDisabledInAd(db, adObjectStatusesData, serviceData.RMDICOMP, threadSleepBetweenAdComputer);

            InactivateMachinesDisabledInAd(db, adObjectStatusesData, serviceData.NADICOMP, threadSleepBetweenAdComputer);

            // The SCCM cutoff is UTC now minus DelSccmDataDays, while the other age-based steps
            // use the database clock. Example: with 90 days, records last seen or scanned before
            // UTC now minus 90 days qualify.
            DeleteSccmData(db, _dateTimeService.GetUtcDateTime().AddDays(-serviceData.DelSccmDataDays), serviceData.DELSCCMCOMP, serviceData.DelSccmDataDays > 0);

            // Removes assets from BasicCleanupQuery that have not been seen for DELCOMPDAYS, in
            // batches of 100.
            RemoveMachinesNotSeenForLong(db, serviceData);

            // Radar asset inactivation and deletion run last in the asset group, under a single
            // AssetRadar status.
            DeleteOldRadarLogs(serviceData, db);
        }
    }

    /// <summary>
    /// Applies at most one inactivation rule and at most one deletion rule to asset radar assets,
    /// choosing by the switches and day counts on the server row.
    /// </summary>
    private void DeleteOldRadarLogs(ITsysASServersCachedRow serviceData, IDbConnection db)
    {
        try
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AssetRadar = CleanupStatus.Running;

            // The all-types rule wins over the unknown-only rule. Example: with both switches on
            // and 30 and 10 days, only the 30-day all-types inactivation runs.
            if (serviceData.NonActiveAssetRadarComp && serviceData.NonActiveAssetRadarCompDays > 0)
            {
                InactivateOldRadarAssets(serviceData.NonActiveAssetRadarCompDays, false, db);
            }
            else if (serviceData.NonActiveAssetRadarCompUnknownOnly && serviceData.NonActiveAssetRadarCompUnknownOnlyDays > 0)
            {
                InactivateOldRadarAssets(serviceData.NonActiveAssetRadarCompUnknownOnlyDays, true, db);
            }
            // The same precedence applies to deletion, and it is decided apart from inactivation,
            // so an asset can be inactivated and then deleted in the same cycle.
            if (serviceData.DelAssetRadarComp && serviceData.DelAssetRadarDays > 0)
            {
                DeleteOldRadarAssets(serviceData.DelAssetRadarDays, false, db);
            }
            else if (serviceData.DelAssetRadarCompUnknownOnly && serviceData.DelAssetRadarCompUnknownOnlyDays > 0)
            {
                DeleteOldRadarAssets(serviceData.DelAssetRadarCompUnknownOnlyDays, true, db);
            }

            // InactivateOldRadarAssets and DeleteOldRadarAssets catch and log their own
            // exceptions, so the Fail branch here only sees errors thrown outside them.
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AssetRadar = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AssetRadar = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP AssetRadar");
        }
    }

    /// <summary>
    /// Resets the domain statuses and records which user domains cannot be contacted.
    /// </summary>
    private void SetUnavailableDomains(Hashtable adObjectStatusesData, IDbConnection db)
    {
        // Clearing first drops last cycle's entries, so a domain that became reachable again is
        // looked up afresh.
        adObjectStatusesData.Clear();
        adObjectStatusesData.Add("workgroup", string.Empty); // the name of the workgroup will be "workgroup", so make sure we never look it up.

        using (var context = _dbContextFactory.Create(db, 359, "SetUnavailableDomains", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
        {
            // Get domains and check availability
            foreach (var domain in _adUserManager.GetAllUserDomains(context))
            {
                // Only domains whose lower-cased name has no entry yet are looked up. The rest of
                // the class treats any entry as a domain to skip, which is why "workgroup" is
                // added above.
                if (!adObjectStatusesData.ContainsKey(domain.ToLowerInvariant()))
                {
                    // Check whether the domain can be found a single time <-- expensive operation, so check once and store result in the hashtable
                    _activeDirectory.GetDomainCanBeContacted(domain, adObjectStatusesData, LogSection.CLEANUP);
                }
            }
        }
    }

    /// <summary>
    /// Purges three kinds of recognition data with a 14-day cutoff and then the HUA entries, all
    /// through one context. Running is set before the try, so the status is never left unset.
    /// </summary>
    private void RemoveOldRecognitionData(IDbConnection db)
    {
        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldRecognitionData = CleanupStatus.Running;
        try
        {
            using (var context = _dbContextFactory.Create(db, 378, "RemoveOldRecognitionData", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // The fingerprints are removed first, then device recognitions, then queue items.
                // The rule for each lives in its repository behind ICanRemoveOldAndUnlinked.
                RemoveOldAndOrphanedEntries("fingerprints", _deviceFingerPrintRepository, context);
                RemoveOldAndOrphanedEntries("device recognitions", _deviceRecognitionRepository, context);
                RemoveOldAndOrphanedEntries("queue items", _systemRecognitionQueueRepository, context);
                RemoveOldHua(context);
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldRecognitionData = CleanupStatus.Success;
            }
        }
        catch (Exception)
        {
            // No log entry is written here; only the Fail status records the error.
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldRecognitionData = CleanupStatus.Fail;
        }
    }

    /// <summary>
    /// Lets any repository that implements ICanRemoveOldAndUnlinked share one cutoff and one log
    /// format. dataDescription is used only in the log text.
    /// </summary>
    private void RemoveOldAndOrphanedEntries(
        string dataDescription,
        PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked repository,
        IDbContext context)
    {
        // The cutoff is fixed at 14 days before the database clock, so a run at noon targets
        // entries older than noon fourteen days earlier.
        int removedCount = repository.RemoveOldAndUnlinked(_dateTimeService.GetDatabaseDateTime().AddDays(-14), context);

        // Nothing is logged when nothing was removed. When rows are removed the message goes to
        // the CSM log section, not CLEANUP.
        if (removedCount > 0)
        {
            Logger.LogSection(LogSection.CSM, LogLevel.DEBUG,
                $"Deleting {removedCount} old & unlinked {dataDescription} from DB");
        }
    }

    /// <summary>
    /// Removes the HUA entries using only the fingerprint repository's own rule, with no cutoff
    /// passed in.
    /// </summary>
    private void RemoveOldHua(IDbContext dbContext)
    {
        int removedCount = _deviceFingerPrintRepository.RemoveOldHua(dbContext);

        if (removedCount > 0)
        {
            Logger.LogSection(LogSection.CSM, LogLevel.DEBUG, $"Deleting {removedCount} old HUA's from DB");
        }
    }

    /// <summary>
    /// Applies Windows cluster log retention for this server. A positive day count removes older
    /// logs, and -1 removes all of this server's logs.
    /// </summary>
    private void DeleteWindowsClusterLogsActions(int days, IDbConnection db, bool delete)
    {
        if (!delete)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Windows cluster logs.");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveWindowsClusterLogs = CleanupStatus.Running;

            using (var dbContext = _dbContextFactory.Create(db, 420, "RemoveWindowsClusterLogs", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // Any other value matches no case and only commits whatever the context already
                // holds.
                switch (days)
                {
                    case > 0:
                        _windowsClusterLogManager.RemoveOlderThanAndSave(days, _scanConfig.ThisServer, dbContext);
                        break;
                    case -1:
                        _windowsClusterLogManager.RemoveAllAndSave(_scanConfig.ThisServer, dbContext);
                        break;
                }
                // Commits any changes still pending on this context after the manager's own save.
                dbContext.SaveChanges();

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveWindowsClusterLogs = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveWindowsClusterLogs = CleanupStatus.Fail;
            Logger.Info(ex, "Cleanup Windows cluster logs.");
        }
    }

    /// <summary>
    /// Applies Hyper-V log retention for this server. A positive day count removes older logs, and
    /// -1 removes all of this server's logs.
    /// </summary>
    private void DeleteHyperVLogsActions(int days, IDbConnection db, bool delete)
    {
        if (!delete)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Hyper-V logs.");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveHyperVLogs = CleanupStatus.Running;

            using (var dbContext = _dbContextFactory.Create(db, 450, "RemoveHyperVLogs", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // Any other value matches no case and only commits whatever the context already
                // holds.
                switch (days)
                {
                    case > 0:
                        _hyperVLogManager.RemoveOlderThanAndSave(days, _scanConfig.ThisServer, dbContext);
                        break;
                    case -1:
                        _hyperVLogManager.RemoveAllAndSave(_scanConfig.ThisServer, dbContext);
                        break;
                }
                dbContext.SaveChanges();

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveHyperVLogs = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveHyperVLogs = CleanupStatus.Fail;
            Logger.Info(ex, "Cleanup Hyper-V logs.");
        }
    }

    /// <summary>
    /// Cleanup
    /// Delete checked events
    /// </summary>
    private void RemoveCheckedEvents(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Checked events");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedEvents = CleanupStatus.Running;

            // The cutoff is fixed at 14 days and there is no scan-server filter. The condition is
            // joined with htblscheduleinfo by InfoID.
            _db.ExecuteDelete("htbleventinfochecks", "EventCheckID", "datechanged < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-14), db, new JoinTable("htblscheduleinfo", "InfoID"));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedEvents = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedEvents = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP CHECKED EVENTS");
        }
    }

    /// <summary>
    /// Cleanup
    /// Delete Old notifications
    /// </summary>
    private void RemoveOldNotifications(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup old notifications");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldNotifications = CleanupStatus.Running;

            // An offset of 0 compares against the current date, so every notification whose
            // ExpirationDate has passed is removed on every server.
            _db.ExecuteNonQuery(db, "DELETE FROM tblNotification WHERE ExpirationDate < " + _scanConfig.SqlRepository.GetCurrentDateCondition(0));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldNotifications = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldNotifications = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP NOTIFICATIONS");
        }
    }

    /// <summary>
    /// Cleanup
    /// Delete Checked notifications
    /// </summary>
    private void RemoveCheckedNotifications(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Checked notifications");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedNotifications = CleanupStatus.Running;

            // The cutoff is fixed at 14 days and uses the date column, joined with htblhistory by
            // histid.
            _db.ExecuteDelete("htblnotificationschecked", "checkid", "date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-14), db, new JoinTable("htblhistory", "histid"));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedNotifications = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveCheckedNotifications = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP CHECKED NOTIFICATIONS");
        }
    }

    /// <summary>
    /// Applies ScanHistoryDays to the scan history of assets on this server. A positive value
    /// removes older entries, and -1 removes them all.
    /// </summary>
    private void RemoveOldScanHistory(ITsysASServersCachedRow serviceData, IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Scan history");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldScanHistory = CleanupStatus.Running;

            var scanHistoryDays = serviceData.ScanHistoryDays;
            // Example: with 30 days, entries whose ScanTime is before the
            // GetCurrentDateCondition(-30) expression are removed. A value of 0 or any negative
            // other than -1 deletes nothing but still records Success.
            if (scanHistoryDays > 0)
            {
                _db.ExecuteDelete("tblScanHistory", " ScanHistoryId", "tblAssets.Scanserver='" + SqlThisServer + "' AND ScanTime < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-serviceData.ScanHistoryDays), db, new JoinTable("tblAssets", "AssetId", "AssetID"));
            }
            else if (scanHistoryDays == -1)
            {
                // With -1, every scan history row of this server's assets is removed, whatever its
                // age.
                _db.ExecuteDelete("tblScanHistory", " ScanHistoryId", "tblAssets.Scanserver='" + SqlThisServer + "'", db, new JoinTable("tblAssets", "AssetId", "AssetID"));
            }
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldScanHistory = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldScanHistory = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP SCANHISTORY");
        }
    }

    /// <summary>
    /// Cleanup
    /// Delete old local installation notifications
    /// </summary>
    private void RemoveOldLocalInstallationNotifications(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup old local installation notifications");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldLocalInstallationNotifications = CleanupStatus.Running;

            // Which notifications count as old is decided entirely inside
            // DeleteLocalInstallationNotifications. This method only wraps it with a context and
            // status.
            using (var context = _dbContextFactory.Create(db, 558, "RemoveOldLocalInstallationNotifications", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                _localInstallationNotificationManager.DeleteLocalInstallationNotifications(context);
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldLocalInstallationNotifications = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldLocalInstallationNotifications = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP OLD UPDATE LINKS TO ASSERVER");
        }
    }

    /// <summary>
    /// Removes cloud-created reference rows (CloudId set) that nothing refers to any more. The
    /// three deletes share one status, and each logs its own errors.
    /// </summary>
    private void RemoveOldCloudReferenceData(IDbConnection db)
    {
        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldCloudReferenceData = CleanupStatus.Running;

        try
        {
            // Each delete runs even if an earlier one failed, because every helper catches its own
            // exception.
            DeleteUnusedCloudAssetStates(db);
            DeleteUnusedCloudAssetTypes(db);
            DeleteUnusedCloudAssetRelationTypes(db);
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldCloudReferenceData = CleanupStatus.Success;
        }
        catch (Exception)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldCloudReferenceData = CleanupStatus.Fail;
        }
    }

    private void DeleteUnusedCloudAssetStates(IDbConnection db)
    {
        try
        {
            // A state is removed only if it came from a cloud source and no tblAssetCustom row
            // still uses its State value.
            var deleted = _db.ExecuteNonQuery(db, $"DELETE FROM tblState WHERE CloudId IS NOT NULL AND NOT EXISTS(SELECT 1 FROM tblAssetCustom ac WHERE ac.[State] = tblState.[State])");

            if (deleted > 0)
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Deleted {deleted} unused cloud asset states");
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP UNUSED CLOUD ASSET STATES");
        }
    }

    private void DeleteUnusedCloudAssetRelationTypes(IDbConnection db)
    { 
        try
        {
            // A relation type must be unused by both asset-to-asset and asset-to-user relations
            // before it is removed.
            var deleted = _db.ExecuteNonQuery(db, @"DELETE FROM tsysAssetRelationTypes 
                            WHERE CloudId IS NOT NULL
                                AND NOT EXISTS(SELECT 1 FROM tblAssetRelations ar WHERE ar.[Type] = tsysAssetRelationTypes.RelationTypeID) 
                                AND NOT EXISTS(SELECT 1 FROM tblAssetUserRelations aur WHERE aur.[Type] = tsysAssetRelationTypes.RelationTypeID)");

            if (deleted > 0)
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Deleted {deleted} unused cloud asset relation types");
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP UNUSED CLOUD ASSET RELATION TYPES");
        }
    }

    private void DeleteUnusedCloudAssetTypes(IDbConnection db)
    {
        try
        {
            // An asset type is kept while any asset, exclusion entry or device recognition row
            // refers to it.
            var deleted = _db.ExecuteNonQuery(db, $@"DELETE FROM tsysAssetTypes 
	                            WHERE CloudId IS NOT NULL 
	                            AND NOT EXISTS(SELECT 1 FROM tblAssets a WHERE a.Assettype = tsysAssetTypes.AssetType) 
	                            AND NOT EXISTS(SELECT 1 FROM tsysAssetTypeExclude e WHERE e.AssetType = tsysAssetTypes.AssetType) 
	                            AND NOT EXISTS(SELECT 1 FROM tblDeviceRecognition dr WHERE dr.[Type] = tsysAssetTypes.AssetType)");

            if (deleted > 0)
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Deleted {deleted} unused cloud asset types");
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP UNUSED CLOUD ASSET TYPES");
        }
    }

    /// <summary>
    /// Cleanup
    /// Shrink sql server database file
    /// </summary>
    private void ShrinkDatabaseLog(IDbConnection db)
    {
        // The switch is checked before the status is touched, so a disabled shrink leaves the
        // SqlServer status as it was.
        if (_scanConfig.TsysConfig.Config.DoNotShrinkLogFiles)
            return;

        Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup SQL Server");
        
        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.SqlServer = CleanupStatus.Running;

        try
        {
            // Reads the recovery model of the current database through databasepropertyex on the
            // row whose name is db_name().
            using (var ds = _db.ExecuteDataset(db, "SELECT name, databasepropertyex (name,'Recovery') AS rc FROM master..sysdatabases WHERE name = db_name()"))
            {
                var simpleRecoveryModel = false;
                foreach (DataRow dr in ds.Rows)
                {
                    // The value is compared lower-cased, so "SIMPLE" and "Simple" both count.
                    if (MyStrings.LCase(dr["rc"].ToString()) == "simple")
                    {
                        simpleRecoveryModel = true;
                    }
                }

                // Under any other recovery model the method returns here, so the SqlServer status
                // stays Running for this cycle.
                if (!simpleRecoveryModel)
                {
                    return;
                }

                // The checkpoint comes before the shrink, since under the simple recovery model a
                // checkpoint lets log space be reused.
                _db.ExecuteNonQuery("checkpoint");

                // Every file of the database whose name contains LOG is shrunk.
                using (var ds2 = _db.ExecuteDataset(db, "SELECT Name FROM sysfiles WHERE name LIKE '%LOG%'"))
                {
                    foreach (DataRow dr in ds2.Rows)
                    {
                        // DBCC SHRINKFILE takes its target size in megabytes, so each matching
                        // file is shrunk toward 50 MB.
                        _db.ExecuteNonQuery("DBCC SHRINKFILE (" + dr["Name"] + ",50)");
                    }
                }
            }

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.SqlServer = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.SqlServer = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP SHRINK");
        }
    }

    /// <summary>
    /// Cleanup
    /// DELETE LOG on|off LOGInfo
    /// </summary>
    private void DeleteLoginLogDays(int days, IDbConnection db, bool deleteLoginlogs)
    {
        if (!deleteLoginlogs)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Delloginlogdays");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveLoginLogs = CleanupStatus.Running;

            // This condition has no scan-server filter and no join, so old login log rows are
            // removed from the whole table.
            _db.ExecuteDelete("tblLoginLog", "LogID", "Date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days), db);

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveLoginLogs = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveLoginLogs = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DelLoginLogDays ");
        }
    }

    private void DeleteOldPerformanceCounters(int days, string thisServer, IDbConnection db, bool deleteperformancecounters)
    {
        if (!deleteperformancecounters)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup performance counters");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemovePerformanceCounters = CleanupStatus.Running;

            // Only counters of this server's assets are removed, and assets with PreventCleanup
            // set are left alone. Example: with 30 days, scans before GetCurrentDateCondition(-30)
            // go. The name is escaped here the same way SqlThisServer does it.
            _db.ExecuteDelete("tblPerformanceCountersScan", "Id", 
                $"tblAssets.Scanserver='{thisServer?.Replace("'", "''")}' AND tblPerformanceCountersScan.ScanDateTime < ({_scanConfig.SqlRepository.GetCurrentDateCondition(-days)}) " +
                "AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL)",
                db, new JoinTable("tblAssets", "AssetId", "AssetID"), new JoinTable("tblAssetCustom", "AssetId", "AssetID"));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemovePerformanceCounters = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemovePerformanceCounters = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP performance counters");
        }
    }

    /// <summary>
    /// Cleanup
    /// DELETE DELLOGLOG on|off LDAYS
    /// </summary>
    private void DeleteConfigurationLogDays(int days, IDbConnection db, bool removeConfigurationLogs)
    {
        if (!removeConfigurationLogs)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DelConfigurationLogDays");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveConfigLogs = CleanupStatus.Running;

            // The scan-server filter on tblAssets is reached by way of tblUsers: the second
            // JoinTable names tblUsers as its last argument and so joins the assets off the user
            // rows.
            _db.ExecuteDelete("tblConfigLog", "LogID", "tblAssets.Scanserver='" + SqlThisServer + "' AND Date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days), db, new JoinTable("tblUsers", "UserID", "UserID"), new JoinTable("tblAssets", "AssetId", "AssetID", "tblUsers"));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveConfigLogs = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveConfigLogs = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DelConfigurationLogDays ");
        }
    }

    /// <summary>
    /// Cleanup
    /// UPTIME on|off UDAYS
    /// </summary>
    private void DeleteOldUptimeInfo(int days, IDbConnection db, bool deleteUptimehistory)
    {
        if (!deleteUptimehistory)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELUptimeDays");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUpTimeHistory = CleanupStatus.Running;

            // Uptime events of this server's assets older than the day count are removed.
            _db.ExecuteDelete("tblUptime", "UptimeID", "tblAssets.Scanserver='" + SqlThisServer + "' AND EventTime < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days), db, new JoinTable("tblAssets", "AssetId", "AssetID"));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUpTimeHistory = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUpTimeHistory = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELUptimeDays ");
        }
    }

    /// <summary>
    /// Cleanup
    /// LOGONINFO on|off LIDAYS
    /// </summary>
    private void DeleteOldLogonInfo(int days, IDbConnection db, bool deleteUserLogonHistory)
    {
        if (!deleteUserLogonHistory)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELLOGONINFO");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUserLogonHistory = CleanupStatus.Running;

            // The three logon tables are cleared in order inside one try, so a failure in an
            // earlier delete skips the later ones and marks the step Fail.
            _db.ExecuteDelete("tblCPlogoninfo", "ID", "tblAssets.Scanserver='" + SqlThisServer + "' AND logontime < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days), db, new JoinTable("tblAssets", "AssetId", "AssetID"));
            // Linux logons carry no asset link of their own, so the asset join runs through
            // tblLinuxUser.
            _db.ExecuteDelete("tblLinuxUserLogon", "Id", $"tblAssets.Scanserver='{SqlThisServer}' AND logontime < {_scanConfig.SqlRepository.GetCurrentDateCondition(-days)}", db, new JoinTable("tblLinuxUser", "Id", "Id"), new JoinTable("tblAssets", "AssetId", "AssetID", "tblLinuxUser"));                
            _db.ExecuteDelete("tblMacUserLogon", "MacUserLogonId", $"tblAssets.Scanserver = '{SqlThisServer}' AND LogonTime < {_scanConfig.SqlRepository.GetCurrentDateCondition(-days)}", db, new JoinTable("tblAssets", "AssetId", "AssetID"));
            
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUserLogonHistory = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveUserLogonHistory = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELLOGONINFO ");
        }
    }

    /// <summary>
    /// Cleanup
    /// SYSLOGS on|off SDAYS
    /// </summary>
    private void DeleteOldSyslogs(int days, IDbConnection db, bool deleteSyslogdays)
    {
        if (!deleteSyslogdays)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELSYSLOGDAYS");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldErrors = CleanupStatus.Running;

            // tsyserrors carries its own Scanserver column, so no join is needed.
            _db.ExecuteDelete("tsyserrors", "Errorid", $"Added < {_scanConfig.SqlRepository.GetCurrentDateCondition(-days)} AND Scanserver = '{SqlThisServer}'", db);

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldErrors = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldErrors = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELSYSLOGDAYS ");
        }
    }

    /// <summary>
    /// Deletes, in batches of 100, message rows that no event, Windows cluster log or Hyper-V log
    /// row references. Only one holder of the distributed lock works at a time, and each cycle has
    /// a batch cap.
    /// </summary>
    internal void PurgeNtLogMessages(IDbConnection db)
    {
        try
        {
            // The in-memory message table is emptied under its lock first, and this happens even
            // when the distributed lock below is not acquired.
            lock (_scanConfig.LockNTLogMessageTable)
            {
                _scanConfig.NTLogMessageTable.Clear();
            }

            using (var distributedLock = _lockProvider.Create("DistributedNtLogMessagePurgeLock", DistributedLockMode.SingleAcquisition))
            {
                // The lock is tried once without waiting. If another holder has it, the step is
                // recorded as Success and nothing is deleted here.
                if (!distributedLock.Acquire(0))
                {
                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveRedundantNtLogMessages = CleanupStatus.Success;
                    return;
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveRedundantNtLogMessages = CleanupStatus.Running;

                const int defaultBatchSize = 100;
                // The batch cap defaults to 10000 with a floor of 1. With batches of 100 that
                // allows up to 1,000,000 rows per cycle before the purge stops.
                var maxBatchesPerCycle = ConfigurationReader.GetIntSetting("NtLogMessagePurgeMaxBatchesPerCycle", 10000, minValue: 1);
                // A throttle of 0, the default, disables the pause between batches.
                var throttleMs = ConfigurationReader.GetIntSetting("NtLogMessagePurgeThrottleMs", 0, minValue: 0);

                int rowsAffected;
                int batchesRun = 0;
                do
                {
                    // Each statement deletes at most 100 message IDs that have no match in any of
                    // the three log tables. Example: with 250 orphaned rows the batches delete
                    // 100, 100, 50 and then 0, and the loop stops after four batches.
                    rowsAffected = _db.ExecuteNonQuery(db,
                        $@"DELETE FROM tblNtlogMessage WHERE MessageID IN (
                        SELECT TOP ({defaultBatchSize}) tblNtlogMessage.MessageID FROM tblNtlogMessage
                        LEFT OUTER JOIN tblNtlog ON tblNtlogMessage.MessageID = tblNtlog.MessageID
                        LEFT OUTER JOIN tblWindowsClusterLog ON tblNtlogMessage.MessageID = tblWindowsClusterLog.EventMessageId
                        LEFT OUTER JOIN tblHyperVLog ON tblNtlogMessage.MessageID = tblHyperVLog.EventMessageId
                        WHERE (tblNtlog.MessageID IS NULL AND tblWindowsClusterLog.EventMessageId IS NULL AND tblHyperVLog.EventMessageId IS NULL)
                    )");

                    batchesRun++;

                    // The pause is skipped after the final empty batch, so a drained table ends
                    // without a trailing sleep.
                    if (throttleMs > 0 && rowsAffected > 0)
                        System.Threading.Thread.Sleep(throttleMs);
                } while (rowsAffected > 0 && batchesRun < maxBatchesPerCycle);

                // Logged only when the cap stopped the loop while the last batch still deleted
                // rows. The rows left over are handled in a later cycle.
                if (batchesRun >= maxBatchesPerCycle && rowsAffected > 0)
                {
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG,
                        $"tblNtlogMessage purge stopped at the per-cycle cap of {maxBatchesPerCycle} batches; remaining rows drain next cycle");
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveRedundantNtLogMessages = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveRedundantNtLogMessages = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP tblntlogmessage ");
        }
    }

    /// <summary>
    /// Cleanup old events
    /// </summary>
    private void DeleteOldEvents(int days, IDbConnection db, bool deleteOldEvents)
    {
        if (!deleteOldEvents)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELEVENTDAYS");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEvents = CleanupStatus.Running;

            try
            {
                // Old events of this server's assets are removed, except those whose message is
                // still used by a Windows cluster log or a Hyper-V log. That keeps the messages
                // those logs point to.
                _db.ExecuteDelete("tblntlog", "EventlogID", $"tblAssets.Scanserver='{SqlThisServer}' AND timegenerated < {_scanConfig.SqlRepository.GetCurrentDateCondition(-days)} " +
                @"AND EventLogId NOT IN (
                SELECT EventlogID FROM tblNtlog LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID
                INNER JOIN tblWindowsClusterLog ON tblWindowsClusterLog.EventMessageId = tblNtlogMessage.MessageID)
                AND EventLogId NOT IN (
                SELECT EventlogID FROM tblNtlog LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID 
                INNER JOIN tblHyperVLog ON tblHyperVLog.EventMessageId = tblNtlogMessage.MessageID)", 
                db, new JoinTable("tblAssets", "AssetId", "AssetID"));
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "DELEVENTDAYS");
            }

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEvents = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEvents = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELEVENTDAYS ");
        }
    }

    /// <summary>
    /// Cleanup old eventlogs
    /// </summary>
    private void DeleteOldEventLogs(int days, IDbConnection db, bool deleteOldEventLogs)
    {
        if (!deleteOldEventLogs)
        {
            return;
        }

        try
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEventLogs = CleanupStatus.Running;

            try
            {
                // Package log rows of this server's assets older than the day count are removed.
                _db.ExecuteDelete(
                    "tsysPackageLogs",
                    "PackageLogID",
                    "tblAssets.Scanserver='" + SqlThisServer + "' AND Added < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days), db,
                    new JoinTable("tblAssets", "AssetId", "AssetID"));
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error deleting package log during remove old event logs");
            }

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEventLogs = CleanupStatus.Success;
        }
        catch (DbException ex)
        {
            Logger.Info(ex, "CLEANUP DELDEPLOYMENTLOGDATS");
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldEventLogs = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELDEPLOYMENTLOGDAYS");
        }
    }

    /// <summary>
    /// Cleanup
    /// DELCOMP on|off DELCOMPDAYS
    /// </summary>
    private void RemoveMachinesNotSeenForLong(IDbConnection db, ITsysASServersCachedRow serviceData)
    {
        // Both the DELCOMP switch and a positive DELCOMPDAYS are needed; otherwise the step
        // returns without touching its status.
        if (!serviceData.DELCOMP || serviceData.DELCOMPDAYS <= 0)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELCOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotSeenForLong = CleanupStatus.Running;

            // @DATE is the database clock minus DELCOMPDAYS, and @LASTHOUR protects assets first
            // seen within the past hour. Example: with 60 days, an asset qualifies only if every
            // timestamp the query checks is null or older than 60 days.
            var lastseenDateFilter = _dateTimeService.GetDatabaseDateTime().AddDays(-serviceData.DELCOMPDAYS);
            var lastseenLastHourFilter = _dateTimeService.GetDatabaseDateTime().AddHours(-1);

            List<int> assetIds;
            // The LastScheduled criterion is appended before ORDER BY, so the query stays valid
            // whether or not it is empty.
            using (var dt = _db.ExecuteDataset(db, BasicCleanupQuery + LastScheduledCleanupCriteria + " ORDER BY tblAssets.AssetID",
                       _db.NewDBParameter("@DATE", lastseenDateFilter),
                       _db.NewDBParameter("@LASTHOUR", lastseenLastHourFilter),
                       _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                // Only the IDs are kept; the table is disposed before any delete starts.
                assetIds = dt.AsEnumerable().Select(dr => Utils.FixDbNullInt(dr.Field<int>("AssetID"))).ToList();
            }

            using (var context = _dbContextFactory.Create(db, 1014, "RemoveMachinesNotSeenForLong", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // IDs are deleted in chunks of 100 through one shared context. A failing chunk is
                // logged and the next chunk still runs.
                foreach (var parent in assetIds.Slice(100))
                {
                    try
                    {
                        DeleteAssetList(db, context, parent.ToList());
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "DELCOMP");
                    }
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotSeenForLong = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotSeenForLong = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELCOMP ");
        }
    }

    /// <summary>
    /// Deletes all assets with the given unique key and returns the number of deleted batches.
    /// </summary>
    public int DeleteByAssetUnique(IDbConnection db, string assetUnique)
    {
        // Counts chunks that finished without an exception, not assets. Example: 250 matching
        // assets give three chunks, so a fully successful run returns 3.
        var deleted = 0;

        try
        {
            List<int> assetIds;
            // AssetUnique is passed as a parameter, so any text value can be matched without
            // escaping.
            using (var dt = _db.ExecuteDataset(db, "SELECT AssetID FROM tblAssets WHERE AssetUnique = @AssetUnique", _db.NewDBParameter("@AssetUnique", assetUnique)))
            {
                // No matching asset returns 0 without creating a context.
                if (dt.Rows.Count == 0)
                {
                    return 0;
                }

                assetIds = dt.AsEnumerable().Select(dr => Utils.FixDbNullInt(dr.Field<int>("AssetID"))).ToList();
            }

            using (var context = _dbContextFactory.Create(db, 1048, "DeleteByAssetUnique", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                foreach (var parent in assetIds.Slice(100))
                {
                    try
                    {
                        DeleteAssetList(db, context, parent.ToList());
                        // Incremented only after DeleteAssetList returns, so a failed chunk is
                        // logged and not counted.
                        deleted++;
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "DeleteByAssetUnique");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP DeleteByAssetUnique ");
        }

        // Also 0 when the lookup itself failed, because the outer catch only logs.
        return deleted;
    }

    /// <summary>
    /// Trims the history tables listed below to DELHISTDAYS for this server's assets. Each table is
    /// handled on its own so one failure does not stop the rest.
    /// </summary>
    private void DeleteOldHistory(ITsysASServersCachedRow serviceData, IDbConnection db)
    {
        // DELHIST on|off HDAYS
        if (!serviceData.DELHIST || serviceData.DELHISTDAYS <= 0)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DELHIST");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteOldHistory = CleanupStatus.Running;

            // Each table listed here must have a Trackercode column, an AssetID to join tblAssets
            // on, and a lastchanged column.
            var tables = new List<string>
            {
                "tblAutorunhist", "tblBaseBoardhist", "tblBatteryhist", "tblBIOShist",
                "tblBootConfigurationhist", "tblBushist", "tblCDROMDrivehist", "tblCodecFilehist",
                "tblCOMApplicationhist", "tblComponentCategoryhist", "tblComputersystemhist",
                "tblComputerSystemProducthist", "tblDCOMApplicationhist", "tblDesktopMonitorhist",
                "tblDiskPartitionhist", "tblDisplayConfigurationhist", "tblDisplayControllerConfigurationhist",
                "tblFloppyhist", "tblGroupshist", "tblIDEControllerhist", "tblIEActiveXhist", "tblIEBarshist",
                "tblIEBHOhist", "tblIEExtensionshist", "tblInfraredDevicehist", "tblKeyboardhist", "tblNetworkClienthist",
                "tblNetworkhist", "tblOnBoardDevicehist", "tblOperatingsystemhist", "tblOSRecoveryConfigurationhist",
                "tblPageFilehist", "tblParallelPorthist", "tblPCMCIAControllerhist", "tblPhysicalMemoryArrayhist",
                "tblPhysicalMemoryhist", "tblPointingDevicehist", "tblPortableBatteryhist", "tblPortConnectorhist",
                "tblPOTSModemhist", "tblPrintershist", "tblPROCESSORhist", "tblQuickFixEngineeringhist",
                "tblScsicontrollerhist", "tblSerialPorthist", "tblShareshist",
                "tblSoftwareHist", "tblSoundDevicehist", "tblSystemEnclosurehist", "tblTapeDrivehist", "tblUSBControllerhist",
                "tblUsersInGrouphist", "tblVideoControllerhist", "tblmonitorhist"
            };

            tables.ForEach(s =>
            {
                try
                {
                    // The lastchanged column is qualified with the table name because tblAssets is
                    // joined into the same statement.
                    _db.ExecuteDelete(
                        s,
                        "Trackercode",
                        $"tblAssets.Scanserver='{SqlThisServer}' AND {s}.lastchanged < {_scanConfig.SqlRepository.GetCurrentDateCondition(-serviceData.DELHISTDAYS)}",
                        db,
                        new JoinTable("tblAssets", "AssetId", "AssetID"));
                }
                catch (Exception ex)
                {
                    Logger.Info(ex, "Error in DELHIST for table " + s);
                }
            });

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteOldHistory = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteOldHistory = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP DELHIST ");
        }
    }

    /// <summary>
    /// Cleanup button
    /// NADICOMP on|off NADIDAYS
    /// </summary>
    private void InactivateMachinesDisabledInAd(IDbConnection db, Hashtable adObjectStatusesData, bool remove, int threadSleepBetweenAdComputer)
    {
        // Sets active assets of types -1, 11 or 13 on this server to non-active when AD reports
        // their computer account as disabled. Assets with PreventCleanup set are skipped.
        if (!remove)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup NADICOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesDisabledInAd = CleanupStatus.Running;

            // Groups assets by domain so each domain can be sent to Active Directory as one batch.
            // The inner map goes from account name to asset ID.
            var domainList = new Dictionary<string, Dictionary<string, int>>();
            using (var dt = _db.ExecuteDataset(db, @"SELECT tblAssets.AssetName, tblAssets.Domain, tblAssets.AssetID
                        FROM tblAssets 
                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                        WHERE Scanserver = @Scanserver 
                        AND (tblAssets.Assettype IN ( -1, 11, 13 ) 
                        AND (tblAssetCustom.State = 1) 
                        AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL))", _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!domainList.ContainsKey(dr["domain"].ToString()))
                    {
                        domainList[dr["domain"].ToString()] = new Dictionary<string, int>();
                    }

                    // The key is AssetName plus "$", the sAMAccountName form AD uses for computer
                    // accounts. Two assets with the same name in one domain leave only the later
                    // row's ID.
                    domainList[dr["domain"].ToString()][dr["AssetName"].ToString() + "$"] = Utils.FixDbNullInt(dr["AssetID"]);
                }

                // Each domain is handled in turn. DeleteOldComputer only inactivates assets and
                // returns early for domains recorded in the hashtable.
                foreach (var domain in domainList.Keys)
                {
                    DeleteOldComputer(db, adObjectStatusesData, threadSleepBetweenAdComputer, domain, domainList);
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesDisabledInAd = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesDisabledInAd = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP NADICOMP.");
        }
    }

    /// <summary>
    /// Asks AD for the status of all computer names in one domain and sets the disabled ones to
    /// non-active. Per-asset errors are logged and skipped.
    /// </summary>
    private void DeleteOldComputer(IDbConnection db, Hashtable adObjectStatusesData, int threadSleepBetweenAdComputer, string domain, Dictionary<string, Dictionary<string, int>> domainList)
    {
        // Domains recorded in the shared hashtable, "workgroup" among them, are skipped. The check
        // lower-cases the name, while the domainList keys keep the case as stored.
        if (adObjectStatusesData.ContainsKey(MyStrings.LCase(domain)))
        {
            return;
        }

        // Batch process all computers in this domain
        foreach (var computerName in _activeDirectory.GetADObjectsStatuses(domainList[domain].Select(db => db.Key).ToList(), domain, adObjectStatusesData, LogSection.CLEANUP, threadSleepBetweenAdComputer)
                                            .Where(kvp => kvp.Value.IsDisabled)
                                            .Select(kvp => kvp.Key))
        {
            try
            {
                // Names returned that are not keys of this domain's map are ignored, so only
                // assets selected by the query are changed.
                if (!domainList[domain].ContainsKey(computerName))
                    continue;

                var assetId = Utils.FixDbNullInt(domainList[domain][computerName]);
                
                SetAssetToNotActive(db, assetId, computerName, "NADICOMP", "InactivateMachinesDisabledInAD");
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "NADICOMP");
                continue;
            }
        }
    }

    /// <summary>
    /// Sets an asset's tblAssetCustom state to NotActive. If no row exists it inserts one, and if a
    /// row exists it updates it only while the state is at most Active. The source text is passed
    /// to the updater and used in error logs.
    /// </summary>
    private void SetAssetToNotActive(IDbConnection db, int assetId, string computerName, string source, string assetCustomPropertyName)
    {
        // A data adapter is used so DataTableUpdater can write back the inserted or edited row
        // with the same select command.
        using (var adapter = _db.NewDbDataAdapter())
        {
            // Handle assetcustom table first to check if this asset has an existing non-active assetcustom row
            adapter.SelectCommand = _db.NewDbCommand("SELECT * FROM tblassetcustom WHERE AssetID=@AssetID", db);
            _db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", assetId);
            var assetcustomrow = new DataTable();
            try
            {
                // An exception from Fill is not caught in this method; it propagates to the caller
                // after the table is disposed.
                adapter.Fill(assetcustomrow);
                if (assetcustomrow.Rows.Count == 0)
                {
                    //asset custom row does not exist for this asset yet, create a new row
                    try
                    {
                        // The new row sets only AssetID and state; every other column is left to
                        // its default.
                        var newassetcustomrow = assetcustomrow.NewRow();
                        newassetcustomrow["AssetID"] = assetId;
                        newassetcustomrow["state"] = (int)AssetCustomState.NotActive;
                        assetcustomrow.Rows.Add(newassetcustomrow);
                        // An insert failure is logged under the source name and not rethrown, so
                        // the caller goes on to the next asset.
                        DataTableUpdater.UpdateTable(adapter, source, assetcustomrow, db, false, null);
                        Logger.DBG(computerName + " set to non-active by cleanup (" + assetCustomPropertyName + ") (new assetcustom row)");
                    }
                    catch (Exception ex2)
                    {
                        Logger.Error(source, ex2);
                    }
                }
                else
                {
                    //asset custom row does exist for this asset, update the row only if the asset is still active
                    var state = Convert.ToInt32(assetcustomrow.Rows[0]["state"]);
                    // States above Active are left as they are. Example: an Active asset becomes
                    // NotActive, while an asset already NotActive is not written again.
                    if (state <= (int) AssetCustomState.Active)
                    {
                        try
                        {
                            // BeginEdit and EndEdit mark the row as modified, so the updater sends
                            // an update rather than an insert.
                            assetcustomrow.Rows[0].BeginEdit();
                            assetcustomrow.Rows[0]["state"] = (int)AssetCustomState.NotActive;
                            assetcustomrow.Rows[0].EndEdit();
                            DataTableUpdater.UpdateTable(adapter, source, assetcustomrow, db, false, null);
                            Logger.DBG(computerName + " set to non-active by cleanup (" + assetCustomPropertyName + ")");
                        }
                        catch (Exception ex2)
                        {
                            Logger.Error(source, ex2);
                        }
                    }
                }
            }
            finally
            {
                // Disposed in finally so the table is released on every path, including when Fill
                // throws.
                assetcustomrow.Dispose();
            }
        }
    }

    /// <summary>
    /// Cleanup button
    /// RMDICOMP on|off RMDIDAYS
    /// </summary>
    public void RemoveMachinesDisabledInAd(IDbConnection db, Hashtable adObjectStatusesData, bool remove, int threadSleepBetweenAdComputer)
    {
        // Permanently deletes assets of type -1 on this server whose AD computer account is
        // disabled, skipping assets with PreventCleanup set. Unlike the inactivation step, it does
        // not check the asset state.
        if (!remove)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RMDICOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesDisabledInAd = CleanupStatus.Running;

            var domainList = new Dictionary<string, Dictionary<string, int>>();
            // Every asset of type -1 on this server is collected, whatever its state, unless
            // PreventCleanup is set.
            using (var dt = _db.ExecuteDataset(db, @"SELECT a.AssetName, a.Domain, a.AssetID
                            FROM tblAssets AS a 
                            INNER JOIN tblAssetCustom AS c ON a.AssetID = c.AssetID 
                            WHERE a.Scanserver = @Scanserver
                            AND (a.Assettype = - 1) 
                            AND (c.PreventCleanup = 0 OR c.PreventCleanup IS NULL)", _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!domainList.ContainsKey(dr["domain"].ToString()))
                    {
                        domainList[dr["domain"].ToString()] = new Dictionary<string, int>();
                    }

                    domainList[dr["domain"].ToString()][dr["AssetName"].ToString() + "$"] = Utils.FixDbNullInt(dr["AssetID"]);
                }

                foreach (var domain in domainList.Keys)
                {
                    // Each domain is processed apart from the others; RemoveOldComputer skips
                    // domains recorded in the hashtable.
                    RemoveOldComputer(db, adObjectStatusesData, threadSleepBetweenAdComputer, domain, domainList);
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesDisabledInAd = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesDisabledInAd = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP RMDICOMP.");
        }
    }

    /// <summary>
    /// Deletes the assets in one domain whose AD computer account is reported disabled, one asset
    /// at a time through DeleteAssetList.
    /// </summary>
    private void RemoveOldComputer(IDbConnection db, Hashtable adObjectStatusesData, int threadSleepBetweenAdComputer, string domain, Dictionary<string, Dictionary<string, int>> domainList)
    {
        if (adObjectStatusesData.ContainsKey(MyStrings.LCase(domain)))
        {
            return;
        }

        // Batch process all computers in this domain
        foreach (var computerName in _activeDirectory.GetADObjectsStatuses(domainList[domain].Select(db => db.Key).ToList(), domain, adObjectStatusesData, LogSection.CLEANUP, threadSleepBetweenAdComputer)
                                            .Where(db => db.Value.IsDisabled)
                                            .Select(kvp => kvp.Key))
        {
            try
            {
                if (!domainList[domain].ContainsKey(computerName))
                    continue;

                var assetId = Utils.FixDbNullInt(domainList[domain][computerName]);
                
                // A new context is created and disposed for every asset, so a failing asset does
                // not leave changes pending for the next one.
                using (var context = _dbContextFactory.Create(db, 1494, "RemoveDisabledMachinesForDomain", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                {
                    // DeleteAssetList needs a non-empty list because its helpers build IN(...)
                    // lists from it; a single-element list meets that.
                    DeleteAssetList(db, context, new List<int>(1) { assetId });
                }

                Logger.DBG($"Asset {domain}\\{computerName} (ID {assetId}) removed permanently by AD computer cleanup (disabled in AD)");
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "RMDICOMP");
                continue;
            }
        }
    }

    /// <summary>
    /// Cleanup button
    /// NACOMP: sets assets that have not been seen for the configured number of days to non-active
    /// </summary>
    internal void InactivateUnusedMachines(IDbConnection db, bool inactivateUnusedMachines, bool inactivateUnusedMachinesSetOption)
    {
        // Both the NACOMP switch and a positive day count are required; otherwise nothing happens
        // and the status is untouched.
        if (!inactivateUnusedMachines || !inactivateUnusedMachinesSetOption)
        {
            return;
        }

        // Reads NACOMPDAYS from the cache again, so the flag CleanUp computed and the day count
        // used here come from the same cached row.
        var delinactivedays = _scanConfig.TsysAsServersCache.ThisServer.NACOMPDAYS;
        // Example: with 30 days, assets whose last seen and scan dates are all null or older than
        // the database clock minus 30 days qualify. Assets first seen within the past hour are
        // excluded.
        var lastseenDateFilter = _dateTimeService.GetDatabaseDateTime().AddDays(-delinactivedays);

        var lastseenLastHourFilter = _dateTimeService.GetDatabaseDateTime().AddHours(-1);

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup NACOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateUnusedMachines = CleanupStatus.Running;

            using (var adapter = _db.NewDbDataAdapter())
            {
                using (var dt = new DataTable())
                {
                    // Only assets still in the Active state are selected, on top of
                    // BasicCleanupQuery and the optional LastScheduled filter.
                    adapter.SelectCommand = _db.NewDbCommand(BasicCleanupQuery + LastScheduledCleanupCriteria + @$" AND tblAssetCustom.State = {(int)AssetCustomState.Active}", db,
                        _db.NewDBParameter("@LASTHOUR", lastseenLastHourFilter),
                        _db.NewDBParameter("@DATE", lastseenDateFilter),
                        _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer));

                    // Reset clears any schema or rows, so Fill builds the table from this query
                    // alone.
                    dt.Reset();
                    adapter.Fill(dt);

                    // SetAssetToNotActive catches its own insert and update errors. A failure in
                    // its Fill propagates and ends this loop with the Fail status.
                    foreach (DataRow dr in dt.Rows)
                    {
                        SetAssetToNotActive(db, Utils.FixDbNullInt(dr["AssetID"]), dr["AssetName"].ToString(), "NACOMP", nameof(InactivateUnusedMachines));
                    }

                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateUnusedMachines = CleanupStatus.Success;
                }
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateUnusedMachines = CleanupStatus.Fail;
            Logger.Error("CLEANUP NACOMP ", ex);
        }
    }

    /// <summary>
    /// Cleanup button
    /// NANACO on|off NAADDAYS
    /// </summary>
    private void InactivateMachinesNotInAd(IDbConnection db, Hashtable adObjectStatusesData, bool removemachinesnotinad, int threadSleepBetweenAdComputer)
    {
        // Sets active assets of type -1 on this server to non-active when AD reports that their
        // computer account no longer exists.
        if (!removemachinesnotinad)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup NAADCOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesNotInAd = CleanupStatus.Running;

            // Only rows with an allowed Domainrole or no computer-system row are selected, and
            // only in state 1 with PreventCleanup off.
            using (var dt = _db.ExecuteDataset(db, @"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName
                                FROM tblAssets 
                                INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                LEFT OUTER JOIN tblComputersystem ON tblAssets.AssetID = tblComputersystem.AssetID
                                WHERE Scanserver = @Scanserver
                                AND (tblComputersystem.Domainrole = 1 OR tblComputersystem.Domainrole = 3 OR tblComputersystem.Domainrole = 4 OR tblComputersystem.Domainrole = 5 OR tblComputersystem.Domainrole IS NULL) AND (tblAssets.Assettype = - 1)
                                AND (tblAssetCustom.PreventCleanup = 0 or tblAssetCustom.PreventCleanup is null) AND (tblAssetCustom.State = 1)", _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                var domainList = new Dictionary<string, Dictionary<string, int>>();
                foreach (DataRow dr in dt.Rows)
                {
                    if (!domainList.ContainsKey(dr["domain"].ToString()))
                    {
                        domainList[dr["domain"].ToString()] = new Dictionary<string, int>();
                    }

                    domainList[dr["domain"].ToString()][dr["AssetName"].ToString() + "$"] = Utils.FixDbNullInt(dr["AssetID"]);
                }

                foreach (var domain in domainList.Keys)
                {
                    // DeleteMachine only sets assets to non-active and never deletes anything.
                    DeleteMachine(db, adObjectStatusesData, threadSleepBetweenAdComputer, domain, domainList);
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesNotInAd = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.InactivateMachinesNotInAd = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP NAADCOMP ");
        }
    }

    /// <summary>
    /// Asks AD for the status of all computer names in one domain and sets those that no longer
    /// exist to non-active.
    /// </summary>
    private void DeleteMachine(IDbConnection db, Hashtable adObjectStatusesData, int threadSleepBetweenAdComputer, string domain, Dictionary<string, Dictionary<string, int>> domainList)
    {
        if (adObjectStatusesData.ContainsKey(MyStrings.LCase(domain)))
            return;
            
        // Batch process all computers in this domain
        foreach (var computerName in _activeDirectory.GetADObjectsStatuses(domainList[domain].Select(db => db.Key).ToList(), domain, adObjectStatusesData, LogSection.CLEANUP, threadSleepBetweenAdComputer)
                                            .Where(db => !db.Value.StillExists)
                                            .Select(kvp => kvp.Key))
        {
            try
            {
                // Names returned that are not keys of this domain's map are ignored, so only
                // assets selected by the query are changed.
                if (!domainList[domain].ContainsKey(computerName))
                    continue;

                var assetId = Utils.FixDbNullInt(domainList[domain][computerName]);
                
                // The source and property names given here appear in the log entry and in any
                // error entry that SetAssetToNotActive writes.
                SetAssetToNotActive(db, assetId, computerName, "NAADCOMP", "InactivateMachinesNotInAD");
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "NAADCOMP");
                continue;
            }
        }
    }

    /// <summary>
    /// Cleanup button
    ///REFRADCOMP
    /// </summary>
    private void RefreshMachineAdInformation(IDbConnection db, Hashtable adObjectStatusesData, bool refresh, int threadSleepBetweenAdComputer)
    {
        // Re-runs the AD computer lookup for every tblADComputers row joined to its asset, when
        // REFRADCOMP is on.
        if (!refresh)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup REFRADCOMP");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RefreshMachineAdInformation = CleanupStatus.Running;

            // The select has no scan-server filter, so it covers every AD computer row that has a
            // matching asset.
            using (var dt = _db.ExecuteDataset(db, @"SELECT tblADComputers.AssetID, tblAssets.Domain, tblAssets.Assetname, tblAssets.AssetUnique FROM  tblADComputers INNER JOIN tblAssets ON tblADComputers.AssetID = tblAssets.AssetID"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Rows in domains recorded in the hashtable are skipped. ComputerLookup
                    // receives the open connection and the hashtable along with the asset's name,
                    // domain and ID.
                    if (!adObjectStatusesData.ContainsKey(MyStrings.LCase(dr["domain"].ToString())))
                    {
                        _activeDirectory.ComputerLookup(dr["Assetname"].ToString(), dr["Domain"].ToString(), dr["AssetId"].ToString(), adObjectStatusesData, db, LogSection.CLEANUP);
                    }

                    // The throttle sleep runs for every row, including rows in skipped domains. A
                    // throttle of 0 means no delay.
                    Thread.Sleep(threadSleepBetweenAdComputer);
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RefreshMachineAdInformation = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RefreshMachineAdInformation = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP REFRADCOMP");
        }
    }

    /// <summary>
    /// Cleanup button
    /// RMADCOMP on|off RMADDAYS
    /// </summary>
    public void RemoveMachinesNotInAd(IDbConnection db, Hashtable adObjectStatusesData, bool remove, int threadSleepBetweenAdComputer)
    {
        // Permanently deletes assets of type -1 on this server whose AD computer account no longer
        // exists, skipping assets with PreventCleanup set. The asset state is not checked.
        if (!remove)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RMADCOMP");
            // Unlike the other steps, the status writes here are guarded against a missing scan
            // configuration or cached configuration.
            if (_scanConfig?.CleanupConfigurationCache?.ThisServerCachedConfiguration != null)
            {
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotInAd = CleanupStatus.Running;
            }

            // Assets with no computer-system row are included through the LEFT JOIN and the IS
            // NULL test on Domainrole.
            using (var dt = _db.ExecuteDataset(db, @"SELECT a.AssetID, a.Domain, a.AssetName
                                  FROM tblAssets AS a LEFT OUTER JOIN
                                       tblComputersystem AS s ON a.AssetID = s.AssetID INNER JOIN
                                       tblAssetCustom AS c ON a.AssetID = c.AssetID
                                  WHERE a.Scanserver = @Scanserver AND (s.Domainrole IS NULL OR s.Domainrole IN(1, 3, 4, 5)) AND (a.Assettype = - 1) AND (c.PreventCleanup = 0 OR c.PreventCleanup IS NULL)", _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                var domainList = new Dictionary<string, Dictionary<string, int>>();
                foreach (DataRow dr in dt.Rows)
                {
                    if (!domainList.ContainsKey(dr["domain"].ToString()))
                    {
                        domainList[dr["domain"].ToString()] = new Dictionary<string, int>();
                    }

                    domainList[dr["domain"].ToString()][dr["AssetName"].ToString() + "$"] = Utils.FixDbNullInt(dr["AssetID"]);
                }

                foreach (var domain in domainList.Keys)
                {
                    // Each domain is processed apart from the others; RemoveMachineNotInAd skips
                    // domains recorded in the hashtable.
                    RemoveMachineNotInAd(db, adObjectStatusesData, threadSleepBetweenAdComputer, domain, domainList);
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotInAd = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            if (_scanConfig?.CleanupConfigurationCache?.ThisServerCachedConfiguration != null)
            {
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveMachinesNotInAd = CleanupStatus.Fail;
            }
            Logger.Info(ex, "CLEANUP RMADCOMP ");
        }
    }

    /// <summary>
    /// Deletes the assets in one domain whose AD computer account is reported as no longer
    /// existing, one asset and one context at a time.
    /// </summary>
    private void RemoveMachineNotInAd(IDbConnection db, Hashtable adObjectStatusesData, int threadSleepBetweenAdComputer, string domain, Dictionary<string, Dictionary<string, int>> domainList)
    {
        if (adObjectStatusesData.ContainsKey(MyStrings.LCase(domain)))
            return;

        // One batched status call is made per domain, using the same throttle as the other AD
        // computer steps.
        foreach(var computerName in _activeDirectory.GetADObjectsStatuses(domainList[domain].Select(kvp => kvp.Key).ToList(), domain, adObjectStatusesData, LogSection.CLEANUP, threadSleepBetweenAdComputer)
            .Where(kvp => !kvp.Value.StillExists)
            .Select(kvp => kvp.Key))
        {
            try
            {
                if (!domainList[domain].ContainsKey(computerName))
                    continue;

                var assetId = Utils.FixDbNullInt(domainList[domain][computerName]);
                
                // A fresh context per asset keeps one failing delete from leaving changes on a
                // context shared with the next asset.
                using (var context = _dbContextFactory.Create(db, 1726, "RemoveMachinesNotInAdForDomain", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                {
                    DeleteAssetList(db, context, new List<int>(1) { assetId });
                }

                Logger.DBG(domain + "\\" + computerName + " permanently removed by AD computer cleanup (does not exist in AD)");
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "RMADCOMP");
                continue;
            }
        }
    }

    /// <summary>
    /// Delete assets based on assetid
    /// </summary>
    public void DeleteAssetList(IDbConnection db, IDbContext context, List<int> parent)
    {
        // Removes the detail rows of each source before deleting the tblAssets rows at the end.
        // The list must be non-empty, since most helpers build IN(...) lists from it, and all the
        // IDs are integers.
        DeleteVmwareGuests(db, parent);

        DeleteVmwareHosts(db, parent);

        DeleteVmwareVcenters(db, parent);

        // Virtual machines are removed before resource groups, because the resource group delete
        // skips any group that still has a virtual machine.
        DeleteAzureVirtualMachines(db, parent);

        DeleteAzureResourceGroups(db, parent);

        // Azure AD device rows are removed only while MS Graph Azure AD scanning is enabled.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            DeleteAzureAdDevices(parent); //on Azure DB level
        }

        DeleteIntuneDevices(db, parent);

        DeleteAwsInstances(db, parent);

        DeleteAwsContainers(db, parent);

        DeleteChromeOsAssets(db, parent);

        // DeleteHyperVGuests removes guest assets itself through the asset manager, before the
        // final tblAssets delete.
        DeleteHyperVGuests(parent, context);

        DeleteAirWatchDevices(db, parent);

        // Fingerprints must be handled while the tblAssets rows still exist, because the MAC
        // lookup reads tblAssets.Mac for the assets being deleted.
        DeleteFingerPrints(db, parent);

        DeleteMacOsInfo(db, parent);

        DeleteLinuxSystem(db, parent);

        // DeleteAssets selects the IDs again, so assets already removed by earlier helpers simply
        // produce no row.
        DeleteAssets(db, parent);
    }

    /// <summary>
    /// Passes the asset IDs straight to the Azure AD manager, with no connection or context from
    /// this class.
    /// </summary>
    private void DeleteAzureAdDevices(List<int> parentList)
    {
        _azureAdManager.DeleteAzureAdDevices(parentList);
    }

    /// <summary>
    /// Deletes the tblAirWatchDevice rows of the given assets together with their tblAssets rows,
    /// then sweeps the whole table set for users and organization groups nothing links to.
    /// </summary>
    private void DeleteAirWatchDevices(IDbConnection db, List<int> parent)
    {
        var selectsql = "SELECT AirWatchDeviceId AS AirWatchDeviceId, AssetID AS AssetId FROM tblAirWatchDevice WHERE AssetID IN(" +
             string.Join(",", parent) + ")";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var airwatchdeviceid = dr["AirWatchDeviceId"];
                    var assetId = dr["AssetId"];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete AirWatch Device with AirWatchDeviceId {airwatchdeviceid} (AssetId {assetId})");

                    // Each device row and its asset row are deleted one at a time, so an error
                    // stops the loop partway through a batch.
                    _db.ExecuteDelete("tblAirWatchDevice", "AirWatchDeviceId", $"AirWatchDeviceId = {airwatchdeviceid}", db);
                    _db.ExecuteDelete("tblAssets", "AssetID", $"AssetID={assetId}", db);
                }
            }
        }

        // Remove orphaned AirWatchUsers
        using (var dt = _db.ExecuteDataset(db, @"SELECT AirWatchUserId
                                            FROM tblAirWatchUser
                                            WHERE 
                                            AirWatchUserId NOT IN (SELECT tblAirWatchDevice.AirWatchUserId 
                                            FROM tblAirWatchDevice Where tblAirWatchDevice.AirWatchUserId IS NOT NULL)"))
        {
            // The subquery leaves out NULL user IDs, because NOT IN against a list containing NULL
            // is never true and no user would be selected.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var airWatchUserId = dr["AirWatchUserId"];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete unlinked AirWatch User with AirWatchUserId {airWatchUserId}");
                    // The orphan sweep is not limited to the current batch; any unlinked user in
                    // the table is removed.
                    _db.ExecuteDelete("tblAirWatchUser", "AirWatchUserId", $"AirWatchUserId = {airWatchUserId}", db);
                }
            }
        }

        // Remove orphaned AirWatchOrganizationGroups
        using (var dt = _db.ExecuteDataset(db, @"SELECT AirWatchOrganizationGroupId
                                                        FROM tblAirWatchOrganizationGroup
                                                        WHERE 
                                                        AirWatchOrganizationGroupId NOT IN 
                                                        (SELECT tblAirWatchDevice.AirWatchOrganizationGroupId 
                                                        FROM tblAirWatchDevice Where tblAirWatchDevice.AirWatchOrganizationGroupId IS NOT NULL)
                                                        AND AirWatchOrganizationGroupId NOT IN 
                                                        (SELECT tblAirWatchUser.AirWatchOrganizationGroupId 
                                                        FROM tblAirWatchUser Where tblAirWatchUser.AirWatchOrganizationGroupId IS NOT NULL)"))
        {
            // Groups are checked after users are removed, so a group kept only by a user deleted
            // just above is removed in the same pass. NULLs are left out of both subqueries for
            // the same NOT IN reason.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var airWatchOrganizationGroupId = dr["AirWatchOrganizationGroupId"];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete unlinked AirWatch Organization Group with AirWatchOrganizationGroupId {airWatchOrganizationGroupId}");
                    _db.ExecuteDelete("tblAirWatchOrganizationGroup", "AirWatchOrganizationGroupId", $"AirWatchOrganizationGroupId = {airWatchOrganizationGroupId}", db);
                }
            }
        }
    }

    /// <summary>
    /// Clears cluster and Hyper-V logs, unlinks cluster nodes and drops unused clusters, then
    /// deletes the guests and their assets, all on the shared context.
    /// </summary>
    private void DeleteHyperVGuests(List<int> assetIds, IDbContext dbContext)
    {
        // Finds guests whose guest asset is among the assets being deleted.
        var guests = _hyperVGuestManager.GetHyperVGuestByGuestAssetId(assetIds, dbContext);
        // The pairs carry the guest asset ID as Key and the guest ID as Value. Guests without a
        // guest asset ID are left out.
        var fetchedGuestAssetIds = GetHyperVGuestAssetPairs(guests);

        // Logs are removed before nodes are unlinked and clusters dropped, so the lookup of node
        // IDs by asset still finds the nodes.
        DeleteWindowsClusterLogs(assetIds, fetchedGuestAssetIds, dbContext);

        DeleteHyperVLogs(assetIds, fetchedGuestAssetIds, dbContext);

        UnlinkWindowsClusterNodes(assetIds, dbContext);

        // Runs after unlinking, so clusters whose last asset-linked node was just unlinked count
        // as unused.
        DeleteUnusedWindowsClusters(dbContext);

        // The guest row goes before its asset, and both removals use the same context.
        DeleteHyperVGuestAndAsset(fetchedGuestAssetIds, dbContext);
    }

    /// <summary>
    /// Builds guest asset ID and guest ID pairs. Example: guests {Id 7, GuestAssetId 40} and {Id 8,
    /// GuestAssetId null} give only the pair 40→7.
    /// </summary>
    internal static List<KeyValuePair<int, int>> GetHyperVGuestAssetPairs(IEnumerable<HyperVGuest> hyperVGuests)
    {
        // A null sequence gives an empty list, and null elements are filtered out before
        // GuestAssetId is read.
        return hyperVGuests?
            .Where(i => i?.GuestAssetId != null)
            .Select(i => new KeyValuePair<int, int>(i.GuestAssetId.Value, i.Id)).ToList() ?? new List<KeyValuePair<int, int>>();
    }

    /// <summary>
    /// Deletes the tblAssets rows one at a time and logs any failure, so one asset that cannot be
    /// deleted does not stop the rest of the batch.
    /// </summary>
    private void DeleteAssets(IDbConnection db, IEnumerable<int> assetIds)
    {
        // The IDs are joined as integers into the IN list, so an empty list produces IN() and the
        // select fails.
        var selectsql = $"SELECT AssetID, AssetName, Assettype FROM tblAssets WHERE AssetID IN({string.Join(",", assetIds)})";

        using var dt = _db.ExecuteDataset(db, selectsql);
        // When no IDs remain, because earlier helpers already deleted them, the method returns
        // without deleting anything.
        if (dt.Rows.Count <= 0)
        {
            return;
        }

        foreach (DataRow dr in dt.Rows)
        {
            var assetId = Utils.FixDbNullInt(dr["AssetID"]);
            var assetName = Utils.FixDbNull<string>(dr["AssetName"]);
            // The type is cast only for the log text and has no effect on the delete.
            var assetType = (AssetType)Utils.FixDbNullInt(dr["Assettype"]);

            try
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete asset '{assetName}' (Type {assetType}) with Id {assetId}");
                _db.ExecuteNonQuery(db, $"DELETE FROM tblAssets WHERE AssetID = {assetId}");
            }
            catch (Exception ex)
            {
                // The error is written to the CLEANUP debug section with its message only, not as
                // an exception entry.
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Error deleting asset '{assetName}' (Type {assetType}) with Id {assetId}: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Deletes the tblDeviceFingerPrint rows of every MAC address used only by the assets being
    /// deleted, one MAC at a time.
    /// </summary>
    private void DeleteFingerPrints(IDbConnection db, List<int> assetIds)
    {
        // Must run before the tblAssets rows are deleted, since the lookup reads the assets' own
        // Mac column.
        var macAddressLookup = GetMacAddressLookup(db, assetIds);

        foreach (var macAddress in GetUnusedMacAddresses(db, macAddressLookup))
        {
            try
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Delete fingerprints with MAC address '" + macAddress + "'");
                // The MAC is passed as a parameter, so its text never goes into the SQL.
                var parameter = _db.NewDBParameter("@p1", macAddress);
                _db.ExecuteNonQuery(db, "DELETE FROM tblDeviceFingerPrint WHERE MacAddress = @p1", parameter);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Error deleting fingerprints with MAC address '" + macAddress + "': " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Each asset is handled on its own inside one context, so a failure is logged and the next
    /// asset still goes ahead.
    /// </summary>
    private void DeleteMacOsInfo(IDbConnection db, List<int> assetIds)
    {
        using (var context = _dbContextFactory.Create(db, 1787, "DeleteMacOsInfo", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
        {
            foreach (var assetId in assetIds)
            {
                try
                {
                    _macOsInfoRepository.DeleteByAssetId(assetId, context);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Error deleting mac os info for asset id '{assetId}': {ex.Message}");
                }
            }
        }
    }

    /// <summary>
    /// Same per-asset pattern as the macOS cleanup, with its own context.
    /// </summary>
    private void DeleteLinuxSystem(IDbConnection db, List<int> assetIds)
    {
        using (var context = _dbContextFactory.Create(db, 1803, "DeleteLinuxSystem", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
        {
            foreach (var assetId in assetIds)
            {
                try
                {
                    _linuxSystemRepository.DeleteByAssetId(assetId, context);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Error deleting linux system for asset id '{assetId}': {ex.Message}");
                }
            }
        }
    }

    /// <summary>
    /// MAC addresses of the given assets, with the assets that use them.
    /// </summary>
    private ILookup<string, int> GetMacAddressLookup(IDbConnection db, List<int> assetIds)
    {
        var macAddresses = new List<Tuple<string, int>>();
        // Takes MACs from both the asset's main Mac column and tblAssetMacAddress. UNION drops
        // duplicate asset and MAC pairs.
        var selectSql = $"SELECT AssetID, Mac FROM tblAssets WHERE Mac IS NOT NULL AND AssetID IN({string.Join(",", assetIds)}) UNION SELECT AssetId, Mac FROM tblAssetMacAddress WHERE AssetId IN({string.Join(",", assetIds)})";

        using (var dt = _db.ExecuteDataset(db, selectSql))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                var macAddress = Utils.FixDbNull<string>(dr["Mac"]);
                macAddresses.Add(new Tuple<string, int>(macAddress, assetId));
            }
        }

        // A lookup lets one MAC map to several of the assets being deleted, which
        // GetUnusedMacAddresses needs to tell their own rows from other assets' rows.
        return macAddresses.ToLookup(t => t.Item1, t => t.Item2);
    }

    /// <summary>
    /// MAC addresses that are not used by other assets or by asset radar devices.
    /// </summary>
    private IEnumerable<string> GetUnusedMacAddresses(IDbConnection db, ILookup<string, int> macAddressLookup)
    {
        var usedMacAddresses = new List<string>();
        // Only non-null MACs are put into the queries.
        var macAddresses = macAddressLookup.Select(g => g.Key).Where(mac => mac != null).ToList();
        // Builds placeholders @p0, @p1 and so on. Example: three MACs give "@p0,@p1,@p2", used in
        // both halves of the UNION.
        var inClause = string.Join(",", macAddresses.Select((mac, index) => "@p" + index));
        // Makes a fresh set of parameters for each command, because in ADO.NET one parameter
        // object cannot belong to two commands' collections.
        DbParameter[] CreateParameters() => macAddresses.Select((mac, index) => _db.NewDBParameter("@p" + index, mac)).ToArray();

        if (macAddresses.Count > 0)
        {
            using (var dt = _db.ExecuteDataset(db, $"SELECT AssetID, Mac FROM tblAssets WHERE Mac IN({inClause}) UNION SELECT AssetId, Mac FROM tblAssetMacAddress WHERE Mac IN({inClause})", CreateParameters()))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                    var macAddress = Utils.FixDbNull<string>(dr["Mac"]);
                    // A MAC counts as used when any asset outside the deleting set carries it.
                    // Example: deleting assets 5 and 6, MAC A on assets 5 and 7 is kept, and MAC B
                    // only on asset 6 is returned for deletion.
                    if (macAddressLookup.Contains(macAddress) && !macAddressLookup[macAddress].Contains(assetId))
                    {
                        usedMacAddresses.Add(macAddress);
                    }
                }
            }

            using (var dt = _db.ExecuteDataset(db, $"SELECT MacAddress FROM tblAssetRadarDevice WHERE MacAddress IN({inClause})", CreateParameters()))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var macAddress = Utils.FixDbNull<string>(dr["MacAddress"]);
                    // Any asset radar device with the MAC also keeps it, whichever asset it
                    // belongs to.
                    if (macAddressLookup.Contains(macAddress))
                    {
                        usedMacAddresses.Add(macAddress);
                    }
                }
            }
        }

        // Evaluated lazily while DeleteFingerPrints iterates, after both queries here have run.
        return macAddressLookup.Where(g => !usedMacAddresses.Contains(g.Key)).Select(g => g.Key);
    }

    /// <summary>
    /// Deletes the network and snapshot rows of guests linked to the given assets; the guest row
    /// itself is not deleted in this method.
    /// </summary>
    private void DeleteVmwareGuests(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT GuestID, AssetID FROM tblVmwareGuest WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The first column is read by position and cast straight to int, so the
                    // select's column order must not change.
                    var guestId = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Vmware guest with Id {guestId} (AssetId {dr.ItemArray[1]})");

                    // Both deletes take the guest ID as a parameter.
                    _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareGuestNetwork WHERE GuestId = @id", _db.NewDBParameter("@id", guestId));
                    _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareGuestSnapShots WHERE GuestId = @id", _db.NewDBParameter("@id", guestId));
                }
            }
        }
    }

    /// <summary>
    /// For each host linked to the given assets, deletes networks, disks on its datastores, then
    /// datastores, product info and the host row.
    /// </summary>
    private void DeleteVmwareHosts(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT VmwareID, AssetID FROM tblVmwareInfo WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var hostId = (int)dr.ItemArray[0];
                    // Host networks are deleted first; the condition uses the integer ID read from
                    // the host row.
                    _db.ExecuteDelete("tblVmwareNetwork", "NetworkId", "HostID = " + hostId, db);
                    // Disks are removed before their datastores, because they are selected by
                    // DatastoreID.
                    using (var ds = _db.ExecuteDataset(db, "SELECT DatastoreID FROM tblVmwareDatastores WHERE HostID = @hostId", _db.NewDBParameter("@hostId", hostId)))
                    {
                        if (ds.Rows.Count > 0)
                        {
                            // All of the host's datastore IDs go into one IN list, which is only
                            // built when at least one datastore exists.
                            _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID in (" + string.Join(",", ds.AsEnumerable().Select(dr => dr.Field<int>("DatastoreID"))) + ")", db);
                        }
                    }

                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Vmware Server with Id {hostId} (AssetId {dr.ItemArray[1]})");
                    // The host row is deleted last, after every table keyed by its HostID.
                    _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastores WHERE HostID = @id", _db.NewDBParameter("@id", hostId));
                    _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareProductInfo WHERE HostID = @id", _db.NewDBParameter("@id", hostId));
                    _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareInfo WHERE VmwareID = @id", _db.NewDBParameter("@id", hostId));
                }
            }
        }
    }

    /// <summary>
    /// Removes a vCenter's whole tree, from disks through datastores, datastore clusters, ESXi
    /// clusters and datacenters up to the vCenter row.
    /// </summary>
    private void DeleteVmwareVcenters(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT VcenterID, AssetID FROM tblVmwareVcenters WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var vcenterId = (int)dr.ItemArray[0];

                // Everything below the vCenter is keyed by datacenter, so the datacenter IDs are
                // gathered first.
                using (var ds4 = _db.ExecuteDataset(db, "SELECT DatacenterID FROM tblVmwareDatacenters WHERE VcenterID = @vcenterId", _db.NewDBParameter("@vcenterId", vcenterId)))
                {
                    if (ds4.Rows.Count > 0)
                    {
                        // The same IN fragment is reused for every table keyed by DatacenterID.
                        var datacenterSqlString = "DatacenterID IN (" + string.Join(",", ds4.AsEnumerable().Select(dr => dr.Field<int>("DatacenterID"))) + ")";

                        using (var ds2 = _db.ExecuteDataset(db, "SELECT DatastoreClusterID FROM tblVmwareDatastoreClusters WHERE " + datacenterSqlString))
                        {
                            if (ds2.Rows.Count > 0)
                            {
                                // Datastores inside datastore clusters are handled first, by
                                // cluster ID.
                                var datastoreClusterSqlString = "DatastoreClusterID IN (" + string.Join(",", ds2.AsEnumerable().Select(dr => dr.Field<int>("DatastoreClusterID"))) + ")";

                                using (var ds3 = _db.ExecuteDataset(db, "SELECT DatastoreID FROM tblVmwareDatastores WHERE " + datastoreClusterSqlString))
                                {
                                    if (ds3.Rows.Count > 0)
                                    {
                                        // Disks go before the datastores they sit on.
                                        _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID IN (" + string.Join(",", ds3.AsEnumerable().Select(dr => dr.Field<int>("DatastoreID"))) + ")", db);
                                    }
                                }

                                // Datastores, rules and overrides of the clusters are removed
                                // before the cluster rows themselves, which are then selected by
                                // datacenter.
                                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastores WHERE " + datastoreClusterSqlString);
                                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastoreClusterConfigRules WHERE " + datastoreClusterSqlString);
                                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastoreClusterVmOverrides WHERE " + datastoreClusterSqlString);
                                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastoreClusters WHERE " + datacenterSqlString);
                            }
                        }

                        // A second pass takes the datastores attached to the datacenters directly
                        // rather than through a cluster.
                        using (var ds3 = _db.ExecuteDataset(db, "SELECT DatastoreID FROM tblVmwareDatastores WHERE " + datacenterSqlString))
                        {
                            if (ds3.Rows.Count > 0)
                            {
                                _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID IN (" + string.Join(",", ds3.AsEnumerable().Select(dr => dr.Field<int>("DatastoreID"))) + ")", db);
                            }
                        }

                        _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatastores WHERE " + datacenterSqlString);
                        _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareEsxiClusters WHERE " + datacenterSqlString);
                        // Datacenters go last among the child tables, once nothing keyed by
                        // DatacenterID is left.
                        _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareDatacenters WHERE VcenterID = @id", _db.NewDBParameter("@id", vcenterId));
                    }
                }

                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Vmware VCenter with Id {vcenterId} (AssetId {dr.ItemArray[1]})");
                // Product info and then the vCenter row are removed even when the vCenter had no
                // datacenters.
                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareProductInfo WHERE VcenterID = @id", _db.NewDBParameter("@id", vcenterId));
                _db.ExecuteNonQuery(db, "DELETE FROM tblVmwareVcenters WHERE VcenterID = @id", _db.NewDBParameter("@id", vcenterId));
            }
        }
    }

    /// <summary>
    /// Deletes tblIntuneDevice rows for the given assets, then removes every container in the table
    /// that no longer holds a device.
    /// </summary>
    private void DeleteIntuneDevices(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT Id, AssetID FROM tblIntuneDevice WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var deviceId = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Intune device with Id {deviceId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(db, "DELETE FROM tblIntuneDevice WHERE Id=@id", _db.NewDBParameter("@id", deviceId));
                }
            }
        }

        // This container sweep is global, not limited to the current batch, and runs even when no
        // device was deleted.
        var removedEmptyContainers = _db.ExecuteNonQuery(db, "DELETE FROM tblIntuneContainer WHERE NOT EXISTS(SELECT 1 FROM tblIntuneDevice WHERE tblIntuneDevice.IntuneContainerId = tblIntuneContainer.Id)");

        if (removedEmptyContainers > 0)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Deleted {removedEmptyContainers} empty Intune containers");
        }
    }

    /// <summary>
    /// Unlinks network interfaces from the virtual machines of the given assets, then deletes the
    /// virtual machine rows.
    /// </summary>
    private void DeleteAzureVirtualMachines(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT Id, AssetID FROM tblAzureVirtualMachine WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                // The sequence is lazy and is enumerated by the repository call that follows.
                var parentIdsOfVirtualMachines = dt.AsEnumerable().OfType<DataRow>().Select(dr => (int)dr.ItemArray[0]);
                // The interfaces are unlinked through a repository built here with a newly
                // constructed DbContextFactory rather than the injected one, and before the
                // machine rows are deleted.
                new AzureNetworkInterfaceRepository(new DbContextFactory()).UnlinkVirtualMachineInterfaces(parentIdsOfVirtualMachines);

                foreach (DataRow dr in dt.Rows)
                {
                    var id = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Azure virtual machine with Id {id} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(db, "DELETE FROM tblAzureVirtualMachine WHERE Id = @id", _db.NewDBParameter("@id", id));
                }
            }
        }
    }

    /// <summary>
    /// Deletes resource groups of the given assets that no longer hold any virtual machine, after
    /// unlinking their network interfaces.
    /// </summary>
    private void DeleteAzureResourceGroups(IDbConnection db, List<int> parent)
    {
        // The NOT EXISTS test skips groups still holding a virtual machine; such groups stay until
        // a later batch or cycle.
        var selectsql = $"SELECT rg.Id, rg.AssetID FROM tblAzureResourceGroup rg WHERE rg.AssetID IN({string.Join(",", parent)}) AND NOT EXISTS(SELECT 1 FROM tblAzureVirtualMachine avm WHERE avm.AzureResourceGroupId = rg.Id)";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                var parentIdsOfVirtualMachines = dt.AsEnumerable().OfType<DataRow>().Select(dr => (int)dr.ItemArray[0]);
                new AzureNetworkInterfaceRepository(new DbContextFactory()).UnlinkResourceGroupInterfaces(parentIdsOfVirtualMachines);

                foreach (DataRow dr in dt.Rows)
                {
                    var id = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Azure resource group with Id {id} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(db, "DELETE FROM tblAzureResourceGroup WHERE Id = @id", _db.NewDBParameter("@id", id));
                }
            }
        }
    }

    /// <summary>
    /// Runs when both the DELSCCMCOMP switch and a positive DelSccmDataDays are set. The no-retain
    /// pass runs before the retain pass.
    /// </summary>
    private void DeleteSccmData(IDbConnection db, DateTime lastHistoryRetainDate, bool deleteSccmData, bool deleteSccmDataDays)
    {
        if (!deleteSccmData || !deleteSccmDataDays)
        {
            return;
        }

        // Deletes SCCM records together with their assets that match the age and shape rules.
        DeleteSccmNoRetainData(db, lastHistoryRetainDate);
        // Then deletes any remaining old SCCM records of this server, or with no asset, without
        // deleting assets. Both passes write the same DeleteSccmAssets status, so the second
        // pass's result is the one kept.
        DeleteSccmRetainData(db, lastHistoryRetainDate);
    }

    private void DeleteSccmNoRetainData(IDbConnection db, DateTime lastHistoryRetainDate)
    {
        try
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Running;

            // Selects SCCM records whose asset is on this server, has a null or non-GUID-shaped
            // AssetUnique, and has not been seen, actively scanned or SCCM-scanned since @DATE.
            // PreventCleanup must be off.
            using (var dt = _db.ExecuteDataset(db, @"SELECT sa.SccmAssetId, a.AssetID, a.ScannedBy FROM tblSccmAsset sa 
                             LEFT OUTER JOIN tblAssets a ON sa.AssetId = a.AssetID 
                             LEFT OUTER JOIN tblAssetCustom ac ON a.AssetID = ac.AssetID 
                             WHERE a.Scanserver = @Scanserver
                             AND (a.AssetUnique IS NULL OR a.AssetUnique NOT LIKE '________-____-____-____-____________' )
                             AND (a.Lastseen IS NULL OR a.Lastseen < @DATE) 
                             AND (a.LastActiveScan IS NULL OR a.LastActiveScan < @DATE) 
                             AND (ac.PreventCleanup IS NULL OR ac.PreventCleanup = 0)
                             AND (sa.LastScanDate IS NULL OR sa.LastScanDate < @DATE)", _db.NewDBParameter("@DATE", lastHistoryRetainDate),
                _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                // No candidates count as Success.
                if (dt.Rows.Count < 1)
                {
                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Success;
                    return;
                }

                var deleteAssetIds = new List<int>();
                foreach (DataRow dr in dt.Rows)
                {
                    var sccmAssetId = Utils.FixDbNullInt(dr["SccmAssetId"]);
                    var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete SCCM asset with Id {sccmAssetId}{(assetId == 0 ? string.Empty : $" (AssetId {assetId})")}");

                    // The SCCM record is deleted whether or not its asset is deleted later.
                    _db.ExecuteNonQuery(db, "DELETE FROM tblSccmAsset WHERE SccmAssetId = @id", _db.NewDBParameter("@id", sccmAssetId));

                    if (assetId > 0)
                    {
                        var scannedBy = (ScannedBy)(Utils.FixDbNullInt(dr["ScannedBy"]));
                        // Assets flagged ScannedBy.Laktop keep their tblAssets row; only their
                        // SCCM record is removed.
                        if (!scannedBy.HasFlag(ScannedBy.Laktop))
                        {
                            deleteAssetIds.Add(assetId);
                        }
                    }
                }

                if (deleteAssetIds.Count < 1)
                {
                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Success;
                    return;
                }

                using (var dbContext = _dbContextFactory.Create(db, 2171, "DeleteSccmAssetData", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                {
                    // The collected assets go through DeleteAssetList in chunks of 100. A failing
                    // chunk is logged and the rest continue.
                    foreach (var parent in deleteAssetIds.Slice(100))
                    {
                        try
                        {
                            DeleteAssetList(db, dbContext, parent.ToList());
                        }
                        catch (Exception ex)
                        {
                            Logger.Info(ex, "DelSccmDataDays");
                        }
                    }
                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Success;
                }
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Fail;
            Logger.Info(ex, "DelSccmDataDays");
        }
    }

    private void DeleteSccmRetainData(IDbConnection db, DateTime lastHistoryRetainDate)
    {
        try
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Running;
            
            // Also takes records with no matching asset (a.Scanserver IS NULL). No asset is
            // deleted in this pass.
            using (var dt = _db.ExecuteDataset(db, @"
                             SELECT sa.SccmAssetId 
                             FROM tblSccmAsset sa 
                             LEFT OUTER JOIN tblAssets a ON sa.AssetId = a.AssetID 
                             WHERE (a.Scanserver = @Scanserver OR a.Scanserver IS NULL)
                             AND (sa.LastScanDate IS NULL OR sa.LastScanDate < @DATE)", _db.NewDBParameter("@DATE", lastHistoryRetainDate),
                _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                if (dt.Rows.Count < 1)
                {
                    _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Success;
                    return;
                }

                // Each record is deleted one at a time by parameterized ID.
                foreach (DataRow dr in dt.Rows)
                {
                    var sccmAssetId = Utils.FixDbNullInt(dr["SccmAssetId"]);
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete SCCM asset with Id {sccmAssetId}");

                    _db.ExecuteNonQuery(db, "DELETE FROM tblSccmAsset WHERE SccmAssetId = @id", _db.NewDBParameter("@id", sccmAssetId));
                }
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteSccmAssets = CleanupStatus.Fail;
            Logger.Info(ex, "DeleteSccmData: DelSccmDataDays");
        }
    }

    /// <summary>
    /// Sets asset radar assets not seen for the given number of days to NotActive, either all types
    /// or only Unknown and UnknownNetwork, in one save.
    /// </summary>
    private void InactivateOldRadarAssets(int days, bool unknownOnly, IDbConnection db)
    {
        try
        {
            // Example: with 30 days, assets whose last seen is before the database clock minus 30
            // days are candidates.
            var lastseenDateFilter = _dateTimeService.GetDatabaseDateTime().AddDays(-days);

            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Cleanup Asset Radar: set to non-active ({(unknownOnly ? "unknown or network devices only" : "all device types")}).");

            using (var context = _dbContextFactory.Create(db, 2199, "DeactivateAssetRadarAssets", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                    // An empty type list goes with the "all device types" log text, and the two
                    // Unknown types with the unknown-only case.
                    var assetTypes = unknownOnly ? new List<AssetType> { AssetType.Unknown, AssetType.UnknownNetwork } : new List<AssetType>();

                    // Only assets of this scan server are fetched.
                    var assets = _assetManager.GetAssetRadarAssetsNotLastSeen(lastseenDateFilter, assetTypes, _scanConfig.ThisServer, context);

                    if (assets.Count <= 0)
                    {
                        return;
                    }

                    var assetIds = assets.Select(asset => asset.Id).ToList();

                    // All state changes are made on the context and written by the single
                    // SaveChanges that follows.
                    _assetCustomManager.SetAssetCustomState(assetIds, AssetCustomState.NotActive, context);
                    context.SaveChanges();

                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Asset(s) with the following AssetId(s) set to non-active by Asset Radar cleanup: {string.Join(", ", assetIds)}.");
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error during cleanup Asset Radar: set to non-active.");
        }
    }

    /// <summary>
    /// Deletes asset radar assets not seen for the given number of days, for all types or only
    /// Unknown and UnknownNetwork, in one save.
    /// </summary>
    private void DeleteOldRadarAssets(int days, bool unknownOnly, IDbConnection db)
    {
        try
        {
            var lastseenDateFilter = _dateTimeService.GetDatabaseDateTime().AddDays(-days);

            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Cleanup Asset Radar ({(unknownOnly ? "unknown or network devices only" : "all device types")}).");

            using (var context = _dbContextFactory.Create(db, 2221, "DeleteAssetRadarAssets", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {

                // Uses the same type choice as InactivateOldRadarAssets, so the unknown-only flag
                // limits both the same way.
                var assetTypes = unknownOnly ? new List<AssetType> { AssetType.Unknown, AssetType.UnknownNetwork } : new List<AssetType>();

                var assets = _assetManager.GetAssetRadarAssetsNotLastSeen(lastseenDateFilter, assetTypes, _scanConfig.ThisServer, context);

                if (assets.Count <= 0)
                {
                    return;
                }

                var assetIds = assets.Select(asset => asset.Id).ToList();
                // The removal goes through the asset manager on the context rather than through
                // DeleteAssetList, so none of its per-source detail cleanups run here.
                _assetManager.Remove(assetIds, context);
                context.SaveChanges();

                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Deleted Asset Radar asset(s) with AssetId(s): {string.Join(", ", assetIds)}.");
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error during cleanup Asset Radar");
        }
    }

    /// <summary>
    /// Deletes the tblAWSContainer rows of the given assets, one parameterized delete per row.
    /// </summary>
    private void DeleteAwsContainers(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT AWSContainerId, AssetID FROM tblAWSContainer WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var awsContainerId = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete AWS Container with Id {awsContainerId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(db, "DELETE FROM tblAWSContainer WHERE AWSContainerId=@id", _db.NewDBParameter("@id", awsContainerId));
                }
            }
        }
    }

    /// <summary>
    /// Deletes the tblAWSInstance rows of the given assets, one parameterized delete per row.
    /// </summary>
    private void DeleteAwsInstances(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT AWSInstanceId, AssetID FROM tblAWSInstance WHERE AssetID IN({string.Join(",", parent)})";

        using (var dt = _db.ExecuteDataset(db, selectsql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var awsInstanceId = (int)dr.ItemArray[0];
                    Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete AWS Instance with Id {awsInstanceId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(db, "DELETE FROM tblAWSInstance WHERE AWSInstanceId = @id", _db.NewDBParameter("@id", awsInstanceId));
                }
            }
        }
    }

    /// <summary>
    /// Deletes the tblChromeOs rows of the given assets, one parameterized delete per row.
    /// </summary>
    private void DeleteChromeOsAssets(IDbConnection db, List<int> parent)
    {
        var selectsql = $"SELECT ChromeOsId, AssetID FROM tblChromeOs WHERE AssetID IN({string.Join(",", parent)})";

        // The using declaration keeps the table alive until the method returns.
        using var dt = _db.ExecuteDataset(db, selectsql);
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                var chromeOsId = (int)dr.ItemArray[0];
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Chrome OS device with Id {chromeOsId} (AssetId {dr.ItemArray[1]})");
                _db.ExecuteNonQuery(db, "DELETE FROM tblChromeOs WHERE ChromeOsId = @id", _db.NewDBParameter("@id", chromeOsId));
            }
        }
    }

    /// <summary>
    /// Removes cluster logs of nodes tied to the deleted assets, then cleans cluster logs tied to
    /// each Hyper-V guest.
    /// </summary>
    private void DeleteWindowsClusterLogs(List<int> assetIds, IEnumerable<KeyValuePair<int, int>> hyperVGuestWithIdAndGuestAssetIdPairs, IDbContext dbContext)
    {
        Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Delete Windows Cluster Logs (excepted Hyper-V Guests)");
        // The node step is skipped for a null or empty asset list.
        if (!assetIds.IsNullOrEmpty())
        {
            // This lookup takes no context, unlike the removal call after it.
            var windowsClusterNodeIds = _windowsClusterNodeManager.GetWindowsClusterNodeIdsByAssetIds(assetIds);

            _windowsClusterLogManager.RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(windowsClusterNodeIds, dbContext);
        }

        // A null pair sequence is turned into an empty list, so the guest loop is skipped.
        var hyperVGuestWithIdAndGuestAssetIdPairList = hyperVGuestWithIdAndGuestAssetIdPairs?.ToList() ?? new List<KeyValuePair<int, int>>();

        if (hyperVGuestWithIdAndGuestAssetIdPairList.IsNullOrEmpty())
            return;

        foreach (var guestId in hyperVGuestWithIdAndGuestAssetIdPairList)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Windows Cluster Log with HyperVGuestID {guestId.Value} (AssetId {guestId.Key})");

            // Only the guest ID (Value) is passed; the asset ID (Key) appears only in the log.
            _windowsClusterLogManager.CleanupWindowsClusterLogForHyperVGuestId(guestId.Value, dbContext);
        }
    }

    /// <summary>
    /// Removes Hyper-V logs for the deleted assets, then cleans the logs tied to each Hyper-V
    /// guest.
    /// </summary>
    private void DeleteHyperVLogs(List<int> assetIds, IEnumerable<KeyValuePair<int, int>> hyperVGuestWithIdAndGuestAssetIdPairs, IDbContext dbContext)
    {
        Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Delete Hyper-V Logs (excepted Hyper-V Guests)");

        if (!assetIds.IsNullOrEmpty())
        {
            // The asset step is skipped for a null or empty list.
            _hyperVLogManager.RemoveAndCleanupHyperVLogForAssetIds(assetIds, dbContext);
        }

        var hyperVGuestWithIdAndGuestAssetIdPairList = hyperVGuestWithIdAndGuestAssetIdPairs?.ToList() ?? new List<KeyValuePair<int, int>>();

        if (hyperVGuestWithIdAndGuestAssetIdPairList.IsNullOrEmpty())
            return;

        foreach (var guestId in hyperVGuestWithIdAndGuestAssetIdPairList)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Hyper-V Log with HyperVGuestID {guestId.Value} (AssetId {guestId.Key})");

            // Called once per guest with the guest ID, on the shared context.
            _hyperVLogManager.CleanupHyperVLogForHyperVGuestId(guestId.Value, dbContext);
        }
    }

    /// <summary>
    /// Asset radar log retention for this server; the manager decides which devices count as older
    /// than the day count.
    /// </summary>
    private void RemoveOldAssetRadarLogs(int days, string thisServer, IDbConnection db, bool delete)
    {
        if (!delete)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup Asset Radar Logs");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteAssetRadarLogs = CleanupStatus.Running;

            using (var context = _dbContextFactory.Create(db, 2356, "DeleteAssetRadarLogs", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // Success is recorded inside the using block, before the context is disposed.
                _assetRadarManager.CleanOlderDevices(days, thisServer, context);
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteAssetRadarLogs = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteAssetRadarLogs = CleanupStatus.Fail;
            Logger.Info(ex, "Error during cleanup Asset Radar Logs");
        }
    }

    /// <summary>
    /// Removes expired LAPS credentials through the credential manager.
    /// </summary>
    private void RemovedExpiredLaps(int days, IDbConnection db, bool delete)
    {
        // Returns only when the toggle is off and the day count is not positive. Example: toggle
        // on with 0 days still runs, and so does toggle off with 30 days.
        if (!FeatureTogglesProvider.IsLapsEnabled && !delete)
        {
            return;
        }

        Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup expired LAPS credentials");

        try
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteExpiredLaps = CleanupStatus.Running;

            using (var context = _dbContextFactory.Create(db, 2378, "DeleteExpiredLaps", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // The day count is passed as given, so with the toggle on it can be 0 or negative.
                _lapsCredentialManager.CleanupExpired(days, context);

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteExpiredLaps = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DeleteExpiredLaps = CleanupStatus.Fail;
            Logger.Info(ex, "Error during cleanup expired LAPS credentials");
        }
    }

    /// <summary>
    /// Uni table cleanup with the configured day count, run only for a positive value.
    /// </summary>
    private void RemoveOldUniTables(int days, IDbConnection db, bool delete)
    {
        if (!delete)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Uni table cleanup");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.UniTableHistory = CleanupStatus.Running;

            using (var context = _dbContextFactory.Create(db, 2399, "CleanupUniTableHistory", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                // The manager gets the day count and a fresh context; Success is set before the
                // context is disposed.
                _uniTableManager.CleanUpUniTables(days, context);
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.UniTableHistory = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.UniTableHistory = CleanupStatus.Fail;
            Logger.Info(ex, "Error during Uni table cleanup");
        }
    }

    /// <summary>
    /// Detaches cluster nodes from the deleted assets so DeleteUnusedWindowsClusters can see which
    /// clusters still have a linked node.
    /// </summary>
    private void UnlinkWindowsClusterNodes(List<int> assetIds, IDbContext dbContext)
    {
        // A null or empty list returns before any log entry or manager call.
        if (assetIds == null || assetIds.Count == 0)
            return;

        Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Delete Windows Cluster Nodes");

        _windowsClusterNodeManager.UnlinkWindowsClusterNodesByAssetIds(assetIds, dbContext);
    }

    /// <summary>
    /// Deletes Windows clusters that no longer have a node linked to an asset.
    /// </summary>
    private void DeleteUnusedWindowsClusters(IDbContext dbContext)
    {
        // Reads every node and every cluster, not just those tied to the current batch.
        var windowsClusterNodes = _windowsClusterNodeManager.GetAll(dbContext);
        // A cluster is in use when at least one node has an asset. Example: nodes {cluster 1,
        // asset 40} and {cluster 2, no asset} leave only cluster 1 in use.
        var clusterIdsInUse = windowsClusterNodes?.Where(node => node.AssetId.HasValue).Select(node => node.WindowsClusterId).ToList();
        var windowsClusters = _windowsClusterManager.GetAll(dbContext);

        // When no node has an asset, or there are no clusters, the method returns without deleting
        // anything.
        if (clusterIdsInUse.IsNullOrEmpty() || windowsClusters.IsNullOrEmpty())
            return;

        // Each cluster not in use has its logs, then its nodes, then the cluster row removed.
        foreach (var windowsCluster in windowsClusters.Where(cluster => !clusterIdsInUse.Contains(cluster.Id)))
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Windows Cluster Log and Windows Cluster log with WindowsClusterID {windowsCluster.Id}");

            // Logs are removed first, then the nodes, and then the cluster, so nothing is left
            // pointing at the deleted cluster row.
            _windowsClusterLogManager.RemoveByWindowsClusterId(windowsCluster.Id, dbContext);
            _windowsClusterNodeManager.RemoveByWindowsClusterIdAndSave(windowsCluster.Id, dbContext);
            _windowsClusterManager.RemoveAndSave(windowsCluster, dbContext);
        }
    }

    /// <summary>
    /// Removes each Hyper-V guest row and then its asset, using the pairs built by
    /// GetHyperVGuestAssetPairs.
    /// </summary>
    private void DeleteHyperVGuestAndAsset(IEnumerable<KeyValuePair<int, int>> hyperVGuestWithIdAndGuestAssetIdPairs, IDbContext dbContext)
    {
        var hyperVGuestWithIdAndGuestAssetIdPairList = hyperVGuestWithIdAndGuestAssetIdPairs?.ToList() ?? new List<KeyValuePair<int, int>>();

        if (hyperVGuestWithIdAndGuestAssetIdPairList.IsNullOrEmpty())
            return;

        foreach (var guestId in hyperVGuestWithIdAndGuestAssetIdPairList)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Delete Hyper-V Guest and asset with HyperVGuestID {guestId.Value} (AssetId {guestId.Key})");

            // The guest is removed by guest ID (Value) before its asset (Key).
            _hyperVGuestManager.RemoveByHyperVGuestId(guestId.Value, dbContext);
            _assetManager.RemoveBy(guestId.Key, dbContext);
        }
    }

    /// <summary>
    /// Runs the Azure AD device and user cleanups chosen on the server row. It only runs when the
    /// MS Graph toggle is on, AD is not blocked, and no Azure AD scan is running.
    /// </summary>
    private void CleanupAzureAd(ITsysASServersCachedRow serviceData, IDbConnection db)
    {
        if (!FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            return;
        }

        // The same block check as the AD tasks: with a cloud configuration loaded, the AD flag in
        // BlockInOnPrem skips this step.
        if (_scanConfig.CloudConfigurationCache?.Config != null && (_scanConfig.TsysConfig.Config.BlockInOnPrem & BlockStates.AD) == BlockStates.AD)
        {
            return;
        }

        // If no Azure AD target cache is loaded, the list is null and the null-conditional count
        // test below lets the cleanup go on.
        var runningScanTargets = _scanConfig.AzureAdScanningTargetCache?.CachedItems.Where(target => target.ScanIsRunning).ToList();
        // Any running target skips the whole step without touching its status, and the log names
        // every running target.
        if (runningScanTargets?.Count > 0)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.INFO, "Azure Entra ID cleanup skipped because Azure Entra ID scanning is running on scan targets: " + string.Join(',', runningScanTargets.Select(target => target.Name)) + ".");
            return;
        }

        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AzureActiveDirectory = CleanupStatus.Running;

        try
        {
            // Device removal comes before the non-active steps, so removed devices are no longer
            // candidates for them.
            if (serviceData.RemoveDisabledAzureAdDevices)
                RemoveDisabledAzureAdDevices(db);

            if (serviceData.RemoveNotFoundAzureAdDevices)
                RemoveNotFoundAzureAdDevices(db);

            if (serviceData.SetNotFoundAzureAdDevicesToNonActive)
                SetNotFoundAzureAdDevicesToNonActive(db);

            if (serviceData.SetDisabledAzureAdDevicesToNonActive)
                SetDisabledAzureAdDevicesToNonActive(db);

            // The user and group calls pass no connection; the Azure AD manager does that work
            // itself.
            if (serviceData.RemoveDisabledAzureAdUsers)
                RemoveDisabledAzureAdUsers();

            if (serviceData.RefreshAzureAdUserDetails)
                RefreshAzureAdUserDetails();

            if (serviceData.RemoveNotFoundAzureAdUsers)
                RemoveNotFoundAzureAdUsers();

            // Group removal needs its own toggle on top of the server row setting.
            if (FeatureTogglesProvider.IsAdGroupsCleanupEnabled && serviceData.RemoveNotFoundAzureAdGroups)
                RemoveNotFoundAzureAdGroups();

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AzureActiveDirectory = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AzureActiveDirectory = CleanupStatus.Fail;
            Logger.Info(ex, "Azure Entra ID cleaned up failed.");
        }
    }

    /// <summary>
    /// Deletes every asset whose Azure AD device account is disabled, unless PreventCleanup is set,
    /// one asset and one context at a time.
    /// </summary>
    private void RemoveDisabledAzureAdDevices(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RemoveDisabledAzureADComputers");

            // The select has no scan-server filter, so it covers every asset linked to a disabled
            // Azure AD device.
            using (var dt = _db.ExecuteDataset(db, @"SELECT AssetName,
                                    Domain,
                                    tblAssets.AssetID
                                    FROM tblAssets
                                    INNER JOIN tblAzureAdDevice ON tblAzureAdDevice.AssetId = tblAssets.AssetID
                                    INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                                    WHERE tblAzureAdDevice.AccountEnabled = 0 AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var assetId = Utils.FixDbNullInt(dr["AssetID"]);

                        // A fresh context per asset; a failing asset is logged and the loop goes
                        // on.
                        using (var context = _dbContextFactory.Create(db, 2513, "RemoveDisabledAzureAdDevices", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                        {
                            DeleteAssetList(db, context, new List<int>(1) { assetId });
                        }

                        Logger.DBG($"Asset {dr["domain"]}\\{dr["AssetName"]} (ID {assetId}) removed permanently by Microsoft Entra ID (Azure Active Directory) computer cleanup (disabled in Microsoft Entra ID (Azure Active Directory))");
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "RemoveDisabledAzureADComputers");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RemoveDisabledAzureADComputers.");
        }
    }

    /// <summary>
    /// Deletes assets of the listed types that have no Azure AD device row, unless PreventCleanup
    /// is set.
    /// </summary>
    private void RemoveNotFoundAzureAdDevices(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RemoveNotFoundAzureAdDevices");

            // The LEFT JOIN with the IS NULL test keeps only assets with no Azure AD device row.
            // There is no scan-server filter.
            using (var dt = _db.ExecuteDataset(db, @"SELECT  tblAssets.AssetID,
                                    AssetName,
                                    Domain
                                    FROM    tblAssets
                                    LEFT JOIN tblAzureAdDevice ON tblAzureAdDevice.AssetId = tblAssets.AssetID
                                    INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                                    WHERE tblAzureAdDevice.AssetId IS NULL AND tblAssets.Assettype IN (-1, 0, 13, 68, 91, 200) AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var assetId = Utils.FixDbNullInt(dr["AssetID"]);

                        using (var context = _dbContextFactory.Create(db, 2553, "RemoveNotFoundAzureAdDevices", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
                        {
                            DeleteAssetList(db, context, new List<int>(1) { assetId });
                        }

                        Logger.DBG($"Asset {dr["domain"]}\\{dr["AssetName"]} (ID {assetId}) removed permanently by Microsoft Entra ID (Azure Active Directory) computer cleanup (disabled in Microsoft Entra ID (Azure Active Directory))");
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "RemoveNotFoundAzureAdDevices");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RemoveNotFoundAzureAdDevices.");
        }
    }

    /// <summary>
    /// Sets assets of the listed types with no Azure AD device row to non-active, using the same
    /// rules as SetAssetToNotActive.
    /// </summary>
    private void SetNotFoundAzureAdDevicesToNonActive(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup SetNotFoundAzureAdDevicesToNonActive");

            using (var dt = _db.ExecuteDataset(db, @"SELECT tblAssets.AssetID, 
                                    tblAssets.Domain, 
                                    tblAssets.AssetName
                                    FROM tblAssets 
                                    INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                    LEFT JOIN tblAzureAdDevice ON tblAssets.AssetID = tblAzureAdDevice.AssetID
                                    WHERE tblAzureAdDevice.AssetId IS NULL AND tblAssets.Assettype IN (-1, 0, 13, 68, 91, 200) AND (tblAssetCustom.PreventCleanup = 0 or tblAssetCustom.PreventCleanup is null)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        // Inside SetAssetToNotActive only assets whose state is at most Active are
                        // changed, and missing custom rows are created as NotActive.
                        SetAssetToNotActive(db, Utils.FixDbNullInt(dr["AssetID"]), dr["AssetName"].ToString(), "SetNotFoundAzureAdDevicesToNonActive", "SetNotFoundAzureAdDevicesToNonActive");
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "SetNotFoundAzureAdDevicesToNonActive");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP SetNotFoundAzureAdDevicesToNonActive ");
        }
    }

    /// <summary>
    /// Wraps the manager call so a failure is logged and the remaining Azure AD steps still run.
    /// </summary>
    private void RefreshAzureAdUserDetails()
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RefreshAzureAdUserDetails");
            _azureAdManager.RefreshAzureAdUserDetails();
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RefreshAzureAdUserDetails ");
        }
    }

    /// <summary>
    /// Sets assets linked to a disabled Azure AD device to non-active, unless PreventCleanup is
    /// set.
    /// </summary>
    private void SetDisabledAzureAdDevicesToNonActive(IDbConnection db)
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup SetDisabledAzureAdDevicesToNonActive");

            using (var dt = _db.ExecuteDataset(db, @"SELECT tblAssets.AssetName,
                            tblAssets.Domain, 
                            tblAssets.AssetID
                            FROM tblAssets
                            INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                            INNER JOIN tblAzureAdDevice ON tblAssets.AssetID = tblAzureAdDevice.AssetId
                            WHERE (tblAssetCustom.PreventCleanup = 0 OR
                            tblAssetCustom.PreventCleanup IS NULL) AND tblAzureAdDevice.AccountEnabled = 0"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        SetAssetToNotActive(db, Utils.FixDbNullInt(dr["AssetID"]), dr["AssetName"].ToString(), "SetDisabledAzureAdDevicesToNonActive", "SetDisabledAzureAdDevicesToNonActive");
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "SetDisabledAzureAdDevicesToNonActive");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP SetDisabledAzureAdDevicesToNonActive.");
        }
    }

    /// <summary>
    /// Wraps the manager call so a failure is logged and the remaining Azure AD steps still run.
    /// </summary>
    private void RemoveDisabledAzureAdUsers()
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RemoveDisabledAzureAdUsers");
            _azureAdManager.RemoveDisabledAzureAdUsers();
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RemoveDisabledAzureAdUsers.");
        }
    }

    /// <summary>
    /// Wraps the manager call so a failure is logged and the remaining Azure AD steps still run.
    /// </summary>
    private void RemoveNotFoundAzureAdUsers()
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RemoveNotFoundAzureAdUsers");
            _azureAdManager.RemoveNotFoundAzureAdUsers();
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RemoveNotFoundAzureAdUsers.");
        }
    }

    /// <summary>
    /// Wraps the manager call; a failure is only logged, and since this is the last Azure AD step,
    /// the status is still set to Success.
    /// </summary>
    private void RemoveNotFoundAzureAdGroups()
    {
        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup RemoveNotFoundAzureAdGroups");
            _azureAdManager.RemoveNotFoundAzureAdGroups();
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "CLEANUP RemoveNotFoundAzureAdGroups.");
        }
    }

    /// <summary>
    /// Removes asset change logs older than a cutoff taken from an app setting. It only touches the
    /// status when old logs exist.
    /// </summary>
    private void DeleteOldAssetChangeLogs(IDbConnection db)
    {
        try
        {
            using (var context = _dbContextFactory.Create(db, 2703, "RemoveOldAssetChangeLogs", "C:\\Users\\circleci\\project\\Service\\Cleanup.cs"))
            {
                var remainingConfig = System.Configuration.ConfigurationManager.AppSettings["AssetChangeLogCleanupDays"];
                // A missing or non-numeric setting falls back to 14 days. Example: "30" gives 30
                // and "abc" gives 14; "0" puts the cutoff at the current database time.
                var days = int.TryParse(remainingConfig, out var value) ? value : 14;
                var sinceDate = _dateTimeService.GetDatabaseDateTime().AddDays(-days);

                // With nothing older than the cutoff, the method returns and leaves the
                // RemoveOldAssetChangeLogs status as it was.
                if (!_assetChangeLogRepository.HasOldChangeLogs(context, sinceDate))
                    return;

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldAssetChangeLogs = CleanupStatus.Running;

                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup AssetChangeLog");
                // The log section is passed through so the repository's own messages are written
                // to CLEANUP.
                _assetChangeLogRepository.RemoveAllLogsOlderThan(context, sinceDate, LogSection.CLEANUP);
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "AssetChangeLog cleanup completed");

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldAssetChangeLogs = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.RemoveOldAssetChangeLogs = CleanupStatus.Fail;
            Logger.Info(ex, "CLEANUP RemoveOldAssetChangeLogs.");
        }
    }

    /// <summary>
    /// Removes duplicate AD computer entries, keeping the most recently changed one per asset.
    /// </summary>
    private void DeleteDuplicateAdComputerEntries(IDbConnection db)
    {
        // Only the value 1 enables the step; any other value, including 0, skips it.
        var deleteDuplicates = ConfigurationReader.GetIntSetting("DeleteDuplicateAdComputers");

        if (deleteDuplicates != 1)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Cleanup DeleteDuplicateAdComputers");

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DuplicateAdComputers = CleanupStatus.Running;

            // Finds assets on this server with more than one tblADComputers row. Example: an asset
            // with three rows is returned with cnt 3.
            using (var dt = _db.ExecuteDataset(db, @"SELECT COUNT(tblADComputers.AdcomputerID) cnt, tblADComputers.AssetID FROM tblADComputers 
                INNER JOIN tblAssets ON tblAssets.AssetID = tblADComputers.AssetID
                WHERE tblAssets.Scanserver = @Scanserver
                GROUP BY tblADComputers.AssetID
                HAVING COUNT(tblADComputers.AdcomputerID) > 1", _db.NewDBParameter("@Scanserver", _scanConfig.ThisServer)))
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Cleanup DeleteDuplicateAdComputers - duplicate entries found for {dt.Rows.Count} assets");

                foreach (DataRow dr in dt.Rows)
                {
                    // Keeps only the row with the latest Lastchanged and deletes the others, so
                    // the three-row asset loses two rows. On equal Lastchanged values, SQL chooses
                    // which row TOP 1 keeps.
                    _db.ExecuteNonQuery(db,
                        "DELETE FROM tblADComputers WHERE AssetID = @AssetId AND AdcomputerID NOT IN \r\n                                                       (SELECT TOP 1 AdcomputerID FROM tblADComputers WHERE AssetID = @AssetId order by Lastchanged DESC)",
                        _db.NewDBParameter("@AssetId", dr["AssetID"]));
                }

                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DuplicateAdComputers = CleanupStatus.Success;
            }
        }
        catch (Exception ex)
        {
            // The null check guards only the Fail write.
            if (_scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration != null)
            {
                _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.DuplicateAdComputers = CleanupStatus.Fail;
            }

            Logger.Info(ex, "CLEANUP DeleteDuplicateAdComputers ");
        }
    }

    /// <summary>
    /// Deletes tblIomtDevice rows recognized before the database clock minus IomtCleanupDays, when
    /// the IomtCleanup switch is on.
    /// </summary>
    private void IomtCleanup(IDbConnection db)
    {
        if (!_scanConfig.TsysAsServersCache.ThisServer.IomtCleanup)
            return;

        _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.IomtCleanup = CleanupStatus.Running;

        try
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, "Iomt cleanup");

            // Example: with 7 days, devices recognized more than a week before the database time
            // are removed. With 0 days the cutoff is the current database time.
            var cutoffDate = _dateTimeService.GetDatabaseDateTime().AddDays(-_scanConfig.TsysAsServersCache.ThisServer.IomtCleanupDays);
            _db.ExecuteNonQuery(db, "DELETE FROM tblIomtDevice WHERE RecognitionDate < @Date",
                _db.NewDBParameter("@Date", cutoffDate));

            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.IomtCleanup = CleanupStatus.Success;
        }
        catch (Exception ex)
        {
            _scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.IomtCleanup = CleanupStatus.Fail;

            Logger.Info(ex, "Iomt cleanup");
        }
    }

    /// <summary>
    /// Deletes tblIntuneApplication rows that no device links to. It records no CleanupStatus, and
    /// errors are logged as warnings.
    /// </summary>
    private void RemoveOrphanedIntuneApplications(IDbConnection db)
    {
        try
        {
            // Skipped while the Intune scan type is busy, so the delete never runs alongside that
            // scan type.
            if (_scanProgress.IsScanTypeBusy(ScannedBy.Intune, LogSection.CLEANUP))
            {
                return;
            }

            // The delete covers every application in the table that has no
            // tblIntuneDeviceApplication link, not just those of this server.
            var affected = _db.ExecuteNonQuery(db, "DELETE FROM tblIntuneApplication WHERE Id NOT IN (SELECT IntuneApplicationId FROM tblIntuneDeviceApplication)");
         
            if (affected > 0)
            {
                Logger.LogSection(LogSection.CLEANUP, LogLevel.DEBUG, $"Removed {affected} orphaned entries from tblIntuneApplication");
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.CLEANUP, LogLevel.WARNING, ex, "Could not remove orphaned entries from tblIntuneApplication");
        }
    }
}
