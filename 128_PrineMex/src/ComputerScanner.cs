/*
 * Runs one Windows computer scan for an asset taken from a ThreadInfo, from the first checks
 * through to cleanup. ScanOneComputer first checks whether asset creation should stop, whether
 * LsAgent rules allow the scan, whether the service is stopping and whether the host answers a
 * ping or DNS lookup. It then loads credentials and sends the asset to an event-log-only scan, a
 * performance counter scan or a normal scan. EndScanWin runs in a finally block once the main try
 * is entered, so progress, process-table and WMI cleanup happen even when a step fails. Most
 * services are injected, and a few are resolved statically from the container and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading;
using Miletra.Configuration.Client;
using Miletra.EF.Toolkit;
using Miletra.Protocols.Rpc.Wmi;
using Miletra.Scanning;
using Miletra.Scanning.Windows.AzureAd;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Cluster;
using PrineMex.Domain.Enums;
using PrineMex.Domain.EventLog;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.ProcessTable;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Wmi;
using PrineMex.IBL;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IBL.CertificateScanning;
using PrineMex.IBL.Credentials;
using PrineMex.IBL.DriverScanning;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.Echo;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IBL.OperatingSystems;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL;
using PrineMex.IDL.Keyboard;
using PrineMex.Logging;
using PrineMex.Syncer;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.PrineMexLifetime;
using Miletra.VCenterScanning;
using PrineMex;
using PrineMex.Interfaces;
using PrineMex.LinuxScanning;
using PrineMex.Threading;

[SupportedOSPlatform("windows")]
internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// The injected services below are set once in the constructor and never reassigned, so a
    /// single ComputerScanner can be reused for many scans as long as those services are.
    /// </summary>
    private readonly IScanConfig scanConfig;
    private readonly IDB database;
    private readonly IWmiScanningManager wmiScanningManager;
    private readonly IAssetMonitorScanner monitorScanner;
    private readonly IScannedAssetRecognitionManager assetRecognition;
    private readonly IRegistryScanning registryScanning;
    private readonly IScanningStepHandler hardwareSoftwareScanner;
    private readonly IWarrantyScanning warrantyScanning;
    private readonly IAssetStepRunner fileScanner;
    private readonly IEventLogScanning eventLogScanning;
    private readonly IActiveDirectory activeDirectory;
    private readonly IPerformanceCountersManager performanceCountersManager;
    private readonly IWindowsClusterNodeManager windowsClusterNodeManager;
    private readonly IExchangeManager exchangeManager;
    private readonly IScanProgress scanProgress;
    private readonly IWindowsClusterLogManager windowsClusterLogManager;
    private readonly IHyperVLogManager hyperVLogManager;
    private readonly IAssetManager assetManager;
    private readonly IAssetErrorManager assetErrorManager;
    private readonly IAssetCustomManager assetCustomManager;
    private readonly IHyperVGuestManager hyperVGuestManager;
    private readonly IScanHistory scanHistory;
    private readonly IProcessTableManager processTableManager;
    private readonly ILsFallBackListManager fallBackListManager;
    private readonly IHypervScanning hypervScanning;
    private readonly IDateTimeService dateTimeService;
    private readonly IAssetFactory assetFactory;
    private readonly IAssetChangeTracker assetChangeTracker;
    private readonly IDriverScanningManager driverScanningManager;
    private readonly IScannedCredentialsManager scannedCredentialsManager;
    private readonly ICertificateScanningManager certificateScanning;
    private readonly IRecognitionManager recognitionManager;
    private readonly IAssetMerger assetMerger;
    private readonly ILogonManager logonManager;
    private readonly IAzureAdScanning azureAdScanning;
    private readonly IMemoryHelper memoryHelper;
    private readonly IDeduplicationManagerOT deduplicationManager;
    private readonly IFirewallScanning firewallScanner;
    private readonly IOperatingSystemManager operatingSystemManager;
    private readonly IScanningBase scanningBase;
    private readonly ICleanup cleanup;

    /// <summary>
    /// Win32 route lookup overload that takes a raw pointer, so the caller owns the buffer it
    /// points at; SetLastError lets Marshal.GetLastWin32Error report the failure after a nonzero
    /// return code.
    /// </summary>
    [DllImport("Iphlpapi", EntryPoint = "GetBestRoute", SetLastError = true)]
    internal static extern int GetBestRoute(uint destinationAddress, uint sourceAddress, nint bestRoute);

    /// <summary>
    /// Same native entry point, but the runtime marshals the result straight into a BestRouteInfo
    /// struct, so no manual buffer handling is needed.
    /// </summary>
    [DllImport("Iphlpapi", EntryPoint = "GetBestRoute", SetLastError = true)]
    internal static extern int GetBestRoute(uint destinationAddress, uint sourceAddress, out BestRouteInfo bestRoute);

    /// <summary>
    /// Several parameter names differ from the fields they fill: monitorScanning goes to
    /// monitorScanner, softwareScanning to hardwareSoftwareScanner, fileScanning to fileScanner,
    /// and scanningCore to scanningBase.
    /// </summary>
    public ComputerScanner(
        IScanConfig scanConfig,
        IDB db,
        IWmiScanningManager wmiScanningManager,
        IAssetMonitorScanner monitorScanning,
        IRegistryScanning registryScanning,
        IScanningStepHandler softwareScanning,
        IWarrantyScanning warrantyScanning,
        IAssetStepRunner fileScanning,
        IEventLogScanning eventLogScanning,
        IActiveDirectory activeDirectory,
        IPerformanceCountersManager performanceCountersManager,
        IExchangeManager exchangeManager,
        IScanProgress scanProgress,
        IWindowsClusterNodeManager windowsClusterNodeManager,
        IScannedAssetRecognitionManager scannedAssetRecognitionManager,
        IWindowsClusterLogManager windowsClusterLogManager,
        IHyperVLogManager hyperVLogManager,
        IAssetManager assetManager,
        IAssetCustomManager assetCustomManager,
        IHyperVGuestManager hypervGuestManager,
        IScanHistory scanHistory,
        IProcessTableManager processTableManager,
        ILsFallBackListManager lsFallBackListManager,
        IHypervScanning hypervScanning,
        IDateTimeService dateTimeService,
        IAssetFactory assetFactory,
        IAssetChangeTracker assetChangeTracker,
        IDriverScanningManager driverScanningManager,
        IScannedCredentialsManager scannedCredentialsManager,
        ICertificateScanningManager certificateScanningManager,
        IRecognitionManager recognitionManager,
        IAssetMerger assetMerger,
        ILogonManager logonManager,
        IAzureAdScanning azureAdScanning,
        IAssetErrorManager assetErrorManager,
        IMemoryHelper memoryHelper,
        ICleanup cleanup,
        IDeduplicationManagerOT deduplicationManagerOT,
        IFirewallScanning firewallScanning,
        IOperatingSystemManager operatingSystemManager,
        IScanningBase scanningCore)
    {
        // Every dependency is null-checked at construction, so a missing registration fails here
        // with the parameter name instead of later in a scan thread.
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.database = db ?? throw new ArgumentNullException(nameof(db));
        this.wmiScanningManager = wmiScanningManager ?? throw new ArgumentNullException(nameof(wmiScanningManager));
        this.monitorScanner = monitorScanning ?? throw new ArgumentNullException(nameof(monitorScanning));
        this.registryScanning = registryScanning ?? throw new ArgumentNullException(nameof(registryScanning));
        this.hardwareSoftwareScanner = softwareScanning ?? throw new ArgumentNullException(nameof(softwareScanning));
        this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
        this.fileScanner = fileScanning ?? throw new ArgumentNullException(nameof(fileScanning));
        this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException(nameof(eventLogScanning));
        this.activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        this.performanceCountersManager = performanceCountersManager ?? throw new ArgumentNullException(nameof(performanceCountersManager));
        this.exchangeManager = exchangeManager ?? throw new ArgumentNullException(nameof(exchangeManager));
        this.scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
        this.windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
        this.assetRecognition = scannedAssetRecognitionManager ?? throw new ArgumentNullException(nameof(scannedAssetRecognitionManager));
        this.windowsClusterLogManager = windowsClusterLogManager ?? throw new ArgumentNullException(nameof(windowsClusterLogManager));
        this.hyperVLogManager = hyperVLogManager ?? throw new ArgumentNullException(nameof(hyperVLogManager));
        this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
        this.assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
        this.hyperVGuestManager = hypervGuestManager ?? throw new ArgumentNullException(nameof(hypervGuestManager));
        this.scanHistory = scanHistory ?? throw new ArgumentNullException(nameof(scanHistory));
        this.processTableManager = processTableManager ?? throw new ArgumentNullException(nameof(processTableManager));
        this.fallBackListManager = lsFallBackListManager ?? throw new ArgumentNullException(nameof(lsFallBackListManager));
        this.hypervScanning = hypervScanning ?? throw new ArgumentNullException(nameof(hypervScanning));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
        this.assetChangeTracker = assetChangeTracker ?? throw new ArgumentNullException(nameof(assetChangeTracker));
        this.driverScanningManager = driverScanningManager ?? throw new ArgumentNullException(nameof(driverScanningManager));
        this.scannedCredentialsManager = scannedCredentialsManager ?? throw new ArgumentNullException(nameof(scannedCredentialsManager));
        this.certificateScanning = certificateScanningManager ?? throw new ArgumentNullException(nameof(certificateScanningManager));
        this.recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
        this.assetMerger = assetMerger ?? throw new ArgumentNullException(nameof(assetMerger));
        this.logonManager = logonManager ?? throw new ArgumentNullException(nameof(logonManager));
        this.azureAdScanning = azureAdScanning ?? throw new ArgumentNullException(nameof(azureAdScanning));
        this.assetErrorManager = assetErrorManager ?? throw new ArgumentNullException(nameof(assetErrorManager));
        this.memoryHelper = memoryHelper ?? throw new ArgumentNullException(nameof(memoryHelper));
        this.cleanup = cleanup ?? throw new ArgumentNullException(nameof(cleanup));
        this.deduplicationManager = deduplicationManagerOT ?? throw new ArgumentNullException(nameof(deduplicationManagerOT));
        this.firewallScanner = firewallScanning ?? throw new ArgumentNullException(nameof(firewallScanning));
        this.operatingSystemManager = operatingSystemManager ?? throw new ArgumentNullException(nameof(operatingSystemManager));
        this.scanningBase = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
    }

    /// <summary>
    /// These services are resolved once from the container when the type's static fields are
    /// initialised, not through the constructor. Every instance and scan thread shares them, and
    /// the static LsAgent checks below depend on them.
    /// </summary>
    private static readonly IDbContextFactory dbContextFactory = DiContainer.GetInstance<IDbContextFactory>();
    private static readonly IAssetNetworkManager assetNetworkManager = DiContainer.GetInstance<IAssetNetworkManager>();
    private static readonly IEchoGroupManager echoGroupManager = DiContainer.GetInstance<IEchoGroupManager>();
    private static readonly IKeyboardLayoutRepository keyboardLayoutRepository = DiContainer.GetInstance<IKeyboardLayoutRepository>();
    private static readonly IKeyboardRepository keyboardRepository = DiContainer.GetInstance<IKeyboardRepository>();
    private static readonly ICatalogSoftwareManager catalogSoftwareManager = DiContainer.GetInstance<ICatalogSoftwareManager>();
    private static readonly IAssetMacAddressRepository assetMacAddressRepository = DiContainer.GetInstance<IAssetMacAddressRepository>();

    public void ScanOneComputer(ThreadInfo info)
    {
        // Sets invariant culture on the scan thread so that parsing and formatting during the scan
        // do not depend on the server's regional settings.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        var scanThread = info.ScanningAsset;

        // Returns before the try block, so EndScanWin is not run here; no WMI options or
        // credentials have been touched yet.
        if (scanThread == null)
        {
            return;
        }

        // This short-lived connection serves only the stop check and is disposed before any
        // scanning starts.
        using (var connScanManager = database.NewDbConnection())
        {
            database.OpenConn(connScanManager);

            if (scanConfig.ShouldStopAssetCreation(connScanManager))
            {
                // The scan entry is removed using the lowercased asset unique, so AssetUnique must
                // be non-null here. This return is also outside the try block, so EndScanWin does
                // not run and the processed counter is not incremented.
                scanProgress.DeleteScan(scanThread.ScanReference, scanThread.AssetUnique.ToLower());
                return;
            }
        }

        var wmiInfo = scanThread.WmiInfo;

        // A fresh ConnectionOptions is built for each scan and attached to WmiInfo before the try
        // block, so every WMI connection opened later in this scan uses the configured connect
        // timeout.
        var wmiConnectionOptions = new ConnectionOptions
        {
            Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute(),
        };

        wmiInfo.Options = wmiConnectionOptions;

        try
        {
            // The scan is dropped if the asset is reserved for LsAgent, or if it is a performance
            // scan that LsAgent settings forbid. Each helper only applies to its own scan method,
            // so at most one of them can take effect.
            if (CheckLsAgentExclusivity(scanThread)
                || !CheckLsAgentPerformanceScanningAllowed(scanThread))
            {
                scanProgress.DeleteScan(scanThread.ScanReference, scanThread.AssetUnique.ToLower());
                return;
            }

            // Returning inside the try still runs EndScanWin in the finally block, so cleanup
            // happens during shutdown too.
            if (PrineMexLifetime.IsServiceStopping)
            {
                return;
            }

            // The scan goes on only if the IP is blank, the host answers ping or reverse DNS, or
            // DontPing is set. Example: a non-blank IP whose ping and DNS lookup both fail and
            // DontPing is false makes the inner expression false, so the method returns.
            if (!(string.IsNullOrWhiteSpace(scanThread.IpAddress)
                  || FirstPingComputer(scanThread)
                  || scanThread.DontPing))
            {
                return;
            }

            // Resets the asset type before any detection so that a value from an earlier pass
            // cannot leak into this scan.
            scanThread.AssetType = AssetTypes.INITIAL;

            Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Starting Windows scan");
            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.INFO, scanThread, "Starting Windows scan");

            // The wait-time rows are keyed case-insensitively by ItemName. ToDictionary throws
            // ArgumentException if two rows share a name that differs only by case, and the catch
            // block below handles that.
            scanThread.TblWaitTime = scanConfig.TsysWaitTime
                .GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);

            if (IsExcluded(scanThread))
            {
                return;
            }

            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.INFO, scanThread, "Loading credentials");

            // LAPS credentials from a previous pass are disposed before the list is cleared, since
            // clearing alone would drop the references without disposing them. The list is then
            // refilled for the asset and its old IP address.
            scanThread.Credentials.DisposeLapsCredentials();
            scanThread.Credentials.ClearAll();
            scanThread.Credentials.AddAll(scanConfig.CredentialManager
                .GetAllCredentialsForAsset(scanThread, scanThread.OldIpAddress, false));

            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.INFO, scanThread,
                $"Loaded credentials: {string.Join(", ", scanThread.Credentials.Get(CredentialFamily.Wmi))}");

            using (var connScanManager = database.NewDbConnection())
            {
                database.OpenConn(connScanManager);

                // An event-log-only request for an asset that fails the validity check is changed
                // to an IP scan, so the switch below sends it to the default normal scan.
                if (scanThread.ScanMethod == ScanMethod.EVENT_LOG_ONLY && !IsAssetValidForEventLogOnly(scanThread, connScanManager))
                {
                    scanThread.ScanMethod = ScanMethod.IP;
                }

                switch (scanThread.ScanMethod)
                {
                    case ScanMethod.EVENT_LOG_ONLY:
                        ScanEventLog2(scanThread, connScanManager);
                        break;
                    case ScanMethod.LSAGENT_PERFORMANCE:
                        ScanPerformanceCounters(scanThread, connScanManager);
                        break;
                    default:
                        // A false result ends the scan early and skips the recognition field
                        // replacement below, while EndScanWin still runs.
                        if (!RunNormalScan(scanThread, connScanManager))
                        {
                            return;
                        }

                        break;
                }

                // Runs while the connection is still open and after any of the three scan paths,
                // so recognition values overwrite scanned fields before EndScanWin sends the asset
                // to recognition.
                assetRecognition.ReplaceFieldsFromRecognition(scanThread, null);
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown, so one failing asset does not bring down the
            // worker thread.
            UnhandledScanException(ex, scanThread);
        }
        finally
        {
            // Runs for every exit from the try block, whether by early return, normal completion
            // or exception.
            EndScanWin(scanThread);
        }
    }

    /// <summary>
    /// An asset scanned via an LsAgent can't be scanned via MANUAL/AD or similar types of scans.
    /// </summary>
    private static bool CheckLsAgentExclusivity(IScanningAsset scanThread)
    {
        // Performance scans are exempt, because they are how LsAgent-exclusive assets are handled;
        // only other scan methods are checked against exclusivity.
        if (scanThread.ScanMethod == ScanMethod.LSAGENT_PERFORMANCE)
        {
            return false;
        }

        // Uses the static DB instance and the static context factory rather than the injected
        // database. The connection and context are disposed in reverse order when the using blocks
        // end.
        using (var connLsAgent = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
        using (var dbContext = dbContextFactory.Create(connLsAgent))
        {
            // Exclusivity is looked up by asset unique, IP and MAC together; a true result means
            // the caller deletes the scan entry and skips the asset.
            if (echoGroupManager.GetIsExclusive(scanThread.AssetUnique, scanThread.IpAddress, scanThread.Mac, dbContext))
            {
                Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.INFO, scanThread, "Computer scan skipped (LsAgent only)");
                return true;
            }
        }

        return false;
    }

    private static bool CheckLsAgentPerformanceScanningAllowed(IScanningAsset scanThread)
    {
        // Mirrors CheckLsAgentExclusivity: non-performance scans always pass, and only performance
        // scans ask the LsAgent group settings.
        if (scanThread.ScanMethod != ScanMethod.LSAGENT_PERFORMANCE)
        {
            return true;
        }

        using (var connLsAgent = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
        using (var dbContext = dbContextFactory.Create(connLsAgent))
        {
            if (echoGroupManager.IsPerformanceScanningNotAllowed(scanThread.AssetUnique, scanThread.IpAddress, scanThread.Mac, dbContext))
            {
                Logger.LogSection(
                    LogSection.WIN_SCAN_CREDENTIALS,
                    LogLevel.INFO,
                    scanThread,
                    "Performance scan skipped (LsAgent only)");

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Finishes a scan in a fixed order: count it, release the process-table entry, send the asset
    /// to recognition, delete its progress entry, then close WMI connections and dispose LAPS
    /// credentials.
    /// </summary>
    private void EndScanWin(ScanningAsset scanThread)
    {
        Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan");

        try
        {
            // Counted first, so the processed total rises even if a later cleanup step throws.
            scanConfig.IncrementTotalProcessed();

            // A fallback scan keeps its process-table entry; only non-fallback scans release it
            // here.
            if (scanThread.FallBack == false)
            {
                Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan: No Fallback block - Start");

                // Holding the shared lock makes the ContainsKey check and the Remove one atomic
                // step for every thread that locks LockProcessTable.
                lock (processTableManager.LockProcessTable)
                {
                    try
                    {
                        // Performance scans keep their process-table entry; for other scans a
                        // missing key is simply skipped.
                        if (scanThread.ScanMethod != ScanMethod.LSAGENT_PERFORMANCE && processTableManager.ProcessTable.ContainsKey(scanThread.ScanReference))
                        {
                            processTableManager.ProcessTable.Remove(scanThread.ScanReference);
                        }

                        Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan: No Fallback block - End");
                    }
                    catch (Exception ex)
                    {
                        // A failure while removing the entry is logged only, so recognition and
                        // progress cleanup still go ahead.
                        Logger.DBG(ex, "removing asset " + scanThread.AssetUnique + " from process table during scan one computer");
                    }
                }
            }

            assetRecognition.SendToRecognition(scanThread);

            // Performance scans also keep their scan-progress entry; all other methods have it
            // deleted, even if ScanOneComputer already deleted it before returning.
            if (scanThread.ScanMethod != ScanMethod.LSAGENT_PERFORMANCE)
            {
                scanProgress.DeleteScan(scanThread.ScanReference, scanThread.AssetUnique.ToLower());
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error while ending thread");
        }
        finally
        {
            //close all open WMI connections
            Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan: Close WMI connections - Start");
            // Runs in finally so WMI connections are released even if recognition or progress
            // cleanup threw.
            scanThread.WmiInfo.Dispose();
            Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan: Close WMI connections - End");
        }

        // Outside the try block, so an exception thrown by WmiInfo.Dispose would leave these
        // credentials undisposed.
        scanThread.Credentials.DisposeLapsCredentials();

        if (!scanConfig.NoGCCollect)
        {
            Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ending Windows scan: Force Garbage collector");
        }

        memoryHelper.ForceGarbageCollector();

        Logger.LogSection(LogSection.WIN_SCAN_COMPUTERTHREAD, LogLevel.INFO, scanThread, "Ended Windows scan");
    }

    private static void UnhandledScanException(Exception ex, ScanningAsset scanThread)
    {
        // Thread aborts are ignored without logging, because they come from stopping the thread,
        // not from the scan itself.
        if (ex is ThreadAbortException)
        {
            return;
        }

        // Without an asset there is no scan context to attach, so the error is logged on its own.
        // In both cases the message adds the inner exception's text when there is one, or nothing.
        if (scanThread == null)
        {
            Logger.Info(ex, $"Uncaught error {(ex.InnerException != null ? ex.InnerException.Message : "")} ");
        }
        else
        {
            Logger.Info(scanThread, ex, $"Scan one computer - Uncaught error {(ex.InnerException != null ? ex.InnerException.Message : "")} ");
        }
    }

    /// <summary>
    /// Handles an exception for connection errors
    /// </summary>
    /// <param name="scanThread">The context ScanningAsset.</param>
    /// <param name="innerEx">The inner exception</param>
    /// <param name="credentials">The tried credentials</param>
    /// <param name="credential">The current credential</param>
    /// <param name="retry">Retry</param>
    /// <returns>True if logged, false if new connectionAttempt with new credentials should be started.</returns>
    private static bool HandleScanError(
        IScanningAsset scanThread,
        Exception innerEx,
        List<ICredential> credentials,
        ICredential credential,
        bool retry)
    {
        // Access-denied errors are tracked per credential rather than stored as asset errors; any
        // other error is recorded as a WMI error and asks for a retry.
        Exception ex = innerEx;

        // Access denied or invalid credentials
        string accessDeniedMessageError = "0x80070005";
        if (ex.Message.Contains(accessDeniedMessageError, StringComparison.CurrentCultureIgnoreCase)
            || ex.Message.Contains("access denied", StringComparison.CurrentCultureIgnoreCase)
            || ex.GetType() == typeof(UnauthorizedAccessException))
        {
            // A credential that was already tried returns the retry flag unchanged, so a repeated
            // denial does not add a duplicate entry.
            if (credentials.Contains(credential))
            {
                return retry;
            }

            // The credential is recorded both in the caller's list and on the asset. Example: with
            // retry false, a first denial for credential A adds A to both and returns false, and a
            // second denial for A returns false without adding anything.
            credentials.Add(credential);
            scanThread.CredentialsTried.Add(credential);
        }
        else
        {
            // A non-access error stores its message on the asset and sets retry to true whatever
            // value was passed in.
            scanThread.AssetErrors.Add(new AssetError
            {
                Errortype = AssetErrorType.WMI_ERROR,
                ErrorText = ex.Message,
            });
            retry = true;
        }

        return retry;
    }

    /// <summary>
    /// Reports whether the host looks reachable; ScanOneComputer calls it only for a non-blank IP.
    /// </summary>
    private bool FirstPingComputer(ScanningAsset scanThread)
    {
        // An IP in the exclusion table, or a DontPing asset, returns false without any network
        // traffic. In ScanOneComputer an excluded IP then stops the scan unless DontPing is set.
        var tsysIpExcludeRow = scanConfig.TsysIPExclude.GetData().Any(e => e.IPAddress == scanThread.IpAddress) || scanThread.DontPing;

        if (tsysIpExcludeRow)
        {
            return false;
        }

        // Ping uses the asset's own timeout in seconds; a reply is enough to scan.
        if (DeviceScanHelpers.Ping(scanThread.IpAddress, scanThread.PingTimeoutSeconds, out _))
        {
            return true;
        }

        // A host that blocks ping still counts as reachable if reverse DNS returns a name.
        // IPAddress.Parse throws FormatException for a malformed address, and ScanOneComputer
        // catches that.
        var dnsLookup = DeviceScanHelpers.DnsLookUp(IPAddress.Parse(scanThread.IpAddress), out _, 2, false);
        return !string.IsNullOrEmpty(dnsLookup);
    }
}
