/*
 * Discovers computers in each configured workgroup through the Windows NetServerEnum API and
 * queues each one for scanning. WorkgroupScan stops early if asset creation should stop, then
 * waits for the first run to finish. It then picks workgroups that are due or flagged for an
 * immediate scan and lists their servers with GetWorkgroupComputers. Each NT computer that is new
 * enough and has no SSH port open goes to the Windows scan queue. Every other computer is resolved
 * to an IP and queued for an IP scan. A per-run cache of scan times prevents queuing the same
 * target twice, and after each workgroup its last-scan time and error text are written back to
 * tsysASWorkgroups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Win32;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using DbLogging = PrineMex.DL.Infrastructure.DbLogging;

internal sealed class WorkgroupScanner : IWorkgroupScanning
{
    /// <summary>
    /// Platform ID that NetServerEnum reports for NT-family machines, the only ones that may take
    /// the Windows scan path.
    /// </summary>
    private const int PlatformIdNt = 500;
    /// <summary>
    /// ERROR_MORE_DATA: the call returned a partial list, and those entries are still read.
    /// </summary>
    private const int ErrorMoreData = 234;
    /// <summary>
    /// Net API status for a service that has not started; it triggers the check on the 'Browser'
    /// service.
    /// </summary>
    private const int ServiceNotStartedError = 2184;

    private readonly IDateTimeService dateTimeService;
    private readonly IDB db;
    private readonly IFirstRunHelper firstRunHelper;
    private readonly Miletra.Scanning.IAssetFactory assetFactory;
    private readonly IScanConfig scanConfig;
    private readonly IScanProgressManager scanProgressManager;

    public WorkgroupScanner(IScanConfig scanConfig, IDB db, IScanProgressManager scanProgressManager,
        IDateTimeService dateTimeService, Miletra.Scanning.IAssetFactory assetFactory, IFirstRunHelper firstRunHelper)
    {
        this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.scanProgressManager = scanProgressManager ?? throw new ArgumentNullException(nameof(scanProgressManager));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
    }

    /// <summary>
    /// The connection is opened only for the stop check and is disposed before any workgroup is
    /// scanned.
    /// </summary>
    public async Task WorkgroupScan()
    {
        using (var conn = DB.Instance.NewDbConnection(56))
        {
            DB.Instance.OpenConn(conn);
            if (scanConfig.ShouldStopAssetCreation(conn))
            {
                return;
            }
        }

        // Makes number and date formatting on this thread, such as the dates in log messages,
        // independent of the machine's culture.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        var threadExceptionHandler = new ThreadExceptionHandler();
        ScanningAsset scanningAsset = null;
        // The cache is keyed by lowercased AssetUnique for queued computers and by IP address for
        // IP scans. It lives only for this call, so it only blocks duplicates within one run.
        var computerCache = new Dictionary<string, DateTime>();

        var serverName = string.Empty;
        var netbiosVersionMinor = string.Empty;

        // Scanning waits here until the first-run helper completes, after the stop check has
        // passed.
        await firstRunHelper.WaitForFirstRun();

        try
        {
            var dbDateTime = dateTimeService.GetDatabaseDateTime();
            // A workgroup is due when its last scan is more than 15 minutes older than the
            // database clock, which is used instead of the local clock.
            var scheduledScanThreshold = dbDateTime.AddMinutes(-15);

            foreach (var rowWorkgroup in scanConfig.TsysAsWorkgroups.GetData())
            {
                // Skipped only when ScanNow is false and LastScanned is set and not before the
                // threshold. Example: the database time is 10:00, so the threshold is 09:45; a
                // last scan at 09:50 is skipped, a last scan at 09:40 or a null one is scanned.
                if (!rowWorkgroup.ScanNow
                    && rowWorkgroup.LastScanned is { } lastScanned && !(lastScanned < scheduledScanThreshold))
                {
                    continue;
                }

                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                    $"Scanning workgroup '{rowWorkgroup.Id}', last scan: {rowWorkgroup.LastScanned}, scan now: {rowWorkgroup.ScanNow}");

                // This time is captured before enumeration and stored later as LastScanned, so a
                // long scan does not push the next due time forward.
                var scanStarted = dateTimeService.GetDatabaseDateTime();
                // Any enumeration error comes back as text rather than an exception, and whatever
                // servers were read before it are still processed.
                var serverInfos = GetWorkgroupComputers(rowWorkgroup.Id, scanConfig, out var getServerInfoError);
                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                    $"Found {serverInfos.Count} computers in workgroup '{rowWorkgroup.Id}', {(string.IsNullOrWhiteSpace(getServerInfoError) ? "no error" : "error: " + getServerInfoError)}");
                foreach (var serverInfo in serverInfos)
                {
                    Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                        $"Processing computer {serverInfo.Name}, platform: {serverInfo.Platform_ID}, version: {serverInfo.Version_Major}.{serverInfo.Version_Minor}");

                    // Only NT-platform machines start as candidates for the Windows scan path;
                    // every other machine goes straight to the IP-scan branch.
                    var portScanNeeded = serverInfo.Platform_ID == PlatformIdNt;

                    if (portScanNeeded)
                    {
                        // A major version of 0 means the version is unknown, so it is read over
                        // NetBIOS using the name cut to 15 characters (the NetBIOS name limit).
                        if (serverInfo.Version_Major == 0)
                        {
                            // get the full version number from netbios
                            DeviceScanHelpers.NetbiosInfoToNt(MyStrings.Left(serverInfo.Name, 15), out serverName, out netbiosVersionMinor);
                            Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug, $"Netbios info for {serverInfo.Name}, version: {serverName}.{netbiosVersionMinor}");

                            // do not port scan if cannot be scanned with WMI
                            // source: http://msdn.microsoft.com/en-us/library/windows/desktop/aa384274(v=vs.85).aspx 
                            if (!int.TryParse(serverName, out var nOsNameVersion) || nOsNameVersion != 0 && nOsNameVersion < 5)
                            {
                                portScanNeeded = false;
                            }
                        }
                        else if (serverInfo.Version_Major < 5)
                        {
                            portScanNeeded = false;
                        }
                    }

                    // A fresh asset is created for every server, even one that will go the IP-scan
                    // route.
                    scanningAsset = assetFactory.Create();
                    scanningAsset.ScannedBy = ScannedBy.Domain;
                    if (portScanNeeded)
                    {
                        // If TCP port 22 answers, the machine is treated as an SSH device and
                        // moved to the IP-scan branch, even when it is NT.
                        scanningAsset.PortScanner = new PortScanner(serverInfo.Name, 2);
                        if (scanningAsset.PortScanner.CheckOpenPortTcp(22))
                        {
                            Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug, $"SSH detected for {serverInfo.Name}");
                            portScanNeeded = false;
                        }
                    }

                    if (portScanNeeded)
                    {
                        scanningAsset.AssetName = MyStrings.Left(serverInfo.Name, 15);
                        scanningAsset.Domain = rowWorkgroup.Id;
                        // Example: workgroup "WORKGROUP", name "PC01" and site 1 give
                        // "WORKGROUP\PC01\1". Its lowercase form is the cache key, so names that
                        // differ only in case count as one computer.
                        scanningAsset.AssetUnique = scanningAsset.Domain + "\\" + scanningAsset.AssetName + "\\" +
                                                    scanConfig.SiteId;
                        scanningAsset.LoggedOn = dateTimeService.GetDatabaseDateTime();
                        scanningAsset.ScanMethod = ScanMethod.Workgroup;
                        scanningAsset.ScanMethodDescription = scanningAsset.Domain;

                        if (string.IsNullOrWhiteSpace(scanningAsset.AssetName))
                        {
                            Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                $"Skipping computer without name: {serverInfo.Name}");
                        }
                        else
                        {
                            var cacheKey = scanningAsset.AssetUnique.ToLowerInvariant();

                            // A key is queued again only when its cached time is at least 20 hours
                            // before now. Example: cached at 08:00 and now 10:00 the same day
                            // means it is skipped.
                            if (!computerCache.ContainsKey(cacheKey) || Convert.ToDateTime(computerCache[cacheKey]) <=
                                dateTimeService.GetDatabaseDateTime().AddHours(-20))
                            {
                                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                    $"Adding computer to scan queue: {serverInfo.Name}");
                                computerCache[cacheKey] = dateTimeService.GetDatabaseDateTime();
                                scanProgressManager.AddComputerToQueue(scanningAsset, false);
                            }
                            else
                            {
                                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                    $"Skipping computer, scanned recently: {serverInfo.Name}");
                            }
                        }
                    }
                    else
                    {
                        // scan using ssh
                        var ipAddress = IpTools.GetIpAddress(serverInfo.Name);
                        if (!string.IsNullOrWhiteSpace(ipAddress))
                        {
                            if (!computerCache.ContainsKey(ipAddress) || Convert.ToDateTime(computerCache[ipAddress]) <=
                                dateTimeService.GetDatabaseDateTime().AddHours(-20))
                            {
                                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                    $"Adding SSH device to scan queue: {serverInfo.Name}, {ipAddress}");
                                computerCache[ipAddress] = dateTimeService.GetDatabaseDateTime();
                                AssetRescanService.QueueIpScan(ipAddress, ScanMethod.Workgroup,
                                    $"{serverInfo.Name} => {ipAddress}", false, true, false);
                            }
                            else
                            {
                                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                    $"Skipping device, scanned recently: {serverInfo.Name}, {ipAddress}");
                            }
                        }
                        else
                        {
                            Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug,
                                $"Skipping unknown device, could not resolve IP: {serverInfo.Name}");
                        }
                    }
                }

                Logger.LogSection(LogSection.WorkgroupDomainScan, LogLevel.Debug, $"Done scanning workgroup '{rowWorkgroup.Id}'");

                // Keeps at most 250 characters of the error text before it is stored.
                getServerInfoError = MyStrings.Left(getServerInfoError, 250);
                // Resets ScanNow and stores the start time and error text for this server's row,
                // so the workgroup is not scanned again until it is due or flagged again.
                db.ExecuteNonQuery("UPDATE tsysASWorkgroups SET LastScanned=@LastScanned, ScanNow=0, ErrorText=@ErrorText WHERE ServerName=@ServerName AND Workgroup=@workgroup",
                    db.NewDBParameter("@ServerName", scanConfig.ThisServer),
                    db.NewDBParameter("@workgroup", rowWorkgroup.Id),
                    db.NewDBParameter("@LastScanned", scanStarted),
                    db.NewDBParameter("@ErrorText", getServerInfoError));
                // The current-date expression comes from the SQL repository as a SQL fragment and
                // is joined directly into the statement text.
                db.ExecuteNonQuery("UPDATE tsysupdate SET AsWorkgroups=" + scanConfig.SqlRepository.GetCurrentDateSql);
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex.Message + "\r\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Never returns null. On failure it returns the entries read so far and sets error, from
    /// either the Win32 message, the Browser-service status or the exception message.
    /// </summary>
    private static List<Winapi.SERVER_INFO_101> GetWorkgroupComputers(string workgroup, IScanConfig scanConfig, out string error)
    {
        error = string.Empty;
        var entriesRead = 0;
        var resumeHandle = 0;
        IntPtr ptr;
        var workgroupComputers = new List<Winapi.SERVER_INFO_101>();
        try
        {
            do
            {
                // Asks for level 101 entries of server-type machines in the given workgroup; -1
                // asks the API to allocate as large a buffer as it needs.
                var statusCode = Convert.ToInt32(Winapi.NetServerEnum(
                    null, 101, out ptr, -1, ref entriesRead, ref resumeHandle,
                    Winapi.SV_101_TYPES.SV_TYPE_SERVER, workgroup, IntPtr.Zero));
                // Entries are read when the call succeeds or reports more data, or whenever it
                // reports entriesRead above zero, even with an error status.
                if (statusCode == 0 || statusCode == ErrorMoreData || entriesRead > 0)
                {
                    var intPtr = ptr;
                    // The buffer holds entriesRead SERVER_INFO_101 structs laid end to end, so the
                    // pointer moves forward one struct size each time.
                    for (var i = 0; i <= entriesRead - 1; i++)
                    {
                        var serverInfo = (Winapi.SERVER_INFO_101)Marshal.PtrToStructure(intPtr, typeof(Winapi.SERVER_INFO_101));
                        intPtr = (IntPtr)intPtr.ToInt64() + Marshal.SizeOf(serverInfo);
                        workgroupComputers.Add(serverInfo);
                    }
                }
                else
                {
                    var win32Exception = new Win32Exception(statusCode);
                    error = win32Exception.Message;
                    // For this status the Win32 message is replaced by the Browser service's
                    // state, which NetServerEnum relies on to list workgroup machines.
                    if (statusCode == ServiceNotStartedError)
                    {
                        // check if the 'Browser' service is running
                        error = GetBrowserServiceStatus();
                    }
                    DbLogging.LogToDB(ScanningErrorType.WorkgroupScanError, workgroup + " " + error, scanConfig.ThisServer);
                }

                // The API buffer is freed on every pass, even after an error. Enumeration repeats
                // while entriesRead is non-zero and below resumeHandle.
                Winapi.NetApiBufferFree(ptr);
            } while (entriesRead < resumeHandle && entriesRead != 0);
        }
        catch (Exception ex)
        {
            // An exception here is logged and becomes the error text; entries collected before it
            // are still returned.
            Logger.Info(ex, "Error during get workgroup computers");
            error = ex.Message;
        }
        return workgroupComputers;
    }

    /// <summary>
    /// Looks up the 'Browser' service by name, ignoring case, and returns a readable message for
    /// its status or for its absence.
    /// </summary>
    private static string GetBrowserServiceStatus()
    {
        var browserService = ServiceController.GetServices()
            .FirstOrDefault(s => s.ServiceName.Equals("Browser", StringComparison.InvariantCultureIgnoreCase));

        return browserService == null
            ? "The service 'Browser' was not found."
            : $"The service 'Browser' has not started yet (current status: {browserService.Status}).";
    }
}
