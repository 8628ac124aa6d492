/*
 * Runs the Windows scan of one asset and decides between a full WMI scan and a reduced fallback
 * path. RunNormalScan prepares the asset record and detects WMI, first through an existing
 * connection and then by probing root\default. On success it runs the long system, registry and
 * software sequence and may reboot or shut down the target. On failure it re-checks the address
 * and device type, stores MAC and manufacturer data, and may run fallback scanning over port 135.
 * Nearly every step is preceded by a service-stop check, so stopping the service ends a scan
 * part-way by exception.
 */
using Miletra.EF.Toolkit;
using Miletra.Protocols.Smb;
using PrineMex.BL.Jobs;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.PrineMexLifetime;
using PrineMex.Interfaces;
using PrineMex.Nbtstat;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Assettype value compared against an existing asset found by MAC to decide whether that asset
    /// is merged away after the scan.
    /// </summary>
    private const int OtAssetType = 296;

    /// <summary>
    /// Returns false when the scan stops early: a LightSweeper trigger whose computer name cannot
    /// be found, an asset that fails to initialize, or a failed fallback after no WMI access.
    /// Otherwise it returns true.
    /// </summary>
    private bool RunNormalScan(ScanningAsset e, IDbConnection i)
    {
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Starting normal scan");
        if (e.ScanMethod == ScanMethod.LightSweeperTrigger && !this.GetComputernameForLsTrigger(e, i))
        {
            return false;
        }
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ResolveAssetFqdn(e);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // MAC addresses are only refreshed here when none is known yet; the full system scan
        // refreshes them again later.
        if (string.IsNullOrWhiteSpace(e.Mac))
        {
            this.UpdateMacAddresses(e, i);
        }
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Init asset");
        this.InitAsset(e, i);
        if (!this.IsAssetInitialized(e))
        {
            return false;
        }
        // These record-keeping steps run only after initialization succeeds, because they need the
        // asset row that InitAsset creates or loads.
        this.WriteLastTried(e, i);
        this.DeleteOldScanErrors(e, i);
        this.MakeAssetActiveIfNeeded(e, i);
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Insert custom");
        this.InsertCompCustomTable(e, i);
        Asset asset = null;
        AssetCustom assetCustom = null;
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // Reads untracked copies of the asset and its custom row before any scanning changes them.
        // These pre-scan snapshots are handed to the change tracker at the end so it can log what
        // the scan altered.
        using (DatabaseContext databaseContext = new DatabaseContext(i))
        {
            asset = this.assetManager.GetAssetAsNoTracking(e.AssetIdNumeric, databaseContext);
            assetCustom = this.assetCustomManager.GetAssetCustomByAssetIdAsNoTracking(e.AssetIdNumeric, databaseContext);
        }
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // WMI is treated as available if a connection is already open; otherwise CheckWmiAccess
        // probes for it. The flag then picks the full scan or the fallback path.
        bool flag = this.ScanWindowsVersionIfConnected(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        flag = this.CheckWmiAccess(e, i, flag);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanDotNet(e, i);
        // The Active Directory lookup is skipped when the DNS target does not match, so directory
        // data is not attached to the wrong computer.
        if (!e.IsDnsTargetMismatch)
        {
            Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Lookup AD async");
            this.activeDirectory.ComputerLookupAsync(e);
        }
        else
        {
            Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Skip lookup AD async because of dns mismatch");
        }
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.WriteLastTriedForLsTrigger(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanWindowsClusterLogs(e, "WINDOWSCLUSTERLOG", i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        if (flag)
        {
            this.ScanSystemAndRebootIfRequested(e, i);
            this.SyncAssetIpFromScan(e, i);
        }
        else if (!this.RunFallbackScanAfterWmiFailure(e, i))
        {
            return false;
        }
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanExchange(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.CheckQualifyAndExposeData(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.warrantyScanning.AddAssetIfNeeded(e, i);
        this.scannedCredentialsManager.SaveScannedCredentials(e, i, LogSection.ScanProcess);
        this.assetChangeTracker.AddChangeLogForChangedAsset(asset, assetCustom);
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Normal scan done");
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.MergeExistingOtAssets(e, i);
        MarkCatalogSoftwareForRescan(e);
        return true;
    }

    /// <summary>
    /// The address the asset had on entry is saved first, because RecoverIpAddressFromName may
    /// overwrite e.IpAddress with the DNS answer. Each abort path puts it back before returning
    /// false. Example: the stored address is A and DNS gives B. The device checks then probe B; if
    /// the asset is not Windows, A is restored; otherwise TryReResolveHostAfterWmiFailure either
    /// stores B or reverts to A.
    /// </summary>
    internal bool RunFallbackScanAfterWmiFailure(ScanningAsset e, IDbConnection i)
    {
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "WMI access not ok");
        string originalIp = e.IpAddress;
        string dnsSaidIp = this.RecoverIpAddressFromName(e);
        using (DatabaseContext databaseContext = new DatabaseContext(i))
        {
            string originalName = e.AssetName;
            // The Windows checks can change e.AssetName, so the name is captured before they run
            // and compared afterwards.
            if (!this.IsWindowsDevice(e, i, databaseContext))
            {
                Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, "Scanned asset with ip:" + e.IpAddress + " is not a windows device, aborting the windows scan");
                e.IpAddress = originalIp;
                return false;
            }
            if (!string.IsNullOrWhiteSpace(originalName) && originalName != e.AssetName)
            {
                Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, $"The scanned asset which couldn't connect to WMI with its original name:{originalName} has a newly detected name:{e.AssetName} after doing windows-checks, aborting the windows scan because the information won't be reliable.");
                e.IpAddress = originalIp;
                return false;
            }
            this.TryReResolveHostAfterWmiFailure(e, dnsSaidIp, originalIp, i);
            this.ResolveMacAndManufacturer(e, i);
            // Fallback scanning runs only when this server has it enabled and the failure was RPC
            // being unavailable. Otherwise the method returns true without it.
            if (!scanConfig.TsysAsServersCache.ThisServer.DoFallbackScanning || !e.IsRPCUnavailable)
            {
                return true;
            }
            // Targets are tried in order. Only the first one answering on TCP port 135, the RPC
            // endpoint mapper, is scanned, and the loop then stops. If no target answers, the
            // method still returns true.
            foreach (string target in e.FallBackTargets)
            {
                e.PortScanner = new PortScanner(target, 2);
                if (e.PortScanner.CheckOpenPortTcp(135))
                {
                    Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Starting fallback");
                    this.RunFallbackScanning(e, target);
                    Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Fallback done");
                    break;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// A blank address is never treated as Windows. Credentials for the address and MAC are added
    /// to the asset before probing, so the probes can use them. The probes are joined with
    /// short-circuit OR, so the first one that succeeds ends the check and later probes are
    /// skipped.
    /// </summary>
    internal bool IsWindowsDevice(ScanningAsset e, IDbConnection dbConnection, IDbContext databaseContext)
    {
        if (string.IsNullOrWhiteSpace(e.IpAddress))
        {
            return false;
        }
        e.Credentials.AddAll(this.scanConfig.CredentialManager.GetAllCredentialsForIp(e.IpAddress, LogSection.Credentials, e.Mac));
        return IpScanner.ScanWindowsPorts(e, out NetBiosAndSmbScanData _)
               || IpScanner.ScanSnmp(e, dbConnection, databaseContext, false, false, false)
               || IpScanner.ScanAsset(e, false, dbConnection, this.scanConfig, databaseContext)
               || IpScanner.ShouldRunFinalWindowsCheck(e, false);
    }

    /// <summary>
    /// Marks the asset's software for rescan only when the asset has an ID, the catalog job will
    /// normalize marked software, the scan is active scanning, and the type is Windows, Linux or
    /// Mac.
    /// </summary>
    private static void MarkCatalogSoftwareForRescan(ScanningAsset e)
    {
        List<AssetTypes> assetTypes = new List<AssetTypes> { AssetTypes.Windows, AssetTypes.Linux, AssetTypes.Mac };
        if (!string.IsNullOrWhiteSpace(e.AssetID)
            && UpdateCatalogSoftwareDataJob.CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan
            && e.ScanMethod == ScanMethod.ActiveScanning
            && assetTypes.Contains(e.AssetType))
        {
            catalogSoftwareManager.MarkAssetSoftwareForRescan(e.AssetID, e.AssetType);
        }
    }

    /// <summary>
    /// If the MAC matches an existing asset of the OT type whose data is not ranked as more
    /// important, that asset is merged into the scanned one. Its tblAssets row is then deleted. The
    /// merge must come first so the old asset's data is moved before the row is removed.
    /// </summary>
    private void MergeExistingOtAssets(ScanningAsset e, IDbConnection i)
    {
        using (IDbContext context = dbContextFactory.Create(i))
        {
            Asset existingAsset = this.deduplicationManager.GetExistingAsset(e.Mac, context);
            if (existingAsset is not null && (int)existingAsset.Assettype == OtAssetType && !this.deduplicationManager.IsExistingDataMoreImportant(existingAsset.Id, existingAsset.Assettype))
            {
                this.assetMerger.MergeAssets(existingAsset.Id, e.AssetIdNumeric, i, "[MERGE] Merged OT Asset " + existingAsset.AssetUnique + " into asset " + e.AssetUnique);
                this.database.ExecuteNonQuery(i, "DELETE FROM tblAssets WHERE AssetId = @AssetId", new IDbDataParameter[] { this.database.NewDBParameter("@AssetId", existingAsset.Id) });
            }
        }
    }

    /// <summary>
    /// Skips everything when the address is empty. The MAC is checked again after each lookup, so
    /// the NetBIOS probe runs only when the first lookup left it blank. Found MACs are put at the
    /// front of the list.
    /// </summary>
    private void ResolveMacAndManufacturer(ScanningAsset e, IDbConnection i)
    {
        if (e.IpAddress == string.Empty)
        {
            return;
        }
        if (string.IsNullOrWhiteSpace(e.Mac))
        {
            string mac = DeviceScanHelpers.GetMacAddress(IPAddress.Parse(e.IpAddress), out bool _, 3, false);
            e.MacAddresses.AddFirst(mac);
        }
        if (string.IsNullOrWhiteSpace(e.Mac) && IPAddress.TryParse(e.IpAddress, out IPAddress address))
        {
            NbtstatProbeResult probeResult = NbtstatProbe.NetbiosProbe(address);
            if (probeResult != null)
            {
                e.MacAddresses.AddFirst(probeResult.MacAddress);
            }
        }
        if (!string.IsNullOrWhiteSpace(e.Mac))
        {
            e.Manufacturer = DeviceScanHelpers.GetManufacturer(e.Mac, this.scanConfig);
            if (e.Manufacturer != string.Empty)
            {
                // The SQL sets the manufacturer only when it is not locked and still empty or
                // null, so a stored or locked value is never overwritten.
                this.database.ExecuteNonQuery(i, "UPDATE tblAssetCustom SET Manufacturer = @Manufacturer, Lastchanged = GETDATE() WHERE assetID = @AssetId AND\r\n                                (ManufacturerLock = 0 OR ManufacturerLock IS NULL) AND (Manufacturer = '' OR Manufacturer IS NULL)",
                    new IDbDataParameter[] { this.database.NewDBParameter("@Manufacturer", e.Manufacturer), this.database.NewDBParameter("@AssetId", e.AssetID) });
            }
        }
        // Network data is saved whenever the address is non-empty, even if no MAC or manufacturer
        // was found.
        IpScanner.SaveAssetNetworkData(e, i, this.scanConfig);
    }

    /// <summary>
    /// Returns the newly resolved IPv4 address after writing it into e.IpAddress. It returns an
    /// empty string and leaves the address unchanged when the name gives no IPv4 address or gives
    /// the address already stored. Callers treat the empty result as nothing to persist.
    /// </summary>
    internal string RecoverIpAddressFromName(ScanningAsset e)
    {
        string ip = this.ResolveIpAddress(e);
        if (!IpTools.IsIPv4Address(ip))
        {
            Logger.LogSection(LogSection.ScanProcess, LogLevel.INFO, e, "Recovery after failed WMI connection - name did not resolve to a usable IPv4 address, keeping " + e.IpAddress);
            return string.Empty;
        }
        if (ip == e.IpAddress)
        {
            Logger.LogSection(LogSection.ScanProcess, LogLevel.INFO, e, "Recovery after failed WMI connection - the name still resolves to the stored address " + ip + ", so the address is not what is blocking this scan.");
            return string.Empty;
        }
        Logger.LogSection(LogSection.ScanProcess, LogLevel.INFO, e, "Recovery after failed WMI connection - name resolves to " + ip + ", stored address is " + e.IpAddress);
        e.IpAddress = ip;
        return ip;
    }

    /// <summary>
    /// The DNS address is persisted only for an asset that already has a positive numeric ID. When
    /// TrySetAssetIp refuses it, the address from before recovery is put back for the rest of the
    /// scan. With no DNS address, nothing changes, because recovery never replaced the address.
    /// </summary>
    internal void TryReResolveHostAfterWmiFailure(ScanningAsset e, string dnsSaidIp, string originalIp, IDbConnection i)
    {
        if (string.IsNullOrEmpty(dnsSaidIp))
        {
            return;
        }
        if (e.AssetIdNumeric <= 0)
        {
            return;
        }
        if (this.TrySetAssetIp(e, dnsSaidIp, i, true, "DNS re-resolution after failed WMI connection"))
        {
            return;
        }
        Logger.LogSection(LogSection.ScanProcess, LogLevel.INFO, e, $"Recovery after failed WMI connection - {dnsSaidIp} was not stored, so the asset keeps {originalIp} for the rest of this scan.");
        e.IpAddress = originalIp;
    }

    /// <summary>
    /// Order matters here. MAC refresh, recognition by MAC and rename checks run before the merge
    /// steps and ActivateAsset. Windir and SystemRoot are read from the registry before the
    /// feature, registry and software scans that follow.
    /// </summary>
    private void ScanSystemAndRebootIfRequested(ScanningAsset e, IDbConnection i)
    {
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ProcessHyperVScan(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.UpdateMacAddresses(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.FillLastScannedTimes(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.RecognizeAssetByMac(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Scanning Sytem info");
        this.ScanCompSysProd(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanCompSystem(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.AssetRename, LogLevel.DEBUG, e, "Checking renamed");
        this.CheckRenamedComputer(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.AssetRename, LogLevel.DEBUG, e, "Checking existing hyperv guest in db");
        this.CheckAndMergeHyperVGuestVmIntoWindowsAsset(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.AssetRename, LogLevel.DEBUG, "Checking existing Azure device in db");
        this.CheckAndMergeAzureAssetIntoWindowsAsset(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ActivateAsset(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        e.Windir = this.registryScanning.GetRemoteVariable(e, RegistryValues.WinDir.RegHive, RegistryValues.WinDir.Key, RegistryValues.WinDir.Value);
        e.SystemRoot = this.registryScanning.GetRemoteVariable(e, RegistryValues.SystemRoot.RegHive, RegistryValues.SystemRoot.Key, RegistryValues.SystemRoot.Value);
        // The system drive is the first character of SystemRoot, for example "C" from
        // "C:\Windows".
        e.SystemDrive = e.SystemRoot.Substring(0, 1);
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Scanning registry and software");
        this.ScanFeatures(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanRemoteVariables(e);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanRegistry(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanSoftware(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanIfWindows10(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanUsbDevices(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanIeActiveX(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanIeExtensions(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanIeBars(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanIeBhos(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanMonitorAndSerialNumber(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanMappedDrives(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        WriteLastSeen(e, i);
        WriteScannedBy(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanWindowsDrivers(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanWmi(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.AddMissingKeyboardLayouts(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanCertificatesImpersonated(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.AwsAssetCheckAndMerge(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Scanning eventlog");
        this.ScanEventLog(e, i);
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Scanning uptime");
        this.ScanUptime(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanVproAmt(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.ScanFirewallRules(e, i);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // After MAC last-seen marking for the Windows scan type, deployment queueing and any
        // reboot or shutdown run in one try block. An exception there is logged at debug level and
        // not rethrown.
        using (DatabaseContext databaseContext = new DatabaseContext(i))
        {
            assetMacAddressRepository.MarkLastSeenByScanType(e.MacAddresses.ToList(), ScannedBy.Windows, true, databaseContext);
            try
            {
                this.QueueDeploymentAfterScan(e);
                PrineMexLifetime.ThrowIfServiceIsStopping();
                // A value of 0 means no power action. A value of 1 builds a forced shutdown
                // command, and any other value builds a forced reboot, each delayed by
                // ShutdownTime.
                if (e.RebootShutdownAfterScan == 0)
                {
                    return;
                }
                Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Rebooting/shutting down");
                string commandLine = e.RebootShutdownAfterScan == 1 ? $"shutdown -s -f -t {e.ShutdownTime} -c \"Remote Shutdown\"" : $"shutdown -r -f -t {e.ShutdownTime} -c \"Remote Reboot\"";
                // Explicit impersonation options are used only for remote targets. For the local
                // server the scope is opened without options, because System.Management rejects
                // user credentials on local connections.
                if (!string.Equals(e.AssetName, this.scanConfig.ThisServer, StringComparison.CurrentCultureIgnoreCase))
                {
                    e.WmiInfo.Options.Impersonation = ImpersonationLevel.Impersonate;
                    e.WmiInfo.Options.Authentication = AuthenticationLevel.Default;
                    e.WmiInfo.Options.EnablePrivileges = true;
                }
                using ManagementScopeDisposer scope = string.Equals(e.AssetName, this.scanConfig.ThisServer, StringComparison.CurrentCultureIgnoreCase) ? new ManagementScopeDisposer("\\\\" + e.AssetName + "\\ROOT\\CIMV2") : new ManagementScopeDisposer("\\\\" + e.AssetName + "\\ROOT\\CIMV2", e.WmiInfo.Options);
                ManagementPath processClassPath = new ManagementPath("Win32_Process");
                using ManagementClass processClass = new ManagementClass(scope.Scope, processClassPath, null);
                using ManagementClass startup = new ManagementClass("Win32_ProcessStartup");
                scope.Scope.Connect();
                startup.Scope = scope.Scope;
                // Win32_Process.Create runs the shutdown command on the target over WMI, with the
                // startup flags set on a Win32_ProcessStartup object in the same scope.
                startup["CreateFlags"] = 16777216;
                using ManagementBaseObject inParams = processClass.GetMethodParameters("Create");
                inParams["CommandLine"] = commandLine;
                inParams["ProcessStartupInformation"] = startup;
                processClass.InvokeMethod("Create", inParams, null);
            }
            catch (Exception ex)
            {
                Logger.DBG(e, ex, "Error getting process startup via wmi during do normal scan");
            }
        }
    }

    /// <summary>
    /// Returns true right away if WMI is already known to work. Otherwise it probes root\default.
    /// On success it collects the Windows version, last logon and logged-on user SID, the same data
    /// ScanWindowsVersionIfConnected gathers, so both paths leave the asset in the same state.
    /// </summary>
    private bool CheckWmiAccess(ScanningAsset e, IDbConnection i, bool isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed)
    {
        if (isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed)
        {
            return isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed;
        }
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Checking WMI");
        if (!this.CheckWMI("root\\default", e, i, CheckWMIInitialAccessOK))
        {
            return isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed;
        }
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "WMI check OK");
        isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed = true;
        this.wmiScanningManager.GetWindowsVersion(e, i, LogSection.ScanProcess);
        this.ScanLastLogon(e, i);
        this.LoadLoggedOnUserSid(e);
        return isTrueIfWmiIsAvailableAsNowSnmpCanBeUsed;
    }

    private bool ScanWindowsVersionIfConnected(ScanningAsset e, IDbConnection i)
    {
        // A null or disconnected WMI object counts as not connected, and the caller then falls
        // back to the explicit WMI check.
        if (e.WmiInfo.OmsWMI?.IsConnected != true)
        {
            return false;
        }
        Logger.LogSection(LogSection.ScanProcess, LogLevel.DEBUG, e, "Scanning Windows version");
        this.wmiScanningManager.GetWindowsVersion(e, i, LogSection.ScanProcess);
        this.ScanLastLogon(e, i);
        this.LoadLoggedOnUserSid(e);
        return true;
    }

    private void ScanMappedDrives(ScanningAsset e, IDbConnection i)
    {
        // Mapped drives are read per user, so they need the logged-on user SID loaded during WMI
        // detection, and are skipped once scanning has been told to stop.
        if (e.LoggedOnUserSID != string.Empty && !e.StopScanning)
        {
            this.registryScanning.LSMappeddrives(e, "MAPPEDDRIVES", i);
        }
    }
}
