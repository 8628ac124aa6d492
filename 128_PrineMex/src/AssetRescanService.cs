/*
 * Drains the per-server scan queue table and turns each queued row into work: asset rescans by ID,
 * IP range or host-name scans pushed onto the shared IP wait queue, wake-on-LAN requests and a
 * deployment-schedule rebuild. ProcessRescanQueue reads the rows under OWriteLock, dispatches on
 * the row type, marks each handled row deleted and writes the deletions back. ClearScanQueue takes
 * the same lock to empty the table and sets the static interrupt flag that the loops poll;
 * ResumeScanning clears that flag again. ScanAssetById loads an asset row through LoadAssetDetails
 * and routes it by scan method, host type and asset type to background manager tasks, the computer
 * queue, an SSH performance-counter scan or an IP scan. QueueIpScanWithOptions is the single path
 * into the IP wait queue and skips IPs already waiting or in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Miletra.Scanning;
using Miletra.Scanning.DataSource;
using Miletra.Scanning.SSH;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Azure;
using PrineMex.IBL.AzureAd;
using PrineMex.IBL.Intune;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IBL.VMwareWorkspaceOneUem;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.Helper;
using PrineMex.Queue;
using Rebex.Net;
using BL = PrineMex.BL;

[SuppressMessage("ReSharper", "InterpolatedStringExpressionIsNotIFormattable")]
internal sealed class AssetRescanService
{
    /// <summary>
    /// Set by ClearScanQueue and cleared only by ResumeScanning; while true, ProcessRescanQueue
    /// returns at once and its row and IP loops stop early, so queued work is left unprocessed.
    /// </summary>
    private static bool _interrupt = false;
    /// <summary>
    /// Serialises the read-dispatch-delete pass in ProcessRescanQueue against the DELETE in
    /// ClearScanQueue, so a clear cannot interleave with rows being handled and written back.
    /// </summary>
    private static readonly object OWriteLock = new object();
    /// <summary>
    /// The managers below are resolved once from the DI container when the class is first used and
    /// are shared by all static methods.
    /// </summary>
    private static readonly IPerformanceCountersManager PerformanceCountersManager = DiContainer.GetInstance<IPerformanceCountersManager>();
    private static readonly IAzureScanningManager AzureScanningManager = DiContainer.GetInstance<IAzureScanningManager>();
    private static readonly IAzureAdManager AzureAdManager = DiContainer.GetInstance<IAzureAdManager>();
    private static readonly IIntuneManager IntuneManager = DiContainer.GetInstance<IIntuneManager>();
    private static readonly IIntuneV2Manager IntuneV2Manager = DiContainer.GetInstance<IIntuneV2Manager>();
    private static readonly IAwsManager IAwsManager = DiContainer.GetInstance<IAwsManager>();
    private static readonly IChromeOsManager IChromeOsManager = DiContainer.GetInstance<IChromeOsManager>();
    private static readonly IVMwareWorkspaceOneUemManager IVMwareWorkspaceOneUemManager = DiContainer.GetInstance<IVMwareWorkspaceOneUemManager>();
    private static readonly BL.IScanConfig ScanConfig = DiContainer.GetInstance<BL.IScanConfig>();
    private static readonly ISccmScanningManager SccmScanningManager = DiContainer.GetInstance<ISccmScanningManager>();
    private static readonly IScanProgressManager ScanProgressManager = DiContainer.GetInstance<IScanProgressManager>();
    /// <summary>
    /// QueueIpScanWithOptions locks this queue's LockObject before checking for duplicates and
    /// enqueuing.
    /// </summary>
    public static readonly IIpWaitQueue IpWaitQueue = DiContainer.GetInstance<IIpWaitQueue>();
    public static readonly IDateTimeService DateTimeService = DiContainer.GetInstance<IDateTimeService>();
    public static readonly IAssetFactory AssetFactory = DiContainer.GetInstance<IAssetFactory>();
    public static readonly IAssetManager AssetManager = DiContainer.GetInstance<IAssetManager>();
    public static readonly IExchangeManager ExchangeManager = DiContainer.GetInstance<IExchangeManager>();

    /// <summary>
    /// The flag is set before waiting for the lock, so a pass already running sees it, stops its
    /// loops and releases OWriteLock sooner. The DELETE then removes this server's rows plus rows
    /// with a null or empty server name, the same set ProcessRescanQueue reads.
    /// </summary>
    public static void ClearScanQueue()
    {
        _interrupt = true;

        lock (OWriteLock)
        {
            using IDbConnection connection = DB.Instance.NewDbConnection();
            DB.Instance.ExecuteNonQuery(connection, "DELETE FROM tsysscanqueue WHERE servername=@servername OR coalesce(servername,'') = ''",
                DB.Instance.NewDBParameter("@servername", ServiceStart.ScanConfig.ThisServer));
        }
    }

    /// <summary>
    /// Only clears the flag; it starts no pass, so queued rows wait for the next ProcessRescanQueue
    /// call.
    /// </summary>
    public static void ResumeScanning()
    {
        _interrupt = false;
    }

    /// <summary>
    /// One pass over the queue rows visible to this server. Each row that is reached is handled and
    /// then deleted even if its handler throws, so a failing target is logged and dropped rather
    /// than retried; rows not reached because the interrupt flag stopped the loop stay in the
    /// table.
    /// </summary>
    public static void ProcessRescanQueue()
    {
        //prevent this from happening while its in the process of interrupting...
        if (_interrupt)
        {
            return;
        }

        using DbDataAdapter cmd = DB.Instance.NewDbDataAdapter();
        using IDbConnection connection = DB.Instance.NewDbConnection();
        {
            // Any failure reading or writing back the table is logged and swallowed. The finally
            // disposes the select command and closes the connection on every path, including the
            // early return on an empty queue.
            try
            {
                using DataTable otblQueue = new();

                lock (OWriteLock)
                {
                    // Passed to QueueIpScan as the dontping value for each IP queued from a type 3
                    // or 4 row; it starts true and a type 3 row sets it to false.
                    bool fFullScanIfDead = true;

                    // Same row filter as the DELETE in ClearScanQueue: rows assigned to this
                    // server plus unassigned ones.
                    cmd.SelectCommand = DB.Instance.NewDbCommand("SELECT * from tsysscanqueue where servername=@servername or coalesce(servername,'') = ''", connection);

                    DB.Instance.AddParameterWithValue(cmd.SelectCommand, "@servername", ServiceStart.ScanConfig.ThisServer);

                    otblQueue.Reset();
                    cmd.Fill(otblQueue);

                    if (otblQueue.Rows.Count <= 0)
                    {
                        return;
                    }

                    foreach (DataRow row in otblQueue.Rows)
                    {
                        // Checked per row so ClearScanQueue can stop the pass between targets;
                        // rows not reached are neither handled nor marked deleted.
                        if (_interrupt)
                        {
                            break;
                        }

                        // Depending on the row type, the target holds an asset ID, an IP range or
                        // host name, or an asset ID for wake-on-LAN.
                        string target = row["scantarget"].ToString().Trim();

                        try
                        {
                            // Types 1 and 2 differ only in the fPerformPurge flag, which
                            // ScanAssetById applies as ForceFullRescan for computers; both pass 0
                            // and 15 for the reboot/shutdown values and all performance metrics.
                            // Types 3 and 4 queue IPs, 5 sends wake-on-LAN and 7 rebuilds
                            // deployment schedules; any other type is just deleted.
                            switch (row["type"].ToString())
                            {
                                case "2":
                                case "1":
                                    // A non-numeric target is skipped silently and the row is
                                    // still deleted.
                                    if (Int32.TryParse(target, out int assetid))
                                    {
                                        ScanAssetById(assetid, ScanMethod.AssetRescan, row["type"].ToString() == "2", connection, 0, 15, PerformanceMetrics.All);
                                    }
                                    break;
                                case "3":
                                case "4": //an ip list, split it up and queue them
                                    if (row["type"].ToString() == "3")
                                    {
                                        fFullScanIfDead = false;
                                    }

                                    // When Parse returns a range, each address in it is queued
                                    // separately; when it returns null, the range loop is skipped.
                                    // The DNS lookup below runs for every type 3 or 4 row either
                                    // way, and a repeated IP is discarded by the duplicate check
                                    // in QueueIpScanWithOptions.
                                    IPInterval rangeToAdd = IPInterval.Parse(target);

                                    if (rangeToAdd != null)
                                    {
                                        foreach (string ip in rangeToAdd)
                                        {
                                            if (_interrupt)
                                            {
                                                break;
                                            }

                                            // stillExists true gives enqueue value 0,
                                            // fFullScanIfDead becomes dontping, and no forced full
                                            // rescan is requested.
                                            QueueIpScan(ip, ScanMethod.IpRescan, target, true, fFullScanIfDead, false);
                                        }
                                    }
                                    IPAddress[] addresses = null;

                                    try
                                    {
                                        // An unresolvable target throws; the exception is
                                        // swallowed and addresses stays null, which ends this row
                                        // below.
                                        addresses = Dns.GetHostAddresses(target);
                                    }
                                    catch {}

                                    if (addresses == null || addresses.Length == 0)
                                    {
                                        break;
                                    }
                                    // A single resolved address is used as is; the description
                                    // records both the target and the address it resolved to.
                                    if (addresses.Length == 1)
                                    {
                                        QueueIpScan(addresses[0].ToString(), ScanMethod.IpRescan, target + " => " + addresses[0], true, fFullScanIfDead, false);
                                    }
                                    else
                                    {
                                        IPAddress ipAddress = addresses.FirstOrDefault(e => e.AddressFamily == AddressFamily.InterNetwork && e.GetAddressBytes()[0] != 127 && e.GetAddressBytes().Length == 4) ?? addresses[0];

                                        QueueIpScan(ipAddress.ToString(), ScanMethod.IpRescan, target + " => " + ipAddress, true, fFullScanIfDead, false);
                                    }
                                    break;
                                case "5":
                                    if (Int32.TryParse(target, out int id))
                                    {
                                        // The numeric target is passed to Wol.WakeOnLan together
                                        // with the open connection and the asset factory.
                                        Wol.WakeOnLan(id, connection, AssetFactory);
                                    }
                                    break;
                                case "7":
                                    // The target is not used; the row only triggers the schedule
                                    // rebuild.
                                    RescanDeploymentSchedule(connection);
                                    break;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Per-row failures are logged with the target and do not stop the
                            // loop; the row is still deleted below.
                            Logger.Info(exception, "Could not rescan " + target);
                        }

                        // Delete only marks the row in the DataTable; the database rows are
                        // removed by UpdateTable below, so nothing is deleted from the table if
                        // the pass fails before that call.
                        row.Delete();
                    }

                    // Sends the marked deletions through the adapter while its SelectCommand is
                    // still set; the finally disposes that command afterwards.
                    DataTableUpdater.UpdateTable(cmd, "rstQueue", otblQueue, connection, false, null);
                }
            }
            catch (Exception exception)
            {
                Logger.Info(exception);
            }
            finally
            {
                if (cmd.SelectCommand != null)
                {
                    cmd.SelectCommand.Dispose();
                    cmd.SelectCommand = null;
                }
                DB.Instance.CloseConn(connection);
            }
        }
    }

    /// <summary>
    /// Reads this IP's scan-range settings and forwards them: NoSsh comes from SSHIp and the port
    /// from SSHPort, SavePingedIP is always true, the ping timeout is 4 and no Windows filtering is
    /// asked for. Both helpers call IPAddress.Parse, which throws for text that is not an IP
    /// address, so callers must pass an address literal.
    /// </summary>
    public static void QueueIpScan(string assetIp, ScanMethod scanMethod, string scanMethodDescription, bool stillExists, bool dontping, bool fForceFullRescan)
    {
        QueueIpScanWithOptions(assetIp, scanMethod, scanMethodDescription, dontping, ignorewindows: false, ignoreknownwindows: false, NoSsh: SSHIp(assetIp), SSHPort(assetIp), true, stillExists, pingTimeOut: 4, fForceFullRescan);
    }

    /// <summary>
    /// Builds the queue item and enqueues it only when its IP is neither waiting in IpWaitQueue nor
    /// listed in ScanProgressManager.IpProcessList. Repeated requests for one IP therefore collapse
    /// into one scan whose options come from the first request. stillExists true enqueues with
    /// value 0, false with 1.
    /// </summary>
    public static void QueueIpScanWithOptions(string assetIp, ScanMethod scanMethod, string scanMethodDescription, bool dontping, bool ignorewindows, bool ignoreknownwindows, bool NoSsh, int SSHPort, bool SSHIp, bool stillExists, int pingTimeOut, bool fForceFullRescan)
    {
        IpAddressToScan newItem = new IpAddressToScan
        {
            IPToPing = assetIp,
            PingTimeOut = pingTimeOut,
            IPIgnoreWindows = ignorewindows,
            IPIgnoreKnownWindows = ignoreknownwindows,
            Dontping = dontping,
            NoSsh = NoSsh,
            SshPort = SSHPort,
            SavePingedIP = SSHIp,
            ScanMethod = scanMethod,
            ScanMethodDescription = scanMethodDescription,
            ForceFullRescan = fForceFullRescan
        };

        // The duplicate check, the NewScan registration and the enqueue all run under the queue's
        // lock, so two threads cannot both pass the check for the same IP.
        lock (IpWaitQueue.LockObject)
        {
            if (!ContainsIp(IpWaitQueue, newItem) && !ScanProgressManager.IpProcessList.Contains(newItem.IPToPing))
            {
                ScanProgressManager.NewScan(newItem.IPToPing, true, ScanProgressType.Asset, newItem.IPToPing);
                IpWaitQueue.Enqueue(newItem, stillExists ? 0 : 1);
            }
        }
    }

    public static bool ContainsIp(IEnumerable<IpAddressToScan> c, IpAddressToScan newItem)
    {
        // Compares the IP text case-insensitively, so IPv6 strings differing only in hex letter
        // case match, while different spellings of one address, such as a compressed and an
        // expanded IPv6 form, count as different IPs.
        return c.Any(i => i.IPToPing.Equals(newItem.IPToPing, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Queues nothing when ScanConfig.ShouldStopAssetCreation returns true on a separate
    /// short-lived connection. Otherwise it loads the asset row and routes it. Exchange scans go
    /// only to ExchangeManager. For every method except PerformanceCounters, platform rescans start
    /// as tasks that are not awaited. Then computers go to the computer queue, network assets on a
    /// PerformanceCounters scan get an SSH counter scan, and the rest are queued as IP scans.
    /// </summary>
    public static void ScanAssetById(int assetid, ScanMethod scanMethod, bool fPerformPurge, IDbConnection connection, int rebootShutdownAfterScan, int shutdownTime, PerformanceMetrics performanceMetrics)
    {
        using (IDbConnection linksconnection = DB.Instance.NewDbConnection())
        {
            DB.Instance.OpenConn(linksconnection);
            if (ScanConfig.ShouldStopAssetCreation(linksconnection))
            {
                return;
            }
        }

        // If the asset ID has no row, LoadAssetDetails leaves this asset at its factory defaults,
        // and the routing below runs on those values.
        ScanningAsset assetInformation = AssetFactory.Create();

        LoadAssetDetails(assetid, assetInformation, connection);
        assetInformation.ScanMethod = scanMethod;
        assetInformation.ScanMethodDescription = "AssetId: " + assetid;
        assetInformation.PerformanceMetrics = performanceMetrics;

        // Returns right after starting the task, so an Exchange scan skips every branch below.
        if (scanMethod == ScanMethod.Exchange)
        {
            Task.Factory.StartNew(() => ExchangeManager.ScanAsset(assetInformation, ScanConfig.CredentialManager, DB.Instance));
            return;
        }

        // PerformanceCounters requests skip all platform rescans; the routing by asset type below
        // still applies to them.
        if (scanMethod != ScanMethod.PerformanceCounters)
        {
            if (assetInformation.HostType == HostType.Azure)
            {
                Task.Factory.StartNew(() => AzureScanningManager.RescanAsset(assetInformation.AssetIdNumeric));
            }
            else if (assetInformation.HostType == HostType.AzureAd)
            {
                // The database time is read on this thread and captured by the lambda, so the
                // rescan date is the moment the request was handled, not when the task starts.
                DateTime rescanDate = DateTimeService.GetDatabaseDateTime();
                Task.Factory.StartNew(() => AzureAdManager.RescanAsset(assetInformation.AssetIdNumeric, rescanDate));
            }
            else if (assetInformation.HostType == HostType.Intune)
            {
                // Intune assets are handed to both Intune managers, each in its own task.
                Task.Factory.StartNew(() => IntuneManager.RescanAsset(assetInformation.AssetIdNumeric));
                Task.Factory.StartNew(() => IntuneV2Manager.RescanAsset(assetInformation.AssetIdNumeric));
            }
            else if (assetInformation.HostType == HostType.VMwareWorkspaceOneUem)
            {
                Task.Factory.StartNew(()=> IVMwareWorkspaceOneUemManager.RescanAsset(assetInformation.AssetIdNumeric));
            }
            else if (assetInformation.HostType == HostType.Aws)
            {
                Task.Factory.StartNew(() => IAwsManager.Rescan(assetInformation.AssetIdNumeric));
            }

            // These two checks are independent of the host-type chain, so one asset can start
            // several tasks. For example, an Azure-hosted Chromebook that SCCM also scans starts
            // three.
            if (assetInformation.AssetType == AssetTypes.ChromeBook)
            {
                Task.Factory.StartNew(() => IChromeOsManager.RescanAsset(assetInformation.AssetIdNumeric));
            }

            // ScannedBy is a flag set; only the Sccm bit is tested here.
            if ((assetInformation.ScannedBy & ScannedBy.Sccm) == ScannedBy.Sccm)
            {
                Task.Factory.StartNew(() => SccmScanningManager.RescanAsset(assetInformation.AssetIdNumeric));
            }
        }

        // Computers are not scanned here; their scan settings are stamped onto the asset, and the
        // asset is passed to the computer queue.
        if (assetInformation.AssetType == AssetTypes.Computer)
        {
            assetInformation.ForceFullRescan = fPerformPurge;
            assetInformation.ScanMethod = scanMethod;
            assetInformation.ScanMethodDescription = "AssetId: " + assetid;
            // LoggedOn is stamped with the database time, not the local clock.
            assetInformation.LoggedOn = DateTimeService.GetDatabaseDateTime();
            assetInformation.OldIpAddress = assetInformation.IpAddress; //cache current assetip
            assetInformation.IpAddress = string.Empty; //clear ip address, we will use netbios to validate which ip we will scan
            assetInformation.RebootShutdownAfterScan = rebootShutdownAfterScan;
            assetInformation.ShutdownTime = shutdownTime;

            // An empty name means nothing is queued and the call ends without starting a scan.
            if (!string.IsNullOrEmpty(assetInformation.AssetName))
            {
                //we'll need asset name for netbios ip
                ScanProgressManager.AddComputerToQueue(assetInformation, true);
            }
        }
        else if (assetInformation.AssetType == AssetTypes.Network && assetInformation.ScanMethod == ScanMethod.PerformanceCounters)
        {
            // Excluded assets are dropped before any credentials are loaded or any connection is
            // opened.
            if (ScanConfig.AssetIsExcluded(assetInformation))
            {
                return;
            }

            // Replaces the asset's credentials with all those configured for its IP in the SSH
            // section; PerformLinuxPerformanceScan then keeps only the Linux family.
            assetInformation.Credentials.ClearAll();
            assetInformation.Credentials.AddAll(ScanConfig.CredentialManager.GetAllCredentialsForIp(assetInformation.IpAddress, LogSection.Sshscan, null));

            PerformLinuxPerformanceScan(assetInformation, connection);
        }
        else
        {
            // The loaded address serves here only as a presence check; the address actually queued
            // is read again from tblAssets below.
            if (string.IsNullOrEmpty(assetInformation.IpAddress))
            {
                return;
            }

            string assetIp = string.Empty;

            try
            {
                using DataTable dr = DB.Instance.ExecuteDataset(connection, "select IPAddress, IPNumeric from tblAssets where AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetid));
                if (dr.Rows.Count > 0)
                {
                    assetIp = dr.Rows[0]["IPAddress"].ToString();
                }
            }
            catch (Exception exception)
            {
                // On a lookup error assetIp stays empty and the error is logged against the asset.
                assetIp = string.Empty;
                Logger.Info(assetInformation, exception, "Error during scan asset id of rescan asset");
            }

            // Requests no ping, a forced full rescan and enqueue value 0, with the asset ID as the
            // description.
            QueueIpScan(assetIp, scanMethod, "AssetId: " + assetid, stillExists: true, dontping: true, fForceFullRescan: true);
        }
    }


    /// <summary>
    /// Connects once over SSH, then tries the asset's Linux-family credentials in list order until
    /// one logs in. With that session it runs the performance-counter scan, saves any metrics,
    /// updates the last-seen times and disconnects. Exceptions are logged inside this method and
    /// are not passed to the caller.
    /// </summary>
    private static void PerformLinuxPerformanceScan(ScanningAsset scanningAsset, IDbConnection connection)
    {
        try
        {
            List<ICredential> credentials = scanningAsset.Credentials.Get(CredentialFamily.Linux);

            if (credentials.IsNullOrEmpty())
            {
                Logger.LogSection(LogSection.Sshscan, LogLevel.Alert, $"No SSH credentials found to scan asset '{scanningAsset.AssetUnique}' (AssetID {scanningAsset.AssetID})");
                return;
            }

            bool fFound = false;
            // A stored port of zero or below falls back to 22; for example, 0 connects to 22 and
            // 2222 stays 2222.
            int port = scanningAsset.SshPort <= 0 ? 22 : scanningAsset.SshPort;

            using Ssh ssh = new SshHelper().CreateNewSsh();
            
            ssh.LogWriter = new RebexLogger(scanningAsset, LogSection.SSH);
            // Rebex timeouts are in milliseconds, so this is 60 seconds.
            ssh.Timeout = 60 * 1000;

            try
            {
                if (!ssh.GetConnectionState().Connected)
                {
                    ssh.Connect(scanningAsset.IpAddress, port);
                }

                // fFound only records that the connection succeeded; no credential has been tried
                // yet.
                fFound = true;
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.Sshscan, LogLevel.Info, $"Could not connect via SSH to '{scanningAsset.AssetUnique}': {exception.Message}");
            }

            // The server identification is captured even if Connect threw, as long as a session
            // object with a non-blank identification exists.
            if (ssh.Session != null && !string.IsNullOrWhiteSpace(ssh.Session.ServerIdentification))
            {
                scanningAsset.SSHServer = ssh.Session.ServerIdentification;
            }

            if (fFound)
            {
                bool atLeastOneLoggedOn = false;

                // A failed login moves on to the next credential. After a login, the block ends
                // with break unless the scan returned no metrics, in which case continue goes to
                // the next credential.
                foreach (ICredential credential in credentials)
                {
                    try
                    {
                        // For key credentials the password serves as the key passphrase, and the
                        // stored key text is converted to bytes as ASCII.
                        string password = credential.Password.SecureStringToString();

                        switch (credential.Type)
                        {
                            case CredentialType.Ssh:
                                if (credential.SshSubType == SshCredentialSubType.UserPass)
                                {
                                    ssh.Login(credential.Username, password);
                                }
                                else if (credential.SshSubType == SshCredentialSubType.Key)
                                {
                                    ssh.Login(credential.Username, new SshPrivateKey(Encoding.ASCII.GetBytes(credential.SSHKey.SecureStringToString()), password));
                                }
                                break;
                            case CredentialType.Linux:
                                ssh.Login(credential.Username, password);
                                break;
                            case CredentialType.SshPkc:
                                ssh.Login(credential.Username, new SshPrivateKey(Encoding.ASCII.GetBytes(credential.SSHKey.SecureStringToString()), password));
                                break;
                            // Credential types other than these three are skipped without counting
                            // as a login attempt; continue here applies to the foreach.
                            default:
                                continue;
                        }
                    }
                    catch (Exception)
                    {
                        Logger.LogSection(LogSection.Sshscan, LogLevel.Info, $"Could not login via SSH to '{scanningAsset.AssetUnique}' (AssetID {scanningAsset.AssetID}) using credentials for '{credential.Username}'");
                        continue;
                    }

                    // This time is what UpdateLastSeen writes into both lastseen and
                    // LastPerformanceScan.
                    scanningAsset.LoggedOn = DateTimeService.GetDatabaseDateTime();
                    atLeastOneLoggedOn = true;

                    // The sudo value derived from this credential and the whole list is stored on
                    // the asset and given to the SSH data source.
                    string sudo = credential.GetSudo(credentials);
                    scanningAsset.Sudo = sudo;

                    // Compression is switched on after login and before the data source sends any
                    // commands.
                    ssh.Settings.SshParameters.Compression = true;

                    SshDataSource assetSSH = new(sudo, ssh.UserName, ssh.ServerName, ssh);

                    try
                    {
                        // Per-section last scan times are loaded through a context wrapping the
                        // caller's connection before the counter scan runs.
                        using (DatabaseContext appContext = new(connection))
                        {
                            scanningAsset.SectionLastScannedTimes = AssetManager.GetLastScannedTimes(scanningAsset.AssetIdNumeric, appContext);
                        }

                        PerformanceCountersScan countersScan = PerformanceCountersManager.Scan(assetSSH, scanningAsset.PerformanceMetrics);

                        // With no metrics nothing is saved, but the last-seen times are still
                        // written. The continue runs the finally below before the next credential
                        // is tried.
                        if (countersScan.Metrics.IsNullOrEmpty())
                        {
                            UpdateLastSeen(scanningAsset, connection);
                            
                            Logger.LogSection(LogSection.Sshscan, LogLevel.Alert, scanningAsset, "Could not scan performance counters");

                            continue;
                        }

                        // The result is stamped with the asset ID and the database time before it
                        // is saved.
                        countersScan.AssetId = scanningAsset.AssetIdNumeric;
                        countersScan.ScanDateTime = DateTimeService.GetDatabaseDateTime();

                        PerformanceCountersManager.Save(countersScan);

                        UpdateLastSeen(scanningAsset, connection);

                        Logger.LogSection(LogSection.Sshscan, LogLevel.Alert, scanningAsset, "Successfully scanned performance counters");
                    }
                    catch (Exception exception)
                    {
                        Logger.LogSection(LogSection.Sshscan, LogLevel.Error, scanningAsset, "Error executing performance counters scan");
                        Logger.Info(scanningAsset, exception, "Error during linux performance scan of rescan asset");
                    }
                    finally
                    {
                        // Disconnect runs after a saved scan, an empty result or a scan exception
                        // alike.
                        ssh.Disconnect();
                    }

                    // Ends the credential loop after the first scan attempt that did not take the
                    // empty-metrics continue.
                    break;
                }

                // Logged only when no credential logged in. A connect failure skips this whole
                // block, leaving only the connect message above.
                if (!atLeastOneLoggedOn)
                {
                    Logger.LogSection(LogSection.Sshscan, LogLevel.Alert, $"No valid SSH credentials found to scan asset '{scanningAsset.AssetUnique}' (AssetID {scanningAsset.AssetID}, IP {scanningAsset.IpAddress})");
                }
            }
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.Sshscan, LogLevel.Alert, scanningAsset, exception, "Unable to perform performance scanning");
        }
    }

    /// <summary>
    /// Fills the passed asset from its tblAssets row and returns the same instance. A missing row
    /// returns it unchanged. A read or cast error is logged, and fields assigned before the failure
    /// keep their new values. AssetID is stored as invariant-culture text.
    /// </summary>
    public static IScanningAsset LoadAssetDetails(int assetid, IScanningAsset assetInformation, IDbConnection connection)
    {
        try
        {
            using DataTable dr = DB.Instance.ExecuteDataset(connection, "select AssetUnique,Assetname,assettype,ipaddress,domain,fqdn,mac,HostTypeId,ScannedBy from tblAssets where AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetid));
            if (dr.Rows.Count <= 0)
            {
                return assetInformation;
            }

            assetInformation.AssetID = assetid.ToString(CultureInfo.InvariantCulture);
            assetInformation.AssetUnique = dr.Rows[0]["AssetUnique"].ToString();
            assetInformation.Domain = dr.Rows[0]["Domain"].ToString();
            assetInformation.AssetName = dr.Rows[0]["AssetName"].ToString();
            assetInformation.FQDN = dr.Rows[0]["fqdn"].ToString();
            assetInformation.IpAddress = dr.Rows[0]["ipaddress"].ToString();

            // A non-empty MAC is added at the front of the asset's MAC list, ahead of any it
            // already holds.
            if (!string.IsNullOrEmpty(dr.Rows[0]["mac"].ToString()))
            {
                assetInformation.MacAddresses.AddFirst(dr.Rows[0]["mac"].ToString());
            }
            // AssetType is unboxed directly and throws if the column is DBNull, which the catch
            // logs; HostTypeId and ScannedBy pass through Utils.FixDbNullInt before conversion.
            assetInformation.AssetType = (AssetTypes) (int) dr.Rows[0]["AssetType"];
            assetInformation.HostType = (HostType)Convert.ToInt32(Utils.FixDbNullInt(dr.Rows[0]["HostTypeId"]));
            assetInformation.ScannedBy = (ScannedBy)Convert.ToInt32(Utils.FixDbNullInt(dr.Rows[0]["ScannedBy"]));
        }
        catch (Exception exception)
        {
            Logger.Info(assetInformation, exception, "Error during set asset details from asset");
        }

        return assetInformation;
    }


    /// <summary>
    /// True when any configured scan range containing the address has NoSsh set; QueueIpScan passes
    /// this result as the NoSsh option.
    /// </summary>
    private static bool SSHIp(string ip)
    {
        TsysIPScanRangesCache list = ServiceStart.ScanConfig.TsysIpScanRanges;
        IPAddress nip = IPAddress.Parse(ip);
        return list.GetData().Any(s => s.NoSsh && s.InRange(nip));
    }

    /// <summary>
    /// Returns the port of the first containing range whose port is positive and not 22, else 22.
    /// For example, if range A (port 22) and range B (port 2200) both contain the IP, the result is
    /// 2200.
    /// </summary>
    private static int SSHPort(string ip)
    {
        TsysIPScanRangesCache list = ServiceStart.ScanConfig.TsysIpScanRanges;
        IPAddress nip = IPAddress.Parse(ip);
        return list.GetData().FirstOrDefault(e => e.SshPort > 0 && e.SshPort != 22 && e.InRange(nip))?.SshPort ?? 22;
    }

    private static void RescanDeploymentSchedule(IDbConnection connection)
    {
        // Schedule rows with visible = 0 are deleted before the in-memory queue is cleared.
        DB.Instance.ExecuteNonQuery(connection, "delete from TsysPackageSchedule where visible = @visible", DB.Instance.NewDBParameter("@visible", 0));

        DeploymentConfig.ClearDeploymentQueue(ServiceStart.ScanConfig);
        // The rebuild runs after the delete and the clear, so it works from the schedules still in
        // the table.
        DeploymentScheduler.ProcessDeploymentSchedules(connection, DB.Instance, ScanConfig, DateTimeService, AssetFactory);

        Logger.DBG("Deployment Queue cleared");
    }

    /// <summary>
    /// Writes the asset's LoggedOn time into both lastseen and LastPerformanceScan. Only opening
    /// the connection and executing the update sit inside the try, so only those errors are logged
    /// instead of thrown.
    /// </summary>
    private static void UpdateLastSeen(IScanningAsset assetInformation, IDbConnection connection)
    {
        using DbCommand query = DB.Instance.NewDbCommand("update tblAssets set lastseen=@lastseen, LastPerformanceScan=@LastPerformanceScan where AssetID=@AssetID", connection);
        DB.Instance.AddParameterWithValue(query, "@lastseen", assetInformation.LoggedOn);
        DB.Instance.AddParameterWithValue(query, "@LastPerformanceScan", assetInformation.LoggedOn);
        DB.Instance.AddParameterWithValue(query, "@AssetID", assetInformation.AssetIdNumeric);

        try
        {
            DB.Instance.OpenConn(connection);
            query.ExecuteNonQuery();
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing last seen during rescan asset");
        }
    }
}
