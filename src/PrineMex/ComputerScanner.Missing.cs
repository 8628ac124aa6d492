// Members of 128's global ComputerScanner that its pieces (ComputerScanner.2/.6/.7.cs) call but none of the 9 pieces has.
// RecordComError, FillComputerSystemInfo (+FillDomainFromRegistry), RecordWmiAccessAttempt, TestWmiConnection and
// NameResolvesToCorrectIP are joined from the other build's copy (PrineMex/Implementation/ComputerScanner.cs, out of the build);
// InitAsset, MergeScannedBy and GetWMIErrorMessageCode are written from their callers and the row helpers of ComputerScanner.6.cs;
// ScanDotNet (SVC-6) from its name and place in RunNormalScan.
using System.Data;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Interfaces;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Wmi;

internal sealed partial class ComputerScanner
{
    /// <summary>
    /// Finds or creates the asset's tblAssets row (ComputerScanner.6 FindOrCreateAssetRow), stores its unique key, name, domain,
    /// address and scanners, and gives the asset its AssetID. The AssetID stays empty when asset creation is stopped.
    /// </summary>
    public ScanningAsset InitAsset(ScanningAsset e, IDbConnection conn)
    {
        using var table = new DataTable();
        var adapter = database.NewDbDataAdapter();
        var isNewAsset = false;
        var row = FindOrCreateAssetRow(e, table, conn, adapter, ref isNewAsset);
        if (row == null)
        {
            return e;
        }

        row["AssetUnique"] = e.AssetUnique;
        row["AssetName"] = e.AssetName.Trim().Left(200);
        row["Domain"] = e.Domain;
        row["SiteID"] = scanConfig.SiteId;
        row["Lasttried"] = e.LoggedOn;
        if (!string.IsNullOrWhiteSpace(e.FQDN))
        {
            row["FQDN"] = e.FQDN;
        }
        if (!string.IsNullOrWhiteSpace(e.Mac) && !Utils.FixDbNull<bool>(row["ManualMAC"]))
        {
            row["Mac"] = scanConfig.MacAddressBlackListFilter.Filter(e.Mac);
        }
        UpdateAssetIpInRow(e, row);
        SetScannedByInRow(e, row);
        row.EndEdit();
        DataTableUpdater.UpdateTable(adapter, "InitAsset", table, conn, true, null);

        if (isNewAsset)
        {
            e.AssetID = Convert.ToString(database.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE AssetUnique = @AssetUnique",
                new IDbDataParameter[] { database.NewDBParameter("@AssetUnique", e.AssetUnique) }));
        }
        Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, e, "Init asset - asset id " + e.AssetID);
        return e;
    }

    /// <summary>The asset takes the scanners the row now records (those stored before and this scan's).</summary>
    private static void MergeScannedBy(ScanningAsset asset, DataRow row)
    {
        if (Enum.TryParse<PrineMex.Domain.Enums.ScannedBy>(Convert.ToString(row["ScannedBy"]), true, out var stored))
        {
            asset.ScannedBy |= stored;
        }
    }

    /// <summary>
    /// Turns a COM error code into an asset error. Only the two known codes get a specific type;
    /// every other code is stored as General with its code and message.
    /// </summary>
    private static void RecordComError(IScanningAsset asset, COMException exception)
    {
        switch (exception.ErrorCode)
        {
            case unchecked((int)0x80070422):
                asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.RpcUnavailable, ErrorText = string.Empty });
                break;
            // RPC server not available: the IP address is kept as the error text
            case unchecked((int)0x800706BA):
                asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.WmiUnavailable, ErrorText = asset.IpAddress });
                break;
            default:
                asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = exception.ErrorCode + @": " + exception.Message });
                break;
        }
    }

    /// <summary>
    /// A failed WMI login with one credential (CheckWMIAccessIP): access denied adds the credential to those used and lets the
    /// next one be tried (false); any other error is recorded on the asset and ends the tries (true).
    /// </summary>
    private static bool GetWMIErrorMessageCode(IScanningAsset asset, Exception exception, List<ICredential> credentialsUsed, ICredential credential, bool noAccess)
    {
        var message = exception.Message.ToLowerInvariant();
        if (exception is UnauthorizedAccessException || exception.HResult == unchecked((int)0x80070005)
            || message.Contains($"0x{0x80070005:x}") || (message.Contains("access") && message.Contains("denied")))
        {
            credentialsUsed.Add(credential);
            return noAccess;
        }
        asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = exception.Message });
        return true;
    }

    /// <summary>
    /// Fills AssetName, Domain and PartOfDomain from Win32_ComputerSystem on the already connected
    /// scope, then lets the caller's delegate fill whatever is still missing. AssetUnique is built
    /// last, from the final values.
    /// </summary>
    private void FillComputerSystemInfo(IScanningAsset asset, Func<IScanningAsset, bool> fillComputerSys)
    {
        try
        {
            using var mods = new ManagementObjectDisposer();
            const string mosq = @"Select name,domain,domainrole from Win32_ComputerSystem";
            foreach (var mos in mods.Get(mosq, asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
            {
                // cut to the NetBIOS name length, so AssetUnique matches the short computer name
                asset.AssetName = mos["name"].ToString().Left(15);
                asset.Domain = mos["domain"].ToString();
                // 0 = standalone workstation, 2 = standalone server
                if (mos["domainrole"].ToString() == @"0" || mos["domainrole"].ToString() == @"2")
                {
                    asset.PartOfDomain = false;
                }
                break;
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, $@"Error during Check WMI Access IP for computerscanning: {asset.AssetName} ({asset.ScanDestination}) Win32_ComputerSystem");
        }

        fillComputerSys(asset);

        if (asset.PartOfDomain)
        {
            var fqdn = asset.Domain.Trim();
            var dotIndex = fqdn.IndexOf(".", StringComparison.Ordinal);
            if (dotIndex > -1)
            {
                Logger.LogSection(LogSection.Domain, LogLevel.Info, asset, "Domain was returned as fqdn: " + fqdn);
                FillDomainFromRegistry(asset, fqdn, dotIndex);
            }
        }

        if (asset.Domain != string.Empty && asset.AssetName != string.Empty)
        {
            asset.AssetUnique = $@"{asset.Domain}\{asset.AssetName}\{scanConfig.SiteId}";
        }
    }

    /// <summary>
    /// Resolves the short domain for an asset that reported a dotted domain: the remote CachePrimaryDomain registry value, the
    /// domains cache, the domain lookup helper; else the text before the first dot.
    /// </summary>
    private void FillDomainFromRegistry(IScanningAsset asset, string fqdn, int index)
    {
        try
        {
            asset.WmiInfo.MboParamsString["sSubKeyName"] = @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon";
            asset.WmiInfo.MboParamsString["sValueName"] = @"CachePrimaryDomain";
            using (var mb = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions()))
            {
                asset.Domain = mb?["sValue"] as string ?? string.Empty;
            }
            if (string.IsNullOrWhiteSpace(asset.Domain))
            {
                var d = scanConfig.TsysAsDomainsCache.GetData().FirstOrDefault(domain => string.Equals(domain.Id, fqdn, StringComparison.OrdinalIgnoreCase));
                if (d != null)
                {
                    asset.Domain = d.NetBiosName;
                }
            }
            if (string.IsNullOrWhiteSpace(asset.Domain))
            {
                asset.Domain = GetDomainForDomainJoinedAsset(asset, "");
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.Domain, LogLevel.Warning, asset, "Fill domain failed with error: " + e.Message + ", " + e.StackTrace);
            asset.Domain = string.Empty;
        }
        if (string.IsNullOrWhiteSpace(asset.Domain))
        {
            Logger.LogSection(LogSection.Domain, LogLevel.Info, asset, "Using " + fqdn + " to fill the domain.");
            asset.Domain = fqdn.Mid(0, index);
        }
    }

    /// <summary>
    /// Counts one credential attempt and returns the incremented index. An error listing the added
    /// credentials is recorded when that index reaches the last credential, or on a retry with credentials added.
    /// </summary>
    private static int RecordWmiAccessAttempt(IScanningAsset asset, int index, List<ICredential> credentials, bool isThisRetry, List<ICredential> added)
    {
        index++;
        if (credentials.Count != index && (!isThisRetry || added.Count <= 0))
        {
            return index;
        }
        try
        {
            var sb = new StringBuilder();
            foreach (var a in added)
            {
                sb.Append(a?.ToString() + ", ");
            }
            asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.WmiAccessDenied, ErrorText = sb.ToString().TrimEnd(' ', ',') });
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error during Check WMI Access IP for users");
        }
        return index;
    }

    /// <summary>
    /// Connects a WMI scope to the target. True when connected; hasFailed when a logged failure other than access denied;
    /// isUnreachable when the target could not be contacted.
    /// </summary>
    private static bool TestWmiConnection(IScanningAsset asset, string target, string wmiPath, out bool hasFailed, out bool isUnreachable, IDbConnection db)
    {
        isUnreachable = false;
        hasFailed = false;
        try
        {
            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.Verbose, asset, "Connecting test wmi connection");
            asset.WmiInfo.OmsWMI = new ManagementScope(@"\\" + target + @"\" + wmiPath, asset.WmiInfo.Options);
            asset.WmiInfo.OmsWMI.Connect();
            asset.ScanDestination = target;
            return true;
        }
        catch (COMException e)
        {
            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.Verbose, asset, "COM Error " + e.ErrorCode);
            hasFailed = true;
            switch (e.ErrorCode)
            {
                case unchecked((int)0x80010111):
                case unchecked((int)0x800706BA):
                    isUnreachable = true;
                    hasFailed = false;
                    break;
                case unchecked((int)0x80070422):
                    DbLogging.LogAssetError(AssetErrorType.RpcUnavailable, asset.AssetIdNumeric, string.Empty, db);
                    break;
                default:
                    DbLogging.LogAssetError(AssetErrorType.GeneralScanError, asset.AssetIdNumeric, e.ErrorCode + @" " + e.Message, db);
                    break;
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WIN_SCAN_CREDENTIALS, LogLevel.Verbose, asset, @"Error");
            hasFailed = true;
            var lower = ex.Message.ToLower();
            if (lower.Contains($"0x{0x80070005:x}") || ex.HResult.Equals(unchecked((int)0x80070005)) || new[] { "access", "denied" }.All(lower.Contains))
            {
                hasFailed = false;
            }
            else
            {
                DbLogging.LogAssetError(AssetErrorType.GeneralScanError, asset.AssetIdNumeric, ex.Message, db);
            }
        }
        return false;
    }

    /// <summary>True only when the first IPv4 address the name resolves to is ip.</summary>
    public bool NameResolvesToCorrectIP(string h, string ip)
    {
        if (h == null || h.Trim() == string.Empty)
        {
            return false;
        }
        var resultIP = string.Empty;
        try
        {
            resultIP = Dns.GetHostAddresses(h).FirstOrDefault(a => a.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)?.ToString() ?? string.Empty;
        }
        catch
        {
            resultIP = string.Empty;
        }
        return resultIP.Equals(ip);
    }

    private const string DotNetSetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

    /// <summary>
    /// The .NET Framework versions installed on a computer WMI reached (its registry's NDP keys: v2.0…v3.5 directly, v4 under
    /// Full/Client) into tblDotNet, replacing the asset's earlier rows. Runs before the WMI result decides the rest of the scan,
    /// so it does nothing without a connection; a failure only logs.
    /// </summary>
    private void ScanDotNet(ScanningAsset e, IDbConnection i)
    {
        if (e.WmiInfo.OmsWMI?.IsConnected != true || e.AssetIdNumeric <= 0)
        {
            return;
        }
        try
        {
            var versions = new List<(string Version, string ServicePack, string Release)>();
            foreach (string key in WmiUtils.GetRegistryKeysWithWmi(DotNetSetupKey, e.WmiInfo.OmsWMI, e.WmiInfo.Options, RegHive.HKEY_LOCAL_MACHINE, false))
            {
                if (!key.StartsWith("v", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                foreach (var path in new[] { DotNetSetupKey + "\\" + key, DotNetSetupKey + "\\" + key + "\\Full", DotNetSetupKey + "\\" + key + "\\Client" })
                {
                    var version = WmiUtils.GetRegistryValueWithWmi(path, "Version", e.WmiInfo.OmsWMI, e.WmiInfo.Options, RegHive.HKEY_LOCAL_MACHINE, true);
                    if (!string.IsNullOrEmpty(version))
                    {
                        versions.Add((version, WmiUtils.GetRegistryValueWithWmi(path, "SP", e.WmiInfo.OmsWMI, e.WmiInfo.Options, RegHive.HKEY_LOCAL_MACHINE, false),
                            WmiUtils.GetRegistryValueWithWmi(path, "Release", e.WmiInfo.OmsWMI, e.WmiInfo.Options, RegHive.HKEY_LOCAL_MACHINE, false)));
                        break;
                    }
                }
            }
            database.ExecuteNonQuery(i, "DELETE FROM tblDotNet WHERE AssetID = @AssetID", database.NewDBParameter("@AssetID", e.AssetIdNumeric));
            foreach (var (version, servicePack, release) in versions)
            {
                database.ExecuteNonQuery(i, "INSERT INTO tblDotNet (AssetID, Version, ServicePack, ReleaseNumber, Lastchanged) VALUES (@AssetID, @Version, @ServicePack, @Release, @Lastchanged)",
                    database.NewDBParameter("@AssetID", e.AssetIdNumeric), database.NewDBParameter("@Version", version),
                    database.NewDBParameter("@ServicePack", (object)servicePack ?? DBNull.Value), database.NewDBParameter("@Release", (object)release ?? DBNull.Value),
                    database.NewDBParameter("@Lastchanged", DateTime.Now));
            }
        }
        catch (Exception ex)
        {
            Logger.Info(e, ex, "Error scanning the .NET versions");
        }
    }
}
