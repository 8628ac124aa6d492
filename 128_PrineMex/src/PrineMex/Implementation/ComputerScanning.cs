/*
 * Runs the agentless scan of one computer held in a ScanningAsset. DoNormalScan prepares the asset
 * and records the attempt, then decides whether WMI is usable. If it is, the long collector chain
 * in ScanWithWmi runs; if not, the reduced ScanWithoutWmi path runs. The scan then saves
 * credentials and a change log and merges a matching OT asset. Data passes between steps through
 * fields on the asset that earlier steps fill and later ones read, and each step works on the
 * shared IDbConnection through short-lived DatabaseContext instances.
 * PrineMexLifetime.ThrowIfServiceIsStopping is called between most steps, so a stopping service
 * ends the scan with an exception.
 */
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.Jobs;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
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
using PrineMex.Logging;

#nullable enable
namespace PrineMex.Implementation;

internal sealed partial class ComputerScanning : IComputerScanning
{
    /// <summary>
    /// Compared with the integer value of an existing asset's Assettype in
    /// CheckAndMergeExistingOTAssets; only an existing asset of this type is merged into the
    /// scanned one.
    /// </summary>
    private const int OtAssetTypeId = 296;
    /// <summary>
    /// Compared with WindowsVersion cast to int in ScanHyperVGuests; at or above this value the
    /// Hyper-V guest scan is allowed whatever the product type.
    /// </summary>
    private const int MinimumHyperVWindowsVersion = 62;

    /// <summary>
    /// Returns false when the LsTrigger name lookup fails, when fzw rejects the asset, or when the
    /// non-WMI path gives up; otherwise returns true after the saving and merge steps; a stop
    /// exception from ThrowIfServiceIsStopping propagates to the caller.
    /// </summary>
    private bool DoNormalScan(ScanningAsset asset, IDbConnection connection)
    {
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Starting normal scan");
        // Because of short-circuit evaluation, GetComputernameForLsTrigger is only called for
        // AGENTLESS_LSTRIGGER scans; other scan methods skip it.
        if (asset.ScanMethod == ScanMethod.AGENTLESS_LSTRIGGER && !GetComputernameForLsTrigger(asset, connection))
            return false;
        PrineMexLifetime.ThrowIfServiceIsStopping();
        fzx(asset);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // gbv runs here only while no MAC is known; ScanWithWmi calls it again unconditionally.
        if (string.IsNullOrWhiteSpace(asset.Mac))
            gbv(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Init asset");
        InitAsset(asset, connection);
        // A rejection here returns before WriteLastTried and DeleteOldScanErrors, so such an asset
        // gets no last-tried write and keeps its old scan errors.
        if (!fzw(asset))
            return false;
        WriteLastTried(asset, connection);
        DeleteOldScanErrors(asset, connection);
        fzv(asset, connection);
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Insert custom");
        InsertCompCustomTable(asset, connection);
        Asset? originalAsset = null;
        AssetCustom? originalAssetCustom = null;
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // The asset and its custom row are read without tracking before any scan data is written,
        // so the change log at the end can compare these pre-scan copies with the result; the
        // context is disposed straight after.
        using (var dbContext = new DatabaseContext(connection))
        {
            originalAsset = this.fxy.GetAssetAsNoTracking(asset.AssetIdNumeric, dbContext);
            originalAssetCustom = this.fya.GetAssetCustomByAssetIdAsNoTracking(asset.AssetIdNumeric, dbContext);
        }

        PrineMexLifetime.ThrowIfServiceIsStopping();
        // A connected OMS WMI session counts as WMI access; CheckWmiAccess then skips its own
        // probe and returns the same value.
        bool flag = CheckOmsWmiConnection(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        flag = CheckWmiAccess(asset, connection, flag);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gda(asset, connection);
        // When IsDnsTargetMismatch is set, the AD lookup is not started and only the skip is
        // logged.
        if (!asset.IsDnsTargetMismatch)
        {
            Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Lookup AD async");
            this.fxr.ComputerLookupAsync(asset);
        }
        else
            Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Skip lookup AD async because of dns mismatch");

        PrineMexLifetime.ThrowIfServiceIsStopping();
        WriteLastTriedForLsTrigger(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gbj(asset, "WINDOWSCLUSTERLOG", connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // With WMI the full chain plus gcd runs; without it, a false result from ScanWithoutWmi
        // ends the scan before credentials, the change log and the OT merge are handled.
        if (flag)
        {
            ScanWithWmi(asset, connection);
            gcd(asset, connection);
        }
        else if (!ScanWithoutWmi(asset, connection))
            return false;
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gbi(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gcz(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        this.fxo.AddAssetIfNeeded(asset, connection);
        this.fyk.SaveScannedCredentials(asset, connection, LogSection.GetData);
        // Uses the snapshots taken above as the before state; they stay null only if the lookups
        // returned null.
        this.fyi.AddChangeLogForChangedAsset(originalAsset, originalAssetCustom, AssetChangeSource.SCANNER, null);
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Normal scan done");
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // The OT merge and the software rescan mark run only on paths that reach this point, after
        // the scan is logged as done.
        CheckAndMergeExistingOTAssets(asset, connection);
        MarkSoftwareForRescanIfNeeded(asset);
        return true;
    }

    /// <summary>
    /// Resolves an IP if none is set, requires the device to pass a detection test, and aborts if
    /// those tests changed a non-blank asset name. It then updates MAC and manufacturer, and
    /// optionally tries the fallback targets.
    /// </summary>
    private bool ScanWithoutWmi(ScanningAsset asset, IDbConnection connection)
    {
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "WMI access not ok");
        ResolveIpAddress(asset);
        using var dbContext = new DatabaseContext(connection);
        // The name is captured before CanScanDevice because the detection tests may set a
        // different AssetName on the asset; the two values are compared right after.
        string assetName = asset.AssetName;
        if (!CanScanDevice(asset, connection, dbContext))
        {
            Logger.LogSection(LogSection.GetData, LogLevel.Information, "Scanned asset with ip:" + asset.IpAddress + " is not a windows device, aborting the windows scan");
            return false;
        }

        // A blank original name never aborts; a non-blank one aborts on any change, for example
        // "PC01" becoming "PC02" returns false.
        if (!string.IsNullOrWhiteSpace(assetName) && assetName != asset.AssetName)
        {
            Logger.LogSection(LogSection.GetData, LogLevel.Information,
                $"The scanned asset which couldn't connect to WMI with its original name:{assetName} has a newly detected name:{asset.AssetName} after doing windows-checks, aborting the windows scan because the information won't be reliable.");
            return false;
        }

        UpdateMacAndManufacturer(asset, connection);
        // Fallback is attempted only when this server has DoFallbackScanning enabled and the asset
        // is flagged IsRPCUnavailable; in every other case the method returns true here.
        if (!this.fxh.TsysAsServersCache.ThisServer.DoFallbackScanning || !asset.IsRPCUnavailable)
            return true;
        // Each target replaces asset.PortScanner with a new scanner; the first target with TCP
        // port 135 open gets the fallback scan and the loop stops. If no target answers, nothing
        // runs and true is still returned.
        foreach (string fallBackTarget in asset.FallBackTargets)
        {
            asset.PortScanner = new PortScanner(fallBackTarget, 2);
            if (asset.PortScanner.CheckOpenPortTcp(135))
            {
                Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Starting fallback");
                gcl(asset, fallBackTarget);
                Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Fallback done");
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// Without an IP address no test runs and the result is false. Credentials for the IP and MAC
    /// are added to the asset first, then the tests run in order and stop at the first success. A
    /// device that passes only a WinRM or SSH Linux test also counts as scannable here.
    /// </summary>
    private bool CanScanDevice(ScanningAsset asset, IDbConnection connection, IDbContext context)
    {
        if (string.IsNullOrWhiteSpace(asset.IpAddress))
            return false;
        asset.Credentials.AddAll(this.fxh.CredentialManager.GetAllCredentialsForIp(asset.IpAddress, LogSection.NetworkDiscovery, asset.Mac));
        return NetworkDiscoveryHelpers.TestWindowsNoLegacy(asset) || NetworkDiscoveryHelpers.TestWindowsLegacy(asset, connection, context, false, false, false) || NetworkDiscoveryHelpers.TestWinrmLinux(asset, false, connection, this.fxh, context) || NetworkDiscoveryHelpers.TestSSHLinux(asset, false);
    }

    /// <summary>
    /// Marks software for rescan only for AGENTLESS scans with a non-blank AssetID, when the
    /// catalog job reports it will normalize marked software, and when the asset type is one of the
    /// three listed.
    /// </summary>
    private static void MarkSoftwareForRescanIfNeeded(ScanningAsset asset)
    {
        var types = new List<AssetTypes>(3)
        {
            AssetTypes.Undefined,
            AssetTypes.Microsoft_SharePoint_Server,
            AssetTypes.System_Center_Server
        };
        if (string.IsNullOrWhiteSpace(asset.AssetID) || !UpdateCatalogSoftwareDataJob.CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan ||
            asset.ScanMethod != ScanMethod.AGENTLESS || !types.Contains(asset.AssetType))
            return;
        fzb.MarkAssetSoftwareForRescan(asset.AssetID, asset.AssetType);
    }

    /// <summary>
    /// Finds an existing asset with the scanned MAC. It merges only when that asset exists, has the
    /// OT type id and IsExistingDataMoreImportant returns false. The existing row is deleted from
    /// tblAssets only after MergeAssets has run with its id.
    /// </summary>
    private void CheckAndMergeExistingOTAssets(ScanningAsset asset, IDbConnection connection)
    {
        using var context = fyv.Create(connection);
        var existingAsset = fyr.GetExistingAsset(asset.Mac, context);

        if (existingAsset is null || (int) existingAsset.Assettype != OtAssetTypeId ||
            fyr.IsExistingDataMoreImportant(existingAsset.Id, existingAsset.Assettype))
        {
            return;
        }

        fyn.MergeAssets(existingAsset.Id, asset.AssetIdNumeric, connection, "[MERGE] Merged OT Asset " + existingAsset.AssetUnique + " into asset " + asset.AssetUnique);
        fxi.ExecuteNonQuery(connection, "DELETE FROM tblAssets WHERE AssetId = @AssetId", fxi.NewDBParameter("@AssetId", existingAsset.Id));
    }

    /// <summary>
    /// The early return only checks for an exactly empty IP string. The MAC is then sought by IP
    /// lookup and, failing that, by a NetBIOS probe. A manufacturer is then derived from whichever
    /// MAC was found, and port details are updated in every case that passes the first check.
    /// </summary>
    private void UpdateMacAndManufacturer(ScanningAsset asset, IDbConnection connection)
    {
        if (asset.IpAddress == string.Empty)
            return;
        if (string.IsNullOrWhiteSpace(asset.Mac))
        {
            bool flag;
            // The result is added to the front of MacAddresses whatever it is, and the out flag is
            // not read.
            string str = MacAddressHelpers.MACAddressFromIP(IPAddress.Parse(asset.IpAddress), out flag, 3, false);
            asset.MacAddresses.AddFirst(str);
        }
        // The NetBIOS probe runs only if Mac is still blank after the previous attempt, and only
        // for an IP that parses; a null probe result adds nothing.
        if (string.IsNullOrWhiteSpace(asset.Mac) && IPAddress.TryParse(asset.IpAddress, out var address))
        {
            NbtstatProbeResult netbiosProbeResult = NbtstatProbe.NetbiosProbe(address);
            if (netbiosProbeResult != null)
                asset.MacAddresses.AddFirst(netbiosProbeResult.MacAddress);
        }
        if (!string.IsNullOrWhiteSpace(asset.Mac))
        {
            asset.Manufacturer = MacAddressHelpers.GetManufacturerFromMac(asset.Mac, this.fxh);
            // The SQL writes the manufacturer only when ManufacturerLock is 0 or null and the
            // stored Manufacturer is empty or null, so a locked or already filled value is kept.
            if (asset.Manufacturer != string.Empty)
                this.fxi.ExecuteNonQuery(connection, @"UPDATE tblAssetCustom SET Manufacturer = @Manufacturer, Lastchanged = GETDATE() WHERE assetID = @AssetId AND
                                (ManufacturerLock = 0 OR ManufacturerLock IS NULL) AND (Manufacturer = '' OR Manufacturer IS NULL)", this.fxi.NewDBParameter("@Manufacturer", asset.Manufacturer), this.fxi.NewDBParameter("@AssetId", asset.AssetID));
        }
        NetworkDiscoveryHelpers.UpdateAssetWithPortDetails(asset, connection, this.fxh);
    }

    /// <summary>
    /// Only an empty IpAddress triggers resolution. The first address returned for AssetName is
    /// used. On any exception, including an empty result array, the host part of the FQDN before
    /// its first dot is tried instead: "pc01.corp.local" looks up "pc01". A failure there is
    /// ignored and IpAddress stays empty.
    /// </summary>
    private static void ResolveIpAddress(ScanningAsset asset)
    {
        if (!(asset.IpAddress == string.Empty))
            return;
        IPAddress[] hostAddresses;
        try
        {
            hostAddresses = Dns.GetHostAddresses(asset.AssetName);
            asset.IpAddress = hostAddresses[0].ToString();
        }
        catch
        {
            try
            {
                if (!string.IsNullOrEmpty(asset.FQDN) && asset.FQDN.Contains('.'))
                {
                    hostAddresses = Dns.GetHostAddresses(asset.FQDN.Substring(0, asset.FQDN.IndexOf(".")));
                    asset.IpAddress = hostAddresses[0].ToString();
                }
            }
            catch
            {
            }
        }
    }

    private void ScanWithWmi(ScanningAsset asset, IDbConnection connection)
    {
        PrineMexLifetime.ThrowIfServiceIsStopping();
        ScanHyperVGuests(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gbv(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        fzz(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gaa(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Scanning Sytem info");
        gab(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gac(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.Security, LogLevel.Information, asset, "Checking renamed");
        CheckRenamedComputer(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.Security, LogLevel.Information, asset,
            "Checking existing hyperv guest in db");
        CheckAndMergeHyperVGuestVmIntoWindowsAsset(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.Security, LogLevel.Information, "Checking existing Azure device in db");
        CheckAndMergeAzureAssetIntoWindowsAsset(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gad(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        // WinDir and SystemRoot are read from the remote registry before the drive letter is taken
        // from them.
        asset.Windir = this.fxm.GetRemoteVariable(asset,
            RegistryValues.WinDir.RegHive,
            RegistryValues.WinDir.Key,
            RegistryValues.WinDir.Value);
        asset.SystemRoot = this.fxm.GetRemoteVariable(asset,
            RegistryValues.SystemRoot.RegHive,
            RegistryValues.SystemRoot.Key,
            RegistryValues.SystemRoot.Value);
        // SystemDrive is the first character of SystemRoot, so "C:\Windows" gives "C".
        asset.SystemDrive = asset.SystemRoot.Substring(0, 1);
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Scanning registry and software");
        gar(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gai(asset);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gaq(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gap(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gao(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gan(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gam(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gal(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gak(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gaj(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gah(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        ScanMappedDrives(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        WriteLastSeen(asset, connection);
        WriteScannedBy(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gaw(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gbn(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gdb(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gat(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        AwsAssetCheckAndMerge(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Scanning eventlog");
        gag(asset, connection);
        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Scanning uptime");
        gaf(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gae(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        gdc(asset, connection);
        PrineMexLifetime.ThrowIfServiceIsStopping();
        using (var dbContext = new DatabaseContext(connection))
        {
            // Every known MAC address of the asset is marked as last seen by SCAN once the
            // collectors have finished.
            fzc.MarkLastSeenByScanType(asset.MacAddresses.ToList(), ScannedBy.SCAN, true, dbContext);

            try
            {
                gas(asset);
                PrineMexLifetime.ThrowIfServiceIsStopping();
                // 0 means no power action after the scan; 1 builds a forced shutdown (-s) and any
                // other value a forced reboot (-r), both delayed by ShutdownTime seconds.
                if (asset.RebootShutdownAfterScan == 0)
                {
                    return;
                }

                Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Rebooting/shutting down");
                string str = asset.RebootShutdownAfterScan == 1
                    ? $"shutdown -s -f -t {asset.ShutdownTime} -c \"Remote Shutdown\""
                    : $"shutdown -r -f -t {asset.ShutdownTime} -c \"Remote Reboot\"";
                // For a remote machine the WMI options get Impersonate, default authentication and
                // enabled privileges. When AssetName equals this server, ignoring case, the scope
                // below is built without any options.
                if (!string.Equals(asset.AssetName, fxh.ThisServer, StringComparison.CurrentCultureIgnoreCase))
                {
                    asset.WmiInfo.Options.Impersonation = ImpersonationLevel.Impersonate;
                    asset.WmiInfo.Options.Authentication = AuthenticationLevel.Default;
                    asset.WmiInfo.Options.EnablePrivileges = true;
                }

                using var managementScopeDisposer = string.Equals(asset.AssetName, fxh.ThisServer,
                    StringComparison.CurrentCultureIgnoreCase)
                    ? new ManagementScopeDisposer("\\\\" + asset.AssetName + "\\ROOT\\CIMV2")
                    : new ManagementScopeDisposer("\\\\" + asset.AssetName + "\\ROOT\\CIMV2", asset.WmiInfo.Options);
                var path = new ManagementPath("Win32_Process");
                using var managementClass1 = new ManagementClass(managementScopeDisposer.Scope, path, null);
                // The Win32_ProcessStartup object gets the CreateFlags value and is passed as
                // ProcessStartupInformation to Win32_Process.Create together with the command
                // line; Connect runs before the scope is assigned to it.
                using var managementClass2 = new ManagementClass("Win32_ProcessStartup");
                managementScopeDisposer.Scope.Connect();
                managementClass2.Scope = managementScopeDisposer.Scope;
                managementClass2["CreateFlags"] = 16777216;
                using var methodParameters = managementClass1.GetMethodParameters("Create");
                methodParameters["CommandLine"] = str;
                methodParameters["ProcessStartupInformation"] = managementClass2;

                managementClass1.InvokeMethod("Create", methodParameters, null);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBG(asset, ex, "Error getting process startup via wmi during do normal scan");
                return;
            }
        }
    }

    /// <summary>
    /// A true input returns true at once. Otherwise root\default is probed with
    /// CheckWMIInitialAccessOK. Success runs the same follow-up as CheckOmsWmiConnection, reading
    /// the Windows version, last logon and gbt, and returns true; a failed probe returns false.
    /// </summary>
    private bool CheckWmiAccess(ScanningAsset asset, IDbConnection connection, bool isWmiOk)
    {
        if (isWmiOk)
        {
            return isWmiOk;
        }

        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Checking WMI");
        if (!CheckWMI("root\\default", asset, connection, CheckWMIInitialAccessOK))
        {
            return isWmiOk;
        }

        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "WMI check OK");
        isWmiOk = true;
        this.fxj.GetWindowsVersion(asset, connection, LogSection.GetData, false);
        ScanLastLogon(asset, connection);
        gbt(asset);
        return isWmiOk;
    }

    /// <summary>
    /// A null OmsWMI or one not connected returns false without any scanning; otherwise the Windows
    /// version, last logon and gbt are read and true is returned.
    /// </summary>
    private bool CheckOmsWmiConnection(ScanningAsset asset, IDbConnection connection)
    {
        if (asset.WmiInfo.OmsWMI?.IsConnected != true)
        {
            return false;
        }

        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Scanning Windows version");
        this.fxj.GetWindowsVersion(asset, connection, LogSection.GetData, false);
        ScanLastLogon(asset, connection);
        gbt(asset);
        return true;
    }

    /// <summary>
    /// Skipped when LoggedOnUserSID is exactly empty or the asset has StopScanning set.
    /// </summary>
    private void ScanMappedDrives(ScanningAsset asset, IDbConnection connection)
    {
        if (asset.LoggedOnUserSID == string.Empty || asset.StopScanning)
        {
            return;
        }

        this.fxm.LSMappeddrives(asset, "MAPPEDDRIVES", connection);
    }

    /// <summary>
    /// Allowed for Vista or later with a product type other than 1, or for a version at or above
    /// MinimumHyperVWindowsVersion. Only a failed version check is logged. The scan also requires
    /// the interval for item 85 to be FULL or CHANGES_AND_FULL_PARTIAL; otherwise it returns
    /// silently.
    /// </summary>
    private void ScanHyperVGuests(ScanningAsset asset, IDbConnection connection)
    {
        if ((asset.IsVistaOrLater && asset.WindowsProductType != 1) ||
            (int) asset.WindowsVersion >= MinimumHyperVWindowsVersion)
        {
            var scannedItemInterval = this.fxh.TsysWaitTime.GetData(85);
            if (scannedItemInterval.Mode != ScanItemMode.FULL &&
                scannedItemInterval.Mode != ScanItemMode.CHANGES_AND_FULL_PARTIAL)
            {
                return;
            }

            using var dbContext = new DatabaseContext(connection);
            fzy(asset, connection, scannedItemInterval, dbContext);
        }
        else
        {
            Logger.LogSection(
                LogSection.CheckHyperVGuest,
                LogLevel.Information,
                asset,
                "Windows version cannot be a HyperV: " +
                asset.WindowsVersion.ToString() +
                ", Type: " +
                asset.WindowsProductType.ToString());
        }
    }

    /// <summary>
    /// Last logon is fetched only when UserName is exactly empty and the scan method is not
    /// AGENTLESS_FALLBACK.
    /// </summary>
    private void ScanLastLogon(ScanningAsset asset, IDbConnection connection)
    {
        if (!(asset.UserName == string.Empty) || asset.ScanMethod == ScanMethod.AGENTLESS_FALLBACK)
        {
            return;
        }

        Logger.LogSection(LogSection.GetData, LogLevel.Information, asset, "Getting last logon");
        this.fyo.GetLastLogon(asset, connection, this.fxi);
    }
}
