using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Database;
using PrineMex.Interfaces;
using Miletra.EF.Toolkit;
using Miletra.IScanning.MsStore;
using Miletra.Scanning.Extensions;
using Miletra.Scanning.Windows.Wmi.Interfaces;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.MsStore;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Softwares;
using PrineMex.Domain.SQL_Server;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.Softwares;
using PrineMex.IDL.Features;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Softwares;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using LogLevel = PrineMex.Logging.LogLevel;

internal sealed class SoftwareScanner : IScanningStepHandler
{
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IScanningBase _scanningCore;
    private readonly IDateTimeService _dateTimeService;
    private readonly IMsStoreScanningManager _msStoreScanningManager;
    private readonly ISoftwareManager _softwareManager;
    private readonly ISoftwareUniManager _softwareUniManager;
    private readonly IFeatureRepository _featureRepository;
    private readonly IWmiSqlServerManager _sqlServerWmiReader;

    public SoftwareScanner(IScanConfig scanConfig, IDB db, IScanningBase scanningCore, IDateTimeService dateTimeService, IMsStoreScanningManager msStoreScanningManager, ISoftwareManager softwareManager, IFeatureRepository featureRepository, ISoftwareUniManager softwareUniManager, IWmiSqlServerManager wmiSqlServerManager)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _scanningCore = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _msStoreScanningManager = msStoreScanningManager ?? throw new ArgumentNullException(nameof(msStoreScanningManager));
        _softwareManager = softwareManager ?? throw new ArgumentNullException(nameof(softwareManager));
        _featureRepository = featureRepository ?? throw new ArgumentNullException(nameof(featureRepository));
        _softwareUniManager = softwareUniManager ?? throw new ArgumentNullException(nameof(softwareUniManager));
        _sqlServerWmiReader = wmiSqlServerManager ?? throw new ArgumentNullException(nameof(wmiSqlServerManager));
    }

    private static readonly InvokeMethodOptions s_invokeOptions = ScanUtils.DefaultInvokeOptions();

    private static readonly Regex SqlServerMajorVersionWithPatchRegex = new Regex(@"^Microsoft SQL Server (\d{4}(?: R2)?) \((?:64|32)-bit\)$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100));

    private static readonly Regex StorePackageDirNameRegex = new Regex(@"^[^_\s]+_\d+(\.\d+){3}_[^_\s]+_[^_\s]*_[a-z0-9]{13}$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromMilliseconds(100));

    private static readonly string[] SupportedOfficeVersions = { "8.0", "9.0", "10.0", "11.0", "12.0", "13.0", "14.0", "15.0", "16.0" };

    /// <summary>
    /// Scan softwarelicenses with a datatable
    /// </summary>
    /// <param name="asset">IScanningAsset</param>
    /// <param name="section">Section</param>
    /// <param name="oConn">Connection</param>
    public void ProcessAsset(IScanningAsset asset, string section, IDbConnection oConn)
    {
        var rstOriginal = new DataTable();
        DataTable rstNewScan = null;

        using (DbDataAdapter oDataAdapter = _db.NewDbDataAdapter())
        {
            try
            {
                DateTime currentDbDateTime = _dateTimeService.GetDatabaseDateTime();
                if (! asset.OkToScan(section))
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, section + " scanning not needed, skipping");
                    return;
                }

                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Starting Software license keys scan.");
                try
                {
                    List<TsysSerialsCachedRow> tsysSerialsCachedRows = new List<TsysSerialsCachedRow>(_scanConfig.TsysSerialsCache.GetData());

                    oDataAdapter.SelectCommand = _db.NewDbCommand("SELECT * FROM tblSerialnumber where AssetID=@AssetID", oConn);
                    _db.AddParameterWithValue(oDataAdapter.SelectCommand, "@AssetID", asset.AssetID);

                    oDataAdapter.Fill(rstOriginal);
                    rstNewScan = rstOriginal.Clone();

                    if (tsysSerialsCachedRows.Any())
                    {
                        foreach (TsysSerialsCachedRow tsysSerialsCachedRow in tsysSerialsCachedRows)
                        {
                            HandleSoftwareSerials(tsysSerialsCachedRow.Id, tsysSerialsCachedRow.RegKey, tsysSerialsCachedRow.Value, tsysSerialsCachedRow.SerialID, tsysSerialsCachedRow.Variations, rstNewScan, asset);
                            if (asset.Is64Bit && !Regex.IsMatch(tsysSerialsCachedRow.RegKey, "wow6432node", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100)) && Regex.IsMatch(tsysSerialsCachedRow.RegKey, "^SOFTWARE\\\\", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100)))
                            {
                                string replacedRegKey = Regex.Replace(tsysSerialsCachedRow.RegKey, "^SOFTWARE\\\\", "SOFTWARE\\Wow6432Node\\", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100));
                                HandleSoftwareSerials(tsysSerialsCachedRow.Id, replacedRegKey, tsysSerialsCachedRow.Value, tsysSerialsCachedRow.SerialID, tsysSerialsCachedRow.Variations, rstNewScan, asset);
                            }
                        }
                    }
                    else
                    {
                        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Serial count is zero");
                    }

                    // CHECK FOR ADOBE, MICROSOFT OFFICE AND SQL SERVER SERIAL KEYS
                    GetOfficeSerial(rstNewScan, asset, "SOFTWARE\\Microsoft\\Office");
                    if (asset.Is64Bit)
                    {
                        GetOfficeSerial(rstNewScan, asset, "SOFTWARE\\Wow6432Node\\Microsoft\\Office");
                    }

                    GetSqlServerSerial(rstNewScan, asset, "SOFTWARE\\Microsoft\\Microsoft SQL Server");
                    if (asset.Is64Bit)
                    {
                        GetSqlServerSerial(rstNewScan, asset, "SOFTWARE\\Wow6432Node\\Microsoft\\Microsoft SQL Server");
                    }

                    string[][] adobeRegKeySearch;


                    if (asset.IsVistaOrLater)
                    {
                        adobeRegKeySearch = new[] { new[] { $"{asset.ProgramData.AsSpan(2, asset.ProgramData.Length - 2) }{$"\\Adobe\\ISO-19770\\"}", "swtag", "sat" }, new[] { $"{asset.ProgramData.AsSpan(2, asset.ProgramData.Length - 2) }{"\\regid.1986-12.com.adobe\\"}", "swidtag", "swid" } };
                        GetAdobeSerial(rstNewScan, asset, adobeRegKeySearch);
                    }
                    else
                    {
                        adobeRegKeySearch = new[] { new[] { $"{asset.AllUsersProfile.AsSpan(2, asset.AllUsersProfile.Length - 2) }{$"\\Adobe\\ISO-19770\\"}", "swtag", "sat" }, new[] { $"{asset.AllUsersProfile.AsSpan(2, asset.AllUsersProfile.Length - 2) }{"\\regid.1986-12.com.adobe\\"}", "swidtag", "swid" } };
                        GetAdobeSerial(rstNewScan, asset, adobeRegKeySearch);
                    }

                    rstNewScan = MakeDataDistinct(rstNewScan);
                    var cmpDs = new CompareDataSetsModel();
                    cmpDs.Section = section;
                    cmpDs.RstNewScan = rstNewScan;
                    cmpDs.RstOriginal = rstOriginal;
                    cmpDs.Table = "tblSerialnumber";
                    cmpDs.MyScanningAsset = asset;
                    cmpDs.SqlCon = oConn;
                    cmpDs.KeyColumns = new string[] { "AssetID", "Product" };
                    DatasetSynchronizer.CompareDataSets(cmpDs);
                    DataTableUpdater.UpdateTable(oDataAdapter, section, rstOriginal, oConn, false, null);
                }
                catch (Exception E)
                {
                    _scanningCore.HandleConnectionError(E, asset, section, oConn);
                }

                asset.UpdateLastScan(section, currentDbDateTime, oConn, _db);
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Finished Software license keys scan.");
            }
            finally
            {
                rstOriginal.Dispose();
                rstNewScan?.Dispose();
            }
        }
    }

    /// <summary>
    /// Remove rows without productid and productkey from the datatable if the same product is present with a productid or productkey
    /// </summary>
    /// <param name="dtNewScan">datatable</param>
    private static DataTable MakeDataDistinct(DataTable dtNewScan)
    {
        dtNewScan = dtNewScan.DefaultView.ToTable(true);
        var rowsWithSerial = dtNewScan.AsEnumerable().Where(
                sp => !string.IsNullOrEmpty(sp.Field<string>("ProductID")) || !string.IsNullOrEmpty(sp.Field<string>("ProductKey"))
            )
            .ToList();

        if (!rowsWithSerial.Any()) return dtNewScan;
        DataTable dtRowsWithSerial = rowsWithSerial.CopyToDataTable();

        foreach (DataRow dataRow in dtNewScan.Rows
            .Cast<DataRow>()
            .Where(x => string.IsNullOrWhiteSpace(x["ProductId"].ToString()) && string.IsNullOrWhiteSpace(x["ProductKey"].ToString()) &&
                dtRowsWithSerial.AsEnumerable().Any(s => s["Product"].ToString() == x["Product"].ToString())).ToList())
        {
            dtNewScan.Rows.Remove(dataRow);
            dtNewScan.AcceptChanges();
        }

        return dtNewScan;
    }

    /// <summary>
    /// Scan the software for the given asset.
    /// </summary>
    /// <param name="asset">Asset</param>
    /// <param name="section">Scan section</param>
    /// <param name="oConn">Given connection</param>
    public void CleanupAsset(IScanningAsset asset, string section, IDbConnection oConn)
    {
        if (asset.OkToScan(section))
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Starting Software scan.");
            var currentDbDateTime = _dateTimeService.GetDatabaseDateTime();

            ScanBasicSoftware(asset, oConn);

            asset.UpdateLastScan(section, currentDbDateTime, oConn, _db);

            if (asset.OkToScan("SOFTWAREMSSTOREAPPS"))
            {
                currentDbDateTime = _dateTimeService.GetDatabaseDateTime();
                ScanMsStoreApps(asset, oConn);
                asset.UpdateLastScan("SOFTWAREMSSTOREAPPS", currentDbDateTime, oConn, _db);
            }

            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Finished Software scan.");
        }
    }

    private void ScanBasicSoftware(IScanningAsset asset, IDbConnection oConn)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Starting basic Software scan.  ##");
        try
        {
            var listSoftware = new List<Software>();
            var hasDataForUniqueSoftwareList = new Hashtable();
            var foundInRegistry = false;

            ScanSoftwareFor64Bit(asset, hasDataForUniqueSoftwareList, ref listSoftware, ref foundInRegistry);
            ScanSoftwareFor32Bit(asset, hasDataForUniqueSoftwareList, ref listSoftware, ref foundInRegistry);
            ScanSoftwareForCurrentUser(asset, hasDataForUniqueSoftwareList, ref listSoftware, ref foundInRegistry);

            HandleInternetExplorerSoftware(asset, oConn, foundInRegistry, listSoftware);
            OverrideOfficeVersionIfNeeded(asset, listSoftware);
            OverrideSqlServerVersionIfNeeded(asset, listSoftware);

            using (var dbContext = new DbContextFactory().Create(oConn, 258, "ScanBasicSoftware", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
            {
                var result = HandleSoftware(listSoftware, asset, dbContext, software => !software.MsStore);

                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"{result.Added} software entries added to the database");
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"{result.Updated} software entries updated in the database");
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"{result.Deleted} software entries deleted from the database");
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, asset, e, "An error occurred when trying to scan the basic software.");
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Finished basic Software scan.  ##");
    }

    /// <summary>
    /// Decides whether the Internet Explorer software entry should be added.
    /// </summary>
    /// <param name="is10OrLater">Whether the scanning asset is Windows 10 or later.</param>
    /// <param name="ieFeatureInstalled">Whether the IE11 client feature is recorded as installed.</param>
    /// <param name="foundInRegistry">Whether Internet Explorer was found among the registry uninstall entries.</param>
    /// <param name="iePresent">Whether Internet Explorer is present on an asset older than Windows 10.</param>
    internal static bool ShouldScanInternetExplorer(bool is10OrLater, bool ieFeatureInstalled, bool foundInRegistry, bool iePresent)
    {
        if (!is10OrLater)
        {
            return iePresent || !foundInRegistry;
        }

        // Scanning asset is Windows 10 or later: the installed IE client feature is the evidence.
        return ieFeatureInstalled;
    }

    private void HandleInternetExplorerSoftware(IScanningAsset asset, IDbConnection dbConnection, bool foundInRegistry, ICollection<Software> listSoftware)
    {
        var ieFeatureInstalled = CheckIfIeInstalledAsFeature(asset, dbConnection);
        var iePresent = !asset.IsWindows10OrLater && FileVersionScanner.IsInternetExplorerPresent(asset);

        if (!ShouldScanInternetExplorer(asset.IsWindows10OrLater, ieFeatureInstalled, foundInRegistry, iePresent))
        {
            return;
        }

        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer";
            asset.WmiInfo.MboParamsString["sValueName"] = "Version";
            var mboResultKey = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
            string valueIeMajorOnly = string.Empty;
            try
            {
                valueIeMajorOnly = mboResultKey["sValue"].ToString();
                asset.WmiInfo.MboParamsString["sValueName"] = "svcVersion";
            }
            finally
            {
                mboResultKey?.Dispose();
            }

            mboResultKey = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
            string svcVersion = string.Empty;
            try
            {
                svcVersion = mboResultKey?["sValue"] != null ? mboResultKey["sValue"].ToString() : string.Empty;
            }
            catch
            {
                svcVersion = string.Empty;
            }
            finally
            {
                mboResultKey?.Dispose();
            }

            string resultMajorOnlyNotation;
            if (valueIeMajorOnly.StartsWith("9.10."))
            {
                resultMajorOnlyNotation = "10";
            }
            else if (valueIeMajorOnly.StartsWith("9.11."))
            {
                resultMajorOnlyNotation = "11";
            }
            else
            {
                resultMajorOnlyNotation = valueIeMajorOnly.Split('.')[0];
            }

            var s = new Software { AssetId = asset.AssetIdNumeric, InstallDate = null };

            s.SoftwareVersion = !string.IsNullOrEmpty(svcVersion)
                ? svcVersion.Left(100)
                : valueIeMajorOnly.Left(100);
            s.MSI = false;
            s.CurrentUser = false;
            s.MsStore = false;
            s.SoftwareUni = new SoftwareUni { SoftwareName = "Windows Internet Explorer " + resultMajorOnlyNotation, SoftwarePublisher = "Microsoft Corporation", OSType = 1 };
            listSoftware.Add(s);
        }
        catch
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No Internet Explorer on this asset");
        }
    }

    private static bool IsMicrosoftOffice(string softwareName)
    {
        return softwareName.Contains("Microsoft Office", StringComparison.OrdinalIgnoreCase) ||
               softwareName.Contains("Microsoft 365", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Override office version is needed to fix the fact that
    /// SOFTWARE\Microsoft\Office\ClickToRun\Configuration version is wrong for some office versions
    /// We compare that registry value with the MSO.DLL value gotten from the CIM_Datafile table
    /// If the MSO.DLL value is higher than the registry value we override the version with the MSO
    /// </summary>
    private void OverrideOfficeVersionIfNeeded(IScanningAsset asset, List<Software> listSoftware)
    {
        var hasOfficeInList = listSoftware.Any(software => !string.IsNullOrEmpty(software.SoftwareUni?.SoftwareName) && IsMicrosoftOffice(software.SoftwareUni.SoftwareName));
        if (!hasOfficeInList)
        {
            return;
        }

        try
        {
            string valueToReport = GetOfficeClickToRunVersion(asset);
            string highestVersion = GetHighestOfficeMsoVersion(asset);
            var softwareName = (string)null;

            var higestVersionOrDefault = MyStrings.GetHighestVersion(valueToReport, highestVersion);

            if (string.IsNullOrEmpty(higestVersionOrDefault))
            {
                return;
            }
            if (!Version.TryParse(higestVersionOrDefault, out var newHighestVersion))
            {
                return;
            }
            foreach (var software in listSoftware)
            {
                softwareName = software.SoftwareUni?.SoftwareName;
                if (string.IsNullOrEmpty(softwareName) || !IsMicrosoftOffice(softwareName))
                {
                    continue;
                }

                if (Version.TryParse(software.SoftwareVersion, out var existingVersion) &&
                    existingVersion >= newHighestVersion)
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset,
                        $"Keeping existing version for '{softwareName}': '{software.SoftwareVersion}' is >= '{higestVersionOrDefault}'");
                }
                else
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset,
                        $"Overriding version for '{softwareName}' from '{software.SoftwareVersion}' to '{higestVersionOrDefault}'");
                    software.SoftwareVersion = higestVersionOrDefault;
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, e, "Failed to override Office version. Skipping version override.");
        }
    }

    /// <summary>
    /// Override SQL Server version when the registry value is empty.
    /// When no registry Version can be read, derive the software version from the SQL Server build versions read over WMI.
    /// </summary>
    private void OverrideSqlServerVersionIfNeeded(IScanningAsset asset, List<Software> listSoftware)
    {
        var hasSqlServerInList = listSoftware.Any(software => string.IsNullOrEmpty(software.SoftwareVersion) &&
            !string.IsNullOrEmpty(software.SoftwareUni?.SoftwareName) &&
            SqlServerMajorVersionWithPatchRegex.IsMatch(software.SoftwareUni.SoftwareName));
        if (!hasSqlServerInList)
        {
            return;
        }

        try
        {
            var sqlServerVersions = _sqlServerWmiReader.GetSqlServerVersions(asset.WmiInfo.OmsWMI, asset.WmiInfo.Options);
            ApplySqlServerVersions(listSoftware, sqlServerVersions);
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, e, "Failed to override SQL Server version. Skipping version override.");
        }
    }

    internal static void ApplySqlServerVersions(List<Software> listSoftware, List<SqlServer> sqlServerVersions)
    {
        if (listSoftware == null || sqlServerVersions == null || sqlServerVersions.Count == 0)
        {
            return;
        }

        foreach (var software in listSoftware)
        {
            if (!string.IsNullOrEmpty(software.SoftwareVersion))
            {
                continue;
            }

            var softwareName = software.SoftwareUni?.SoftwareName;
            if (string.IsNullOrEmpty(softwareName))
            {
                continue;
            }

            var match = SqlServerMajorVersionWithPatchRegex.Match(softwareName);
            if (!match.Success)
            {
                continue;
            }

            var softwareVersion = GetLowestSqlServerBuildVersionByMajor(sqlServerVersions, match.Groups[1].Value);
            if (softwareVersion != null)
            {
                software.SoftwareVersion = softwareVersion;
            }
        }
    }

    /// <summary>
    /// Returns the lowest build version among the SQL Server entries that belong to the given major version (such as "2016" or "2008 R2").
    /// </summary>
    private static string GetLowestSqlServerBuildVersionByMajor(List<SqlServer> sqlServerVersions, string majorVersion)
    {
        string lowestVersionString = null;
        Version lowestVersion = null;

        foreach (var sqlServer in sqlServerVersions)
        {
            var versionString = sqlServer?.Version?.Trim();
            if (!string.IsNullOrEmpty(versionString) && IsSqlServerMajorVersion(versionString, majorVersion) && Version.TryParse(versionString, out var version))
            {
                if (lowestVersion == null || version < lowestVersion)
                {
                    lowestVersion = version;
                    lowestVersionString = versionString;
                }
            }
        }

        return lowestVersionString;
    }

    private static bool IsSqlServerMajorVersion(string buildVersion, string majorVersion)
    {
        var productVersion = SqlUtils.GetSqlServerVersion(buildVersion);
        return !string.IsNullOrEmpty(productVersion) && productVersion.StartsWith("SQL Server ") && string.Equals(productVersion.Substring(11), majorVersion, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Retrieves the Click-to-Run version of Microsoft Office from the registry.
    /// The VersionToReport value is typically found at SOFTWARE\Microsoft\Office\ClickToRun\Configuration.
    /// </summary>
    /// <param name="asset">The scanning asset containing WMI information for registry access.</param>
    /// <returns>The VersionToReport value from the registry, or null if not found or on error.</returns>
    private string GetOfficeClickToRunVersion(IScanningAsset asset)
    {
        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Office\ClickToRun\Configuration";
            asset.WmiInfo.MboParamsString["sValueName"] = "VersionToReport";
            var mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
            try
            {
                var result = mboResult?["sValue"]?.ToString();
                if (!string.IsNullOrEmpty(result))
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Office Click-to-Run VersionToReport found: " + result);
                }

                return result;
            }
            finally
            {
                mboResult?.Dispose();
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, e, "Failed to read Office Click-to-Run VersionToReport");
            return null;
        }
    }

    /// <summary>
    /// Retrieves the highest MSO.DLL version from Office MSI installation folders.
    /// Checks versions 16 (Office 2016-2024) and 15 (Office 2013) folders.
    /// On 64-bit machines, also checks the 32-bit installation folder.
    /// Example location "C$\Program Files (x86)\Common Files\Microsoft Shared\Office16\MSO.DLL"
    /// </summary>
    /// <param name="asset">The scanning asset containing installation path information.</param>
    /// <returns>The version string from the first MSO.DLL found, or null if not found.</returns>
    private string GetHighestOfficeMsoVersion(IScanningAsset asset)
    {
        var officeVersions = new[] { "16", "15" };
        string officePath;
        var programFileFolders = asset.Is64Bit
            ? new[] { asset.Programfiles, asset.ProgramfilesX86 }
            : new[] { asset.Programfiles };

        foreach (var officeVersion in officeVersions)
        {
            foreach (var programFileFolder in programFileFolders)
            {
                if (string.IsNullOrEmpty(programFileFolder))
                {
                    continue;
                }

                officePath = programFileFolder + "\\Common Files\\Microsoft Shared\\Office" + officeVersion + "\\MSO.DLL";
                var result = GetFileVersion(asset, officePath);
                if (string.IsNullOrEmpty(result))
                {
                    continue;
                }

                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Office MSI MSO.DLL version found at '" + officePath + "': " + result);
                return result;
            }
        }

        return null;
    }

    private static string EscapeWqlString(string value)
    {
        ArgumentNullException.ThrowIfNull(value, nameof(value));
        return value.Replace("\\", "\\\\").Replace("'", "\\'");
    }

    /// <summary>
    /// Returns the file version of a file via WMI.
    /// </summary>
    /// <param name="asset">The remote asset</param>
    /// <param name="fileName">Path of the file on the remote machine</param>
    /// <returns>Version string, or null on error</returns>
    private static string GetFileVersion(IScanningAsset asset, string fileName)
    {
        try
        {
            string escaped = EscapeWqlString(fileName);
            var wmiDisposer = new ManagementObjectDisposer();
            try
            {
                var enumerationOptions = ManagementObjectDisposer.DefaultEnumerationSettings;
                foreach (ManagementObject mo in wmiDisposer.Get("Select Version from CIM_DataFile Where Name = '" + escaped + "'", asset.WmiInfo.OmsWMI, enumerationOptions).OfType<ManagementObject>())
                {
                    return mo["Version"]?.ToString();
                }
            }
            finally
            {
                ((IDisposable)wmiDisposer).Dispose();
            }
        }
        catch
        { }

        return null;
    }

    /// <summary>
    /// Checks if Internet Explorer 11 is installed as a Windows optional feature.
    /// </summary>
    /// <param name="asset">The scanning asset containing information to query.</param>
    /// <param name="dbConnection">The database connection to use.</param>
    /// <returns>True if Internet Explorer 11 is installed as a feature, false otherwise.</returns>
    private bool CheckIfIeInstalledAsFeature(IScanningAsset asset, IDbConnection dbConnection)
    {
        using (var context = new DbContextFactory().Create(dbConnection, 629, "CheckIfIeInstalledAsFeature", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
        {
            return _featureRepository.GetByAssetIdAndFeatureName(asset.AssetIdNumeric, "Internet Explorer 11", context).Any();
        }
    }

    /// <summary>
    /// Handle a list software.
    /// </summary>
    /// <param name="softwareListToScan">The software list.</param>
    /// <param name="asset">The scanning asset</param>
    /// <returns>The handle software result object</returns>
    private HandleSoftwareResult HandleSoftware(List<Software> softwareListToScan, IScanningAsset asset, IDbContext dbContext, Func<Software, bool> filter)
    {
        NormalizeSoftwareNames(softwareListToScan);
        DateTime currentDatabaseDateTime = DateTimeServiceHelper.GetDatabaseDateTime();
        var currentWindowsSoftware = _softwareManager.GetWindowsSoftwareByAssetId(asset.AssetIdNumeric, dbContext);
        var entityComparer = new SoftwareComparer(true);
        var currentWindowsSoftwareListForComparison = filter == null ? currentWindowsSoftware.ToList() : currentWindowsSoftware.Where(filter).ToList();
        var currentWindowsSoftwareSetForComparison = currentWindowsSoftwareListForComparison.ToHashSet(entityComparer);
        var softwareListToAdd = new List<Software>();
        var softwareListToUpdate = new List<Software>();

        foreach (var softwareToScan in softwareListToScan)
        {
            if (string.IsNullOrWhiteSpace(softwareToScan.SoftwareUni.SoftwareName) || (softwareToScan.SoftwareUni.OSType != 0 && softwareToScan.SoftwareUni.OSType != 1))
            {
                continue;
            }

            try
            {
                _softwareUniManager.SetSoftwareUniId(softwareToScan, dbContext);
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, asset, e);
                continue;
            }

            softwareToScan.AssetId = asset.AssetIdNumeric;
            softwareToScan.LastChanged = currentDatabaseDateTime;

            currentWindowsSoftwareSetForComparison.TryGetValue(softwareToScan, out var existingSoftware);
            if (existingSoftware != null)
            {
                var (updatedSoftware, isUpdated) = UpdateSoftwareProperties(existingSoftware, softwareToScan);
                if (isUpdated)
                {
                    softwareListToUpdate.Add(updatedSoftware);
                }
                continue;
            }

            if (filter != null && currentWindowsSoftware.Any(s => entityComparer.Equals(s, softwareToScan)))
            {
                continue;
            }
            softwareListToAdd.Add(softwareToScan);
        }

        var softwareListToScanSet = softwareListToScan.ToHashSet(entityComparer);
        var softwareListToDelete = currentWindowsSoftwareSetForComparison.Where(s => !softwareListToScanSet.Contains(s)).ToList();

        _softwareManager.BulkDeleteAndSaveWindowsSoftware(softwareListToDelete, dbContext);
        _softwareManager.BulkInsertAndSaveWindowsSoftware(softwareListToAdd, dbContext);
        _softwareManager.BulkUpdateAndSaveWindowsSoftware(softwareListToUpdate, dbContext);

        AddToSoftwareHistory("SOFTWARE", asset, softwareListToAdd, softwareListToDelete);

        return new HandleSoftwareResult(softwareListToAdd.Count, softwareListToUpdate.Count, softwareListToDelete.Count);
    }

    /// <summary>
    /// Normalizes software names by replacing non-breaking spaces and trimming whitespace.
    /// Non-breaking spaces (U+00A0) after \t are not trimmed by standard Trim() methods.
    /// </summary>
    private void NormalizeSoftwareNames(List<Software> softwareList)
    {
        if (softwareList == null)
        {
            return;
        }

        foreach (var software in softwareList.Where(s => !string.IsNullOrWhiteSpace(s.SoftwareUni?.SoftwareName)))
        {
            // Replace non-breaking space (U+00A0) with regular space
            software.SoftwareUni.SoftwareName = software.SoftwareUni.SoftwareName.Replace('\u00A0', ' ');
            // Also trim any leading/trailing whitespace
            software.SoftwareUni.SoftwareName = software.SoftwareUni.SoftwareName.Trim();
        }
    }

    /// <summary>
    /// Create a software history object.
    /// </summary>
    /// <param name="action">The software history action.</param>
    /// <param name="software">The software object.</param>
    /// <returns>The software history object.</returns>
    private static SoftwareHistory GetSoftwareHistory(int action, Software software)
    {
        return new SoftwareHistory
        {
            Action = action,
            SoftwareVersion = software.SoftwareVersion,
            AssetId = software.AssetId,
            CurrentUser = software.CurrentUser,
            InstallDate = software.InstallDate,
            Is32Bit = software.Is32Bit,
            MSI = software.MSI,
            MsStore = software.MsStore,
            SoftwareId = software.SoftwareUniId
        };
    }

    /// <summary>
    /// Update properties in the existing software entity and return it.
    /// </summary>
    /// <param name="existingSoftware">The existing software entity.</param>
    /// <param name="softwareFromScan">The new software entity from the scan process.</param>
    /// <returns>The updated software entity.</returns>
    private static (Software UpdatedSoftware, bool IsUpdated) UpdateSoftwareProperties(Software existingSoftware, Software softwareFromScan)
    {
        var isUpdated = false;
        if (existingSoftware.HasPropertyChanged<int>(softwareFromScan, nameof(existingSoftware.SoftwareUniId)))
        {
            existingSoftware.SoftwareUniId = softwareFromScan.SoftwareUniId;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<string>(softwareFromScan, nameof(existingSoftware.SoftwareVersion)))
        {
            existingSoftware.SoftwareVersion = softwareFromScan.SoftwareVersion;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<string>(softwareFromScan, nameof(existingSoftware.InstallLocation)))
        {
            existingSoftware.InstallLocation = softwareFromScan.InstallLocation;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<bool>(softwareFromScan, nameof(existingSoftware.MsStore)))
        {
            existingSoftware.MsStore = softwareFromScan.MsStore;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<DateTime?>(softwareFromScan, nameof(existingSoftware.InstallDate)))
        {
            existingSoftware.SetInstallDate(softwareFromScan.InstallDate);
            isUpdated = true;
        }
        if (existingSoftware.HasPropertyChanged<long?>(softwareFromScan, nameof(existingSoftware.CatalogSoftwareId)))
        {
            existingSoftware.CatalogSoftwareId = softwareFromScan.CatalogSoftwareId;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<bool?>(softwareFromScan, nameof(existingSoftware.Is32Bit)))
        {
            existingSoftware.Is32Bit = softwareFromScan.Is32Bit;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<bool?>(softwareFromScan, nameof(existingSoftware.CurrentUser)))
        {
            existingSoftware.CurrentUser = softwareFromScan.CurrentUser;
            isUpdated = true;
        }

        if (existingSoftware.HasPropertyChanged<bool?>(softwareFromScan, nameof(existingSoftware.MSI)))
        {
            existingSoftware.MSI = softwareFromScan.MSI;
            isUpdated = true;
        }

        if (isUpdated)
        {
            existingSoftware.LastChanged = softwareFromScan.LastChanged;
        }

        return (existingSoftware, isUpdated);
    }

    /// <summary>
    /// Adds an entry to the software history action.
    /// </summary>
    /// <param name="scanSection">The scan section.</param>
    /// <param name="asset">The scanning asset.</param>
    /// <param name="addedSoftware">The list of added software.</param>
    /// <param name="deletedSoftware">The list of deleted software.</param>
    private static void AddToSoftwareHistory(string scanSection, IScanningAsset asset, IEnumerable<Software> addedSoftware, IEnumerable<Software> deletedSoftware)
    {
        if (IsSectionDue(scanSection, asset) || !ShouldTrackChanges(scanSection, asset))
        {
            return;
        }

        var softwareToHistory = new List<SoftwareHistory>();
        softwareToHistory.AddRange(addedSoftware.Select(software => GetSoftwareHistory(1, software)));
        softwareToHistory.AddRange(deletedSoftware.Select(software => GetSoftwareHistory(2, software)));

        HistoryTracker.SaveSoftwareHistory(softwareToHistory.OrderBy(sh => sh.SoftwareId).ThenByDescending(sh => sh.Action).ToList());
    }

    /// <summary>
    /// Verify whether the scan section has no recorded previous scan for the asset.
    /// </summary>
    /// <param name="scanSection">The scan section.</param>
    /// <param name="asset">The scanning asset.</param>
    /// <returns>True or False.</returns>
    public static bool IsSectionDue(string scanSection, IScanningAsset asset)
    {
        try
        {
            return asset.SectionLastScannedTimes == null ||
                   !asset.TblWaitTime.TryGetValue(scanSection, out var scannedItemInterval) || !asset.SectionLastScannedTimes.ContainsKey(scannedItemInterval.Id);
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Verify if the trackchanges bit is configured on or off for the scan section.
    /// </summary>
    /// <param name="scanSection">The scan section.</param>
    /// <param name="asset">The scanning asset.</param>
    /// <returns>True or False.</returns>
    public static bool ShouldTrackChanges(string scanSection, IScanningAsset asset)
    {
        var trackChangesConfigured = false;
        if (asset.TblWaitTime.TryGetValue(scanSection, out var scannedItemInterval))
        {
            trackChangesConfigured = scannedItemInterval.Trackchanges.GetValueOrDefault();
        }

        return trackChangesConfigured;
    }

    /// <summary>
    /// Scans for software from the windows store.
    /// </summary>
    /// <param name="asset">The scanning asset</param>
    /// <param name="oConn">The open connection</param>
    private void ScanMsStoreApps(IScanningAsset asset, IDbConnection oConn)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Starting MsStore Apps scan.  ##");
        if (asset.PortScanner?.CheckOpenPortTcp(135) == false || !asset.WmiInfo.OmsWMI.IsWmiResponsive())
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, asset, "WMI not reachable, skipping MsStore Apps scan");
            return;
        }

        MsStoreScanOutcome outcome;
        try
        {
            outcome = _msStoreScanningManager.ScanMsStoreApps(
                asset.WmiInfo.OmsWMI,
                asset.WmiInfo.Options,
                asset.LoggedOnUserSID,
                m => Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, m));
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, asset, ex);
            return;
        }

        try
        {
            ProcessMsStoreScanOutcome(asset, outcome, oConn);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, asset, ex);
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Finished MsStore Apps scan.  ##");
    }

    /// <summary>
    /// Persists an observed MsStore scan outcome. When the scan observed installs it is
    /// upserted into tblSoftware (new apps added, existing entries updated, MsStore flags set);
    /// an explicit NoMsStoreApps outcome removes the MSStore rows whose package is no longer installed.
    /// Any other outcome is a no-op so previously recorded entries are kept.
    /// </summary>
    internal void ProcessMsStoreScanOutcome(IScanningAsset asset, MsStoreScanOutcome outcome, IDbConnection oConn)
    {
        IScanningAsset asset1 = asset;
        List<MsStoreScanResult> results = outcome.Results;
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset1, $"{results.Count} MsStore Apps found during scanning.");

        if (outcome.Status == MsStoreScanStatus.NoMsStoreApps)
        {
            RemoveUninstalledMsStoreApps(asset1, oConn);
            return;
        }

        if (outcome.Status != MsStoreScanStatus.Observed)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset1, $"MsStore Apps scan status {outcome.Status}, existing MSStore software entries are kept.");
            return;
        }

        using (var dbContext = new DbContextFactory().Create(oConn, 910, "SaveMsStoreScanOutcome", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
        {
            var softwareListToScan = results
                .Select(result => _softwareManager.MapMsStoreScanResultToSoftware(result, asset1.AssetIdNumeric, dbContext))
                .ToList();

            var result = HandleSoftware(softwareListToScan, asset1, dbContext, software => software.MsStore);

            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset1, $"{result.Added} MSStore software entries added to the database");
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset1, $"{result.Updated} MSStore software entries updated in the database");
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset1, $"{result.Deleted} MSStore software entries deleted from the database");
        }
    }

    /// <summary>
    /// Removes MsStore software entries whose app package is reported as uninstalled by the
    /// package registry check on the asset.
    /// </summary>
    /// <param name="asset">The scanning asset.</param>
    /// <param name="dbConnection">The connection for database access.</param>
    private void RemoveUninstalledMsStoreApps(IScanningAsset asset, IDbConnection dbConnection)
    {
        List<Software> msStoreSoftwareList;
        List<(Software Software, string PackageDirName)> candidates;
        using (var readContext = new DbContextFactory().Create(dbConnection, 923, "RemoveUninstalledMsStoreApps", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
        {
            candidates = _softwareManager.GetWindowsSoftwareByAssetId(asset.AssetIdNumeric, readContext)
                .Where(software => software.MsStore)
                .Select(software => (Software: software, PackageDirName: GetWindowsAppsPackageName(software.InstallLocation)))
                .Where(entry => entry.PackageDirName != null)
                .ToList();
        }

        if (!candidates.Any())
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No MSStore software entries to check against the package registry.");
            return;
        }

        var packageStates = _msStoreScanningManager.GetPackageStates(
            asset.WmiInfo?.OmsWMI, asset.WmiInfo?.Options, candidates.Select(entry => entry.PackageDirName).Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
            m => Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, m));

        if (packageStates == null)
        {
            return;
        }

        msStoreSoftwareList = candidates
            .Where(entry => packageStates.TryGetValue(entry.PackageDirName, out var state) && state == MsStorePackageState.Uninstalled)
            .Select(entry => entry.Software)
            .ToList();

        if (!msStoreSoftwareList.Any())
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No MSStore software entries to delete.");
            return;
        }

        using (var dbContext = new DbContextFactory().Create(dbConnection, 954, "RemoveUninstalledMsStoreApps", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
        {
            _softwareManager.BulkDeleteAndSaveWindowsSoftware(msStoreSoftwareList, dbContext);
        }

        AddToSoftwareHistory("SOFTWARE", asset, new List<Software>(), msStoreSoftwareList);
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"{msStoreSoftwareList.Count} MSStore software entries deleted from the database because no version of their app is installed");
    }

    /// <summary>
    /// Extracts the package directory name from a WindowsApps install location
    /// (for example C:\Program Files\WindowsApps\Microsoft.Msn.Weather_8.0.9.0_x64__8wekyb3d8bbwe), or null when no Store package dir can be derived.
    /// </summary>
    internal static string GetWindowsAppsPackageName(string installLocation)
    {
        if (string.IsNullOrWhiteSpace(installLocation))
        {
            return null;
        }

        var segments = installLocation.Trim().Split('\\', StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length < 2 || !segments[segments.Length - 2].Equals("WindowsApps", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var candidate = segments[segments.Length - 1];
        return StorePackageDirNameRegex.IsMatch(candidate) ? candidate : null;
    }

    /// <summary>
    /// Scanning software for 64bit
    /// </summary>
    /// <param name="asset">The scanning asset</param>
    /// <param name="hasDataForUniqueSoftwareList">Uniqueness reference list</param>
    /// <param name="listSoftware">The software list to be updated</param>
    private static void ScanSoftwareFor64Bit(IScanningAsset asset, Hashtable hasDataForUniqueSoftwareList, ref List<Software> listSoftware, ref bool foundInRegistry)
    {
        if (!asset.Is64Bit)
        {
            return;
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Starting 64 bit software scan.  ##");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        listSoftware.AddRange(ScanSoftwareKey(RegHive.HkeyLocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", asset, hasDataForUniqueSoftwareList, ref foundInRegistry, false, true));
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Finished 64 bit software scan.  ##");
    }

    /// <summary>
    /// Scanning software for 32bit
    /// </summary>
    /// <param name="asset">The scanning asset</param>
    /// <param name="hasDataForUniqueSoftwareList">Uniqueness reference list</param>
    /// <param name="listSoftware">The software list to be updated</param>
    private static void ScanSoftwareFor32Bit(IScanningAsset asset, Hashtable hasDataForUniqueSoftwareList, ref List<Software> listSoftware, ref bool foundInRegistry)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Starting 32 bit software scan.  ##");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        listSoftware.AddRange(ScanSoftwareKey(RegHive.HkeyLocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Uninstall", asset, hasDataForUniqueSoftwareList, ref foundInRegistry, false, false));
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Finished 32 bit software scan.  ##");
    }

    /// <summary>
    /// Scanning CurrentUser software
    /// </summary>
    /// <param name="asset">The scanning asset</param>
    /// <param name="hasDataForUniqueSoftwareList">Uniqueness reference list</param>
    /// <param name="listSoftware">The software list to be updated</param>
    private static void ScanSoftwareForCurrentUser(IScanningAsset asset, Hashtable hasDataForUniqueSoftwareList, ref List<Software> listSoftware, ref bool foundInRegistry)
    {
        if (string.IsNullOrEmpty(asset.LoggedOnUserSID))
        {
            return;
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Starting CurrentUser software scan.  ##");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        listSoftware.AddRange(ScanSoftwareKey(RegHive.HkeyUsers, asset.LoggedOnUserSID + @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", asset, hasDataForUniqueSoftwareList, ref foundInRegistry, true, null));
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "####################################################################################################################");
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "##  Finished CurrentUser software scan.  ##");
    }

    /// <summary>
    /// Gets the serial numbers from the registry
    /// </summary>
    /// <param name="id">The product name used when no product name is found in the registry</param>
    /// <param name="keyName">The registry key of the serial number</param>
    /// <param name="valueName">The Name of the registry Value</param>
    /// <param name="registryType">The type of the registry data</param>
    /// <param name="variations">Whether the value name has numeric variations</param>
    /// <param name="sqlDataTable">The resultset where the serial wil be added</param>
    /// <param name="asset">The asset where you're scanning</param>
    private static void HandleSoftwareSerials(string id, string keyName, string valueName, int registryType, bool variations, DataTable sqlDataTable, IScanningAsset asset)
    {
        var mboResult = default(ManagementBaseObject);
        bool dataAvailable = false;
        string prodid = string.Empty;
        string productIdSuffix = string.Empty;
        byte[] binaryValue = null;

        try
        {
            switch (registryType)
            {
                case 1:
                    {
                        //We need to find more numeric subvalues
                        if (variations)
                        {
                            {
                                asset.WmiInfo.MboParamsEnumValues["hDefKey"] = RegHive.HkeyLocalMachine;
                                asset.WmiInfo.MboParamsEnumValues["sSubKeyName"] = keyName;
                                ManagementBaseObject mboResultEnum = asset.WmiInfo.InvokeRegistryMethod("EnumValues", asset.WmiInfo.MboParamsEnumValues, s_invokeOptions);
                                string[] pid = null;
                                try
                                {
                                    if ((mboResultEnum != null))
                                    {
                                        pid = (string[])mboResultEnum.Properties["sNames"].Value;
                                    }
                                }
                                finally
                                {
                                    mboResultEnum?.Dispose();
                                }

                                if (pid != null)
                                {
                                    var productIdReg = Array.Find(pid, p => p.StartsWith(valueName, StringComparison.CurrentCultureIgnoreCase));
                                    if (productIdReg != null)
                                    {
                                        productIdSuffix = productIdReg.Substring(valueName.Length);
                                    }
                                }
                            }
                        }

                        // First we will read the binary value from the registry
                        {
                            asset.WmiInfo.MboParamsBIN["hDefKey"] = RegHive.HkeyLocalMachine;
                            asset.WmiInfo.MboParamsBIN["sSubKeyName"] = keyName;
                            if (asset.Is64Bit && keyName.ToLowerInvariant() == "software\\microsoft\\windows nt\\currentversion")
                            {
                                asset.WmiInfo.MboParamsBIN["sValueName"] = valueName;
                            }
                            else
                            {
                                asset.WmiInfo.MboParamsBIN["sValueName"] = (valueName + productIdSuffix);
                            }

                            mboResult = asset.WmiInfo.InvokeRegistryMethod("GetBinaryValue", asset.WmiInfo.MboParamsBIN, s_invokeOptions);
                            if (mboResult?["uValue"] != null)
                            {
                                dataAvailable = true;
                                binaryValue = (byte[])mboResult["uValue"];
                            }
                        }

                        break;
                    }

                case 3:
                case 2:
                    {
                        asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
                        asset.WmiInfo.MboParamsString["sSubKeyName"] = keyName;
                        asset.WmiInfo.MboParamsString["sValueName"] = valueName;
                        mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                        if (mboResult?["sValue"] != null)
                        {
                            if (mboResult["sValue"].ToString() != string.Empty)
                            {
                                dataAvailable = true;
                            }
                        }
                        else
                        {
                            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"Could not get the StringKey / Value: {asset.WmiInfo.MboParamsString["sSubKeyName"]} // {asset.WmiInfo.MboParamsString["sValueName"]} from the Registry");
                        }

                        break;
                    }
            }

            if (!dataAvailable)
            {
                return;
            }

            {
                var product = id;
                if ((registryType == 1))
                {
                    asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
                    asset.WmiInfo.MboParamsString["sSubKeyName"] = keyName;
                    asset.WmiInfo.MboParamsString["sValueName"] = "Productname";
                    mboResult?.Dispose();
                    mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                    if (mboResult?["sValue"] != null)
                    {
                        if (mboResult["sValue"].ToString() != string.Empty)
                        {
                            product = mboResult["sValue"].ToString();
                        }
                    }
                    else
                    {
                        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"Could not get the StringKey / Value: {asset.WmiInfo.MboParamsString["sSubKeyName"]} // {asset.WmiInfo.MboParamsString["sValueName"]} from the Registry");
                    }

                    asset.WmiInfo.MboParamsString["sValueName"] = "productid" + productIdSuffix;
                    mboResult?.Dispose();
                    mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                    if (mboResult?["sValue"] != null)
                    {
                        prodid = mboResult["sValue"].ToString();
                    }
                }
                else
                {
                    prodid = string.Empty;
                }

                string productKey = string.Empty;
                switch (registryType)
                {
                    case 1:
                        {
                            productKey = DecodeProductId(binaryValue, 52);
                            break;
                        }

                    case 2:
                        {
                            if (mboResult != null)
                            {
                                productKey = DecodeProductKey(mboResult["sValue"].ToString());
                            }

                            break;
                        }

                    case 3:
                        {
                            if (mboResult != null)
                            {
                                productKey = mboResult["sValue"].ToString().Trim();
                            }

                            break;
                        }
                }

                var rowOffice = sqlDataTable.NewRow();
                rowOffice["AssetID"] = asset.AssetID;
                rowOffice["product"] = product.Left(400);
                rowOffice["productid"] = prodid.Left(100);
                rowOffice["productKey"] = productKey.Left(100);

                sqlDataTable.Rows.Add(rowOffice);
            }
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error getting serial during software scanning");
        }
        finally
        {
            mboResult?.Dispose();
        }
    }

    /// <summary>
    /// Look for all office entries in given registry key and save the serial numbers
    /// </summary>
    /// <param name="sqlDataTable">Datatable</param>
    /// <param name="asset">Given asset to scan</param>
    /// <param name="keyName">The key of the the office registry value to scan</param>
    private static void GetOfficeSerial(DataTable sqlDataTable, IScanningAsset asset, string keyName)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "GetOfficeSerial for " + keyName);
        // First get all the office versions
        try
        {
            asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = keyName;
            string[] versionKeys = (string[])asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, s_invokeOptions).Properties["sNames"].Value;
            ScanOfficeVersionKeys(sqlDataTable, asset, keyName, versionKeys);
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error getting office serial during software scanning");
        }
    }

    private static void ScanOfficeVersionKeys(DataTable sqlDataTable, IScanningAsset asset, string keyName, string[] versionKeys)
    {
        if (versionKeys == null)
        {
            return;
        }

        string[] registrationKeys = null;
        foreach (string versionKey in versionKeys)
        {
            if (IsOfficeVersionUnsupported(asset, keyName, versionKey))
            {
                continue;
            }

            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Handling Office version: " + keyName + @"\" + versionKey);
            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = keyName + @"\" + versionKey;
            ManagementBaseObject mboResult = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, s_invokeOptions);

            // Then get all the registrations
            try
            {
                if (mboResult != null)
                {
                    registrationKeys = (string[])mboResult.Properties["sNames"].Value;
                }
            }
            finally
            {
                mboResult?.Dispose();
            }

            if (registrationKeys != null)
            {
                ScanOfficeKeysFromVersionKey(sqlDataTable, asset, keyName, registrationKeys, versionKey);
                if (versionKey == "15.0")
                {
                    asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
                    asset.WmiInfo.MboParamsString["sSubKeyName"] = keyName + @"\" + versionKey + @"\ClickToRun\Scenario\INSTALL";
                    asset.WmiInfo.MboParamsString["sValueName"] = "ProductKeys";
                    mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                    var productKey = string.Empty;
                    try
                    {
                        if (mboResult?["sValue"] == null)
                        {
                            continue;
                        }

                        productKey = mboResult["sValue"].ToString();
                    }
                    finally
                    {
                        mboResult?.Dispose();
                    }

                    var rowOffice = sqlDataTable.NewRow();
                    rowOffice["AssetID"] = asset.AssetID;
                    rowOffice["product"] = "Microsoft Office 2013 Home - Business retail";
                    rowOffice["productid"] = string.Empty;
                    rowOffice["productKey"] = productKey.Left(100);
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Adding Office: 2013 retail, " + productKey.Left(4) + "..");
                    sqlDataTable.Rows.Add(rowOffice);
                }
            }
            else
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No contents in Office version " + keyName + @"\" + versionKey);
            }
        }
    }

    private static void ScanOfficeKeysFromVersionKey(DataTable sqlDataTable, IScanningAsset asset, string keyName, string[] versionKeys, string versionKey)
    {
        foreach (string registrationKey1 in versionKeys.Where(i => i.Equals("registration", StringComparison.InvariantCultureIgnoreCase)))
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"Handling Office registration: {keyName}\\{versionKey}\\{registrationKey1}");
            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = $"{keyName}\\{versionKey}\\{registrationKey1}";
            ManagementBaseObject mboResult = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, s_invokeOptions);
            try
            {
                var registrationKeys = (string[])mboResult.Properties["sNames"].Value;
                if (registrationKeys == null)
                {
                    continue;
                }

                ScanOfficeKeysFromRegistrationKey(sqlDataTable, asset, keyName, versionKey, registrationKeys, registrationKey1);
            }
            finally
            {
                mboResult?.Dispose();
            }
        }
    }

    private static void ScanOfficeKeysFromRegistrationKey(DataTable sqlDataTable, IScanningAsset asset, string keyName, string versionKey, string[] registrationKeys, string registrationKey1)
    {
        foreach (string registrationKey2 in registrationKeys.Where(i => i.StartsWith('{') && i.EndsWith('}')))
        {
            // First we will read the registry value
            asset.WmiInfo.MboParamsBIN["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsBIN["sSubKeyName"] = $"{keyName}\\{versionKey}\\{registrationKey1}\\{registrationKey2}";
            asset.WmiInfo.MboParamsBIN["sValueName"] = "DigitalProductID";
            ManagementBaseObject mboResult = asset.WmiInfo.InvokeRegistryMethod("GetBinaryValue", asset.WmiInfo.MboParamsBIN, s_invokeOptions);
            byte[] regValue = null;
            try
            {
                if (mboResult["uValue"] != null)
                {
                    regValue = (byte[])mboResult["uValue"];
                }
            }
            finally
            {
                mboResult?.Dispose();
            }

            // Now we will try to determine the name of the Product
            string gotProductName = ReadOfficeProductName(versionKey, registrationKey2);
            gotProductName = ReadOfficeProductNameFromRegistry(asset, keyName, versionKey, registrationKey1, gotProductName, registrationKey2);
            asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = $"{keyName}\\{versionKey}\\{registrationKey1}\\{registrationKey2}";
            asset.WmiInfo.MboParamsString["sValueName"] = "productid";
            mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
            var productId = string.Empty;
            try
            {
                if (mboResult?["sValue"] != null)
                {
                    productId = mboResult["sValue"].ToString();
                }
                else
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"Could not get productid from {keyName}\\{versionKey}\\{registrationKey1}\\{registrationKey2}");
                }
            }
            finally
            {
                mboResult?.Dispose();
            }

            string productKey = DecodeOfficeProductKey(versionKey, regValue);
            DataRow row = sqlDataTable.NewRow();
            row["AssetID"] = asset.AssetID;
            row["product"] = gotProductName.Left(400);
            row["productid"] = productId.Left(100);
            row["productKey"] = productKey.Left(100);
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, $"Adding Office: {gotProductName}, {productId}, {productKey.Left(4)}..");
            sqlDataTable.Rows.Add(row);
        }
    }

    private static string ReadOfficeProductNameFromRegistry(IScanningAsset asset, string keyName, string versionKey, string registrationKey1, string gotProductName, string registrationKey2)
    {
        if (!string.IsNullOrEmpty(gotProductName))
        {
            return gotProductName;
        }

        asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
        asset.WmiInfo.MboParamsString["sSubKeyName"] = $"{keyName}\\{versionKey}\\{registrationKey1}\\{registrationKey2}";
        asset.WmiInfo.MboParamsString["sValueName"] = "Productname";
        ManagementBaseObject mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);

        try
        {
            gotProductName = ReadRegistryStringValue(mboResult, gotProductName);
        }
        finally
        {
            mboResult?.Dispose();
        }

        if (gotProductName == string.Empty)
        {
            asset.WmiInfo.MboParamsString["sValueName"] = "ConvertToEdition";
            mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);

            try
            {
                gotProductName = ReadRegistryStringValue(mboResult, gotProductName);
            }
            finally
            {
                mboResult?.Dispose();
            }
        }

        if (gotProductName == string.Empty)
        {
            asset.WmiInfo.MboParamsString["sValueName"] = "ProductNameNonQualified";
            mboResult = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);

            try
            {
                gotProductName = ReadRegistryStringValue(mboResult, gotProductName);
            }
            finally
            {
                mboResult?.Dispose();
            }
        }

        // Fallback value for OEM installations, where Productname is not supplied in the registry
        if (gotProductName == string.Empty)
        {
            gotProductName = "Microsoft Office " + versionKey;
        }

        return gotProductName;
    }

    private static string ReadRegistryStringValue(ManagementBaseObject mboResult, string gotProductName)
    {
        if (mboResult["sValue"] != null)
        {
            gotProductName = mboResult["sValue"].ToString();
        }

        return gotProductName;
    }

    private static string DecodeOfficeProductKey(string versionKey, byte[] regValue)
    {
        string decodedProductKey;
        switch (versionKey)
        {
            case "14.0":
            case "15.0":
            case "16.0":
                {
                    decodedProductKey = DecodeProductId(regValue, 808);
                    break;
                }

            default:
                {
                    decodedProductKey = DecodeProductId(regValue, 52);
                    break;
                }
        }

        return decodedProductKey;
    }

    private static bool IsOfficeVersionUnsupported(IScanningAsset asset, string keyName, string versionKey)
    {
        if (SupportedOfficeVersions.Contains(versionKey))
        {
            return false;
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Skipping unsupported Office version: " + keyName + @"\" + versionKey);
        return true;
    }

    /// <summary>
    /// Get the Adobe serial from the regid.1986-12.com.adobe or
    /// Adobe/ISO-19770 directory.
    /// </summary>
    /// <param name="sqlDataTable">Datatable</param>
    /// <param name="asset">Given asset to scan</param>
    private static void GetAdobeSerial(DataTable sqlDataTable, IScanningAsset asset, string[][] adobeRegKeySearch)
    {
        var tmpInt = -1;
        var useHttp = true;

        var netConnection = new FolderConnecter();

        try
        {
            useHttp = IsAdobeAtAssetWithPath(asset, adobeRegKeySearch, useHttp);

            if (useHttp)
            {
                return;
            }

            tmpInt = netConnection.Connect(asset);
            if (tmpInt != 0)
            {
                return;
            }

            ScanAdobeSerialForCollection(sqlDataTable, asset, adobeRegKeySearch);
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error getting adobe serial from file during software scanning");
        }
        finally
        {
            if (tmpInt == 0)
            {
                netConnection.Dispose(@"\\" + asset.ScanDestination + @"\" + asset.SystemDrive + @"$");
            }
        }
    }

    private static void ScanAdobeSerialForCollection(DataTable sqlDataTable, IScanningAsset asset, string[][] adobeRegKeySearch)
    {
        foreach (string[] directoryAndFile in adobeRegKeySearch)
        {
            try
            {
                string fileExtension = "*." + directoryAndFile[1];
                string xPath = directoryAndFile[2];
                string fullPath = $@"\\{asset.ScanDestination}\{asset.SystemDrive}${directoryAndFile[0]}";

                if (!Directory.Exists(fullPath))
                {
                    continue;
                }

                foreach (string file in Directory.GetFiles(fullPath, fileExtension))
                {
                    string contents = File.ReadAllText(file);

                    var xmlDoc = new XmlDocument { XmlResolver = null };

                    DataRow row = sqlDataTable.NewRow();
                    try
                    {
                        string strReplacements = RemoveAdobeFileInvalidChars(contents);
                        strReplacements = MyStrings.Replace(strReplacements, "<?xml version=\"1.0\"?>", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");

                        var tmpSettings = new XmlReaderSettings { CheckCharacters = false };
                        xmlDoc.Load(XmlReader.Create(new StringReader(strReplacements), tmpSettings));
                        row["assetid"] = asset.AssetID;
                        row["productid"] = string.Empty;
                        XmlNodeList productTitleNodeList = xmlDoc.GetElementsByTagName(xPath + ":product_title");
                        XmlNodeList serialNumberNodeList = xmlDoc.GetElementsByTagName(xPath + ":serial_number");

                        if (productTitleNodeList.Count > 0 && serialNumberNodeList.Count > 0)
                        {
                            row["product"] = productTitleNodeList[0].InnerText.Trim().Left(400);
                            row["productKey"] = DecodeProductKey(serialNumberNodeList[0].InnerText.Trim()).Left(100);
                            sqlDataTable.Rows.Add(row);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(asset, ex, "Error reading Adobe file");
                        //dont add this row
                    }
                }
            }
            catch
            {
            }
        }
    }

    private static bool IsAdobeAtAssetWithPath(IScanningAsset asset, string[][] adobeRegKeySearch, bool useHttp)
    {
        foreach (string[] directoryAndFile in adobeRegKeySearch)
        {
            string escapedPath = EscapeWqlString(FileVersionScanner.ExpandPathVariables(directoryAndFile[0], asset));
            var wmiDisposer = new ManagementObjectDisposer();
            try
            {
                var enumerationOptions = ManagementObjectDisposer.DefaultEnumerationSettings;
                var result = wmiDisposer
                    .Get($"Select Name from CIM_Datafile Where Drive = '{asset.SystemDrive}:' and Path = '{escapedPath}' and Extension='{directoryAndFile[1]}' ", asset.WmiInfo.OmsWMI, enumerationOptions)
                    .Cast<ManagementObject>().Any();

                if (!result)
                {
                    continue;
                }

                useHttp = false;
            }
            finally
            {
                ((IDisposable)wmiDisposer).Dispose();
            }

            break;
        }

        return useHttp;
    }

    public HandleSoftwareResult HandlePushSoftware(IScanningAsset asset, IReadOnlyCollection<PushScanningSoftware> pushScanningSoftwareList, IDbConnection oConn)
    {
        var currentDatabaseDateTime = _dateTimeService.GetDatabaseDateTime();

        Software MapSoftware(PushScanningSoftware pushScan)
        {
            var softwareToScan = new Software { AssetId = asset.AssetIdNumeric };
            softwareToScan.SoftwareUni = new SoftwareUni
            {
                Added = currentDatabaseDateTime,
                SoftwareName = pushScan.SoftwareName,
                SoftwarePublisher = pushScan.SoftwarePublisher,
                OSType = 1,
                ApplicationId = null,
                Approved = 0
            };

            softwareToScan.InstallDate = pushScan.InstallDate > SqlDateTime.MinValue.Value ? pushScan.InstallDate : null;
            softwareToScan.InstallLocation = pushScan.InstallLocation;
            softwareToScan.SoftwareVersion = pushScan.SoftwareVersion;
            softwareToScan.MSI = pushScan.MSI;
            softwareToScan.MsStore = pushScan.MsStore;
            softwareToScan.CurrentUser = pushScan.CurrentUser;
            softwareToScan.Is32Bit = pushScan.Is32Bit;

            return softwareToScan;
        }

        if (ConfigurationReader.GetIntSetting("ValidateSoftwareIsInstalled", 1, null) == 1)
        {
            var validatedPushScanningSoftwareList = pushScanningSoftwareList.Where(ps => !ps.IsOrphaned).ToList();
            var droppedCount = pushScanningSoftwareList.Count - validatedPushScanningSoftwareList.Count;
            if (droppedCount > 0)
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Info, asset, $"Discarded {droppedCount} orphaned push software entries flagged by the agent (of {pushScanningSoftwareList.Count})");
            }

            pushScanningSoftwareList = validatedPushScanningSoftwareList;
        }

        var softwareListToScan = pushScanningSoftwareList.Select(MapSoftware).ToList();
        var loggedOnNoSidOnlyScan = asset.LoggedOnUserSID != null && asset.LoggedOnUserSID == string.Empty;
        var scanContainsOnlyNonStoreSoftware = softwareListToScan.TrueForAll(s => !s.MsStore);

        Func<Software, bool> filter = null;
        if (loggedOnNoSidOnlyScan && scanContainsOnlyNonStoreSoftware)
        {
            filter = s => !s.CurrentUser.GetValueOrDefault() && !s.MsStore;
        }
        else if (scanContainsOnlyNonStoreSoftware)
        {
            filter = s => !s.MsStore;
        }
        else if (loggedOnNoSidOnlyScan)
        {
            filter = s => !s.CurrentUser.GetValueOrDefault();
        }

        using (var dbContext = new DbContextFactory().Create(oConn, 1594, "SavePushScanningSoftware", @"C:\Users\circleci\project\Service\SoftwareScanning\SoftwareScanning.cs"))
        {
            return HandleSoftware(softwareListToScan, asset, dbContext, filter);
        }
    }

    public static string RemoveAdobeFileInvalidChars(string asString)
    {
        for (int i = 0; i <= 31; i++)
        {
            if (i != 9 && i != 10 && i != 13)
                asString = asString.Replace(((char)i).ToString(CultureInfo.InvariantCulture), string.Empty);
        }

        asString = asString.Replace(((char)0xFFFF).ToString(CultureInfo.InvariantCulture), string.Empty);
        return asString;
    }

    /// <summary>
    /// Look for all sqlserver entries in given registry key and save the serial numbers
    /// </summary>
    /// <param name="dtTemp">Datatable</param>
    /// <param name="asset">Given asset to scan</param>
    /// <param name="keyName">The key of the the sqlserver registry value to scan</param>
    private static void GetSqlServerSerial(DataTable dtTemp, IScanningAsset asset, string keyName)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "GetSqlServerSerial for " + keyName);
        ManagementBaseObject mboResult2;
        IEnumerable<string> versionKeys = null;
        mboResult2 = null;

        var dicSqlVersionPath = new Dictionary<string, string>
        {
            {"80", "\\Registration"},
            {"90", "\\Tools\\Setup"},
            {"100", "\\Tools\\Setup"},
            {"110", "\\Tools\\Setup"},
            {"120", "\\Tools\\Setup"}
        };

        string localSubKeyName = null;

        // First get all the sql server versions
        try
        {
            asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HkeyLocalMachine;
            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = keyName;
            mboResult2 = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, s_invokeOptions);
            versionKeys = (string[])mboResult2.Properties["sNames"].Value;
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error getting versionKeys for sql server serial during get sql server serial");
        }
        finally
        {
            mboResult2?.Dispose();
        }

        if (versionKeys == null)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No SQL Server versions found");
            return;
        }

        var productKeyIds = new List<string>();
        var productKeys = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        var productNames = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        foreach (var versionKey in versionKeys)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Handling SQL version " + versionKey);
            string productName = versionKey == "80" ? "SQL Server 2000" : null;
            string productKey;

            try
            {
                asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HkeyLocalMachine;
                localSubKeyName = $@"{keyName}\{versionKey}{dicSqlVersionPath.GetValueOrDefault(versionKey, defaultValue: "\\Setup")}";
                asset.WmiInfo.MboParamsString["sSubKeyName"] = localSubKeyName;

                asset.WmiInfo.MboParamsBIN["hDefKey"] = RegHive.HkeyLocalMachine;
                asset.WmiInfo.MboParamsBIN["sSubKeyName"] = localSubKeyName;
                asset.WmiInfo.MboParamsBIN["sValueName"] = "DigitalProductID";
                var mboResultBlob = asset.WmiInfo.InvokeRegistryMethod("GetBinaryValue", asset.WmiInfo.MboParamsBIN, s_invokeOptions);
                try
                {
                    byte[] valueBlob = (byte[])mboResultBlob["uValue"];
                    productKey = valueBlob != null ? valueBlob.Length == 16 ? DecodeProductId(valueBlob, 0) : DecodeProductId(valueBlob, 52) : string.Empty;
                }
                catch
                {
                    productKey = string.Empty;
                }
                finally
                {
                    mboResultBlob?.Dispose();
                }

                asset.WmiInfo.MboParamsString["sValueName"] = "Edition";
                var mboResult3 = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                var edition = string.Empty;
                try
                {
                    edition = (string)(mboResult3["sValue"] ?? string.Empty);
                }
                finally
                {
                    mboResult3?.Dispose();
                }

                asset.WmiInfo.MboParamsString["sValueName"] = "Version";
                var resultVersion = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                string version;
                try
                {
                    version = (string)(resultVersion["sValue"] ?? string.Empty);
                }
                finally
                {
                    resultVersion?.Dispose();
                }

                version = SqlUtils.GetSqlServerVersion(version);

                if (!string.IsNullOrWhiteSpace(version))
                {
                    productName = (version + " " + edition).Trim();
                }

                asset.WmiInfo.MboParamsString["sValueName"] = "ProductID";
                var mboResult2a = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, s_invokeOptions);
                string productIdFromRegistry;
                try
                {
                    productIdFromRegistry = (string)(mboResult2a["sValue"] ?? string.Empty);
                }
                finally
                {
                    mboResult2a?.Dispose();
                }

                if (!string.IsNullOrWhiteSpace(productIdFromRegistry))
                {
                    if (!productKeyIds.Contains(productIdFromRegistry))
                    {
                        productKeyIds.Add(productIdFromRegistry);
                    }

                    if (!string.IsNullOrWhiteSpace(productName))
                    {
                        // save the version (= the same as productname)
                        productNames[productIdFromRegistry] = productName;
                    }

                    if (!string.IsNullOrWhiteSpace(productKey))
                    {
                        // save the serial number
                        productKeys[productIdFromRegistry] = productKey;
                    }
                }
                else
                {
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No productID for SQL Server version " + versionKey);
                }
            }
            catch (Exception e)
            {
                Logger.DBG(e, "Error getting productid for sql server serial during get sql server serial");
            }
        }

        foreach (string productId in productKeyIds)
        {
            try
            {
                if (!productNames.ContainsKey(productId) || !productKeys.ContainsKey(productId))
                {
                    // We don't have a name or serial so just ignore it
                    Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "No name or serial for productid " + productId);
                    continue;
                }

                DataRow row = dtTemp.NewRow();
                row["AssetID"] = asset.AssetID;
                row["productid"] = productId;
                row["product"] = productNames[productId];
                row["productKey"] = productKeys[productId];
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, asset, "Adding SQL Server: " + productId + ", " + productNames[productId] + ", " + productKeys[productId].Left(4) + "..");
                dtTemp.Rows.Add(row);
            }
            catch (Exception e)
            {
                Logger.DBG(e, "Error adding productid and key for sql server serial during get sql server serial");
            }
        }
    }

    private static string ReadOfficeProductName(string versionKey, string registrationKey2)
    {
        try
        {
            // Determine the type of product
            var productType = registrationKey2.Substring(10, 4);
            // Determine the bitness
            var bitness = GetBitnessFromSerialCharacter(registrationKey2.Substring(2, 1));

            switch (versionKey)
            {
                case "12.0":
                    {
                        switch (productType)
                        {
                            case "0011":
                                return "Microsoft Office Professional Plus 2007" + bitness;
                            case "0012":
                                return "Microsoft Office Standard 2007" + bitness;
                            case "0013":
                                return "Microsoft Office Basic 2007" + bitness;
                            case "0014":
                                return "Microsoft Office Professional 2007" + bitness;
                            case "0015":
                                return "Microsoft Office Access 2007" + bitness;
                            case "0016":
                                return "Microsoft Office Excel 2007" + bitness;
                            case "0017":
                                return "Microsoft Office SharePoint Designer 2007" + bitness;
                            case "0018":
                                return "Microsoft Office PowerPoint 2007" + bitness;
                            case "0019":
                                return "Microsoft Office Publisher 2007" + bitness;
                            case "001A":
                                return "Microsoft Office Outlook 2007" + bitness;
                            case "001B":
                                return "Microsoft Office Word 2007" + bitness;
                            case "001C":
                                return "Microsoft Office Access Runtime 2007" + bitness;
                            case "0020":
                                return "Microsoft Office Compatibility Pack for Word, Excel, and PowerPoint 2007 File Formats" + bitness;
                            case "0026":
                                return "Microsoft Expression Web" + bitness;
                            case "002E":
                                return "Microsoft Office Ultimate 2007" + bitness;
                            case "002F":
                                return "Microsoft Office Home and Student 2007" + bitness;
                            case "0030":
                                return "Microsoft Office Enterprise 2007" + bitness;
                            case "0031":
                                return "Microsoft Office Professional Hybrid 2007" + bitness;
                            case "0033":
                                return "Microsoft Office Personal 2007" + bitness;
                            case "0035":
                                return "Microsoft Office Professional Hybrid 2007" + bitness;
                            case "003A":
                                return "Microsoft Office Project Standard 2007" + bitness;
                            case "003B":
                                return "Microsoft Office Project Professional 2007" + bitness;
                            case "0044":
                                return "Microsoft Office InfoPath 2007" + bitness;
                            case "0051":
                                return "Microsoft Office Visio Professional 2007" + bitness;
                            case "0052":
                                return "Microsoft Office Visio Viewer 2007" + bitness;
                            case "0053":
                                return "Microsoft Office Visio Standard 2007" + bitness;
                            case "00A1":
                                return "Microsoft Office OneNote 2007" + bitness;
                            case "00A3":
                                return "Microsoft Office OneNote Home Student 2007" + bitness;
                            case "00A7":
                                return "Calendar Printing Assistant for Microsoft Office Outlook 2007" + bitness;
                            case "00A9":
                                return "Microsoft Office InterConnect 2007" + bitness;
                            case "00AF":
                                return "Microsoft Office PowerPoint Viewer 2007 (English)" + bitness;
                            case "00B0":
                                return "The Microsoft Save as PDF add-in" + bitness;
                            case "00B1":
                                return "The Microsoft Save as XPS add-in" + bitness;
                            case "00B2":
                                return "The Microsoft Save as PDF or XPS add-in" + bitness;
                            case "00BA":
                                return "Microsoft Office Groove 2007" + bitness;
                            case "00CA":
                                return "Microsoft Office Small Business 2007" + bitness;
                            case "10D7":
                                return "Microsoft Office InfoPath Forms Services" + bitness;
                            case "110D":
                                return "Microsoft Office SharePoint Server 2007" + bitness;
                            case "1122":
                                return "Windows SharePoint Services Developer Resources 1.2" + bitness;
                            case "0010":
                                return "SKU - Microsoft Software Update for Web Folders (English) 12 " + bitness;
                        }

                        break;
                    }

                case "14.0":
                    {
                        switch (productType)
                        {
                            case "0011":
                                return "Microsoft Office Professional Plus 2010" + bitness;
                            case "0012":
                                return "Microsoft Office Standard 2010" + bitness;
                            case "0013":
                                return "Microsoft Office Home and Business 2010" + bitness;
                            case "0014":
                                return "Microsoft Office Professional 2010" + bitness;
                            case "0015":
                                return "Microsoft Access 2010" + bitness;
                            case "0016":
                                return "Microsoft Excel 2010" + bitness;
                            case "0017":
                                return "Microsoft SharePoint Designer 2010" + bitness;
                            case "0018":
                                return "Microsoft PowerPoint 2010" + bitness;
                            case "0019":
                                return "Microsoft Publisher 2010" + bitness;
                            case "001A":
                                return "Microsoft Outlook 2010" + bitness;
                            case "001B":
                                return "Microsoft Word 2010" + bitness;
                            case "001C":
                                return "Microsoft Access Runtime 2010" + bitness;
                            case "001F":
                                return "Microsoft Office Proofing Tools Kit Compilation 2010" + bitness;
                            case "002F":
                                return "Microsoft Office Home and Student 2010" + bitness;
                            case "003A":
                                return "Microsoft Project Standard 2010" + bitness;
                            case "003B":
                                return "Microsoft Project Professional 2010" + bitness;
                            case "003D":
                                return "Microsoft Office Home and Business 2010" + bitness;
                            case "0044":
                                return "Microsoft InfoPath 2010" + bitness;
                            case "0052":
                                return "Microsoft Visio Viewer 2010" + bitness;
                            case "0057":
                                return "Microsoft Visio 2010" + bitness;
                            case "007A":
                                return "Microsoft Outlook Connector" + bitness;
                            case "008B":
                                return "Microsoft Office Small Business Basics 2010" + bitness;
                            case "00A1":
                                return "Microsoft OneNote 2010" + bitness;
                            case "00AF":
                                return "Microsoft PowerPoint Viewer 2010" + bitness;
                            case "00BA":
                                return "Microsoft Office SharePoint Workspace 2010" + bitness;
                            case "110D":
                                return "Microsoft Office SharePoint Server 2010" + bitness;
                            case "110F":
                                return "Microsoft Project Server 2010" + bitness;
                        }

                        break;
                    }

                case "15.0":
                    {
                        switch (productType)
                        {
                            case "0011":
                                return "Microsoft Office Professional Plus 2013" + bitness;
                            case "0012":
                                return "Microsoft Office Standard 2013" + bitness;
                            case "0013":
                                return "Microsoft Office Home and Business 2013" + bitness;
                            case "0014":
                                return "Microsoft Office Professional 2013" + bitness;
                            case "0015":
                                return "Microsoft Access 2013" + bitness;
                            case "0016":
                                return "Microsoft Excel 2013" + bitness;
                            case "0017":
                                return "Microsoft SharePoint Designer 2013" + bitness;
                            case "0018":
                                return "Microsoft PowerPoint 2013" + bitness;
                            case "0019":
                                return "Microsoft Publisher 2013" + bitness;
                            case "001A":
                                return "Microsoft Outlook 2013" + bitness;
                            case "001B":
                                return "Microsoft Word 2013" + bitness;
                            case "001C":
                                return "Microsoft Access Runtime 2013" + bitness;
                            case "001F":
                                return "Microsoft Office Proofing Tools Kit Compilation 2013" + bitness;
                            case "002F":
                                return "Microsoft Office Home and Student 2013" + bitness;
                            case "003A":
                                return "Microsoft Project Standard 2013" + bitness;
                            case "003B":
                                return "Microsoft Project Professional 2013" + bitness;
                            case "003D":
                                return "Microsoft Office Home and Business 2013" + bitness;
                            case "0044":
                                return "Microsoft InfoPath 2013" + bitness;
                            case "0052":
                                return "Microsoft Visio Viewer 2013" + bitness;
                            case "0057":
                                return "Microsoft Visio 2013" + bitness;
                            case "00A1":
                                return "Microsoft OneNote 2013" + bitness;
                            case "00BA":
                                return "Microsoft Office SharePoint Workspace 2013" + bitness;
                            case "110D":
                                return "Microsoft Office SharePoint Server 2013" + bitness;
                            case "110F":
                                return "Microsoft Project Server 2013" + bitness;
                            case "012B":
                                return "Microsoft Lync 2013" + bitness;
                        }

                        break;
                    }

                case "16.0":
                    {
                        string office2016FamilyName = "2016";
                        switch (productType)
                        {
                            case "0011":
                                return "Microsoft Office Professional Plus " + office2016FamilyName + bitness;
                            case "0012":
                                return "Microsoft Office Standard " + office2016FamilyName + bitness;
                            case "0015":
                                return "Microsoft Access " + office2016FamilyName + bitness;
                            case "0016":
                                return "Microsoft Excel " + office2016FamilyName + bitness;
                            case "0018":
                                return "Microsoft PowerPoint " + office2016FamilyName + bitness;
                            case "0019":
                                return "Microsoft Publisher " + office2016FamilyName + bitness;
                            case "001A":
                                return "Microsoft Outlook " + office2016FamilyName + bitness;
                            case "001B":
                                return "Microsoft Word " + office2016FamilyName + bitness;
                            case "001F":
                                return "Microsoft Office Proofing Tools Kit Compilation " + office2016FamilyName + bitness;
                            case "003A":
                                return "Microsoft Project Standard " + office2016FamilyName + bitness;
                            case "003B":
                                return "Microsoft Project Professional " + office2016FamilyName + bitness;
                            case "0051":
                                return "Microsoft Visio Professional " + office2016FamilyName + bitness;
                            case "0053":
                                return "Microsoft Visio Standard " + office2016FamilyName + bitness;
                            case "00A1":
                                return "Microsoft OneNote " + office2016FamilyName + bitness;
                            case "00BA":
                                return "Microsoft Office OneDrive for Business " + office2016FamilyName + bitness;
                            case "110D":
                                return "Microsoft Office SharePoint Server " + office2016FamilyName + bitness;
                            case "012B":
                                return "Microsoft Skype for Business " + office2016FamilyName + bitness;
                        }

                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Productname: " + versionKey + ", " + registrationKey2);
            // Productname will be read from the registry
        }

        return string.Empty;
    }

    private static string GetBitnessFromSerialCharacter(string bitsAsString)
    {
        var bitness = string.Empty;
        switch (bitsAsString)
        {
            case "0":
                bitness = " Volume license";
                break;
            case "1":
                bitness = " Retail /OEM";
                break;
            case "2":
                bitness = " Trial";
                break;
            case "5":
                bitness = " Download";
                break;
        }

        return bitness;
    }

    /// <summary>
    /// Gets the datatype of a registry value from the registry value name and the value name
    /// </summary>
    /// <param name="valueName">The name of the value</param>
    /// <param name="mboResult">The ManagementBaseObject containing the Value names (sNames) and their datatype(types)</param>
    /// <returns>The registry data type number as lowercase string, or empty string when the value is not present</returns>
    private static string getRegDataType(string valueName, ManagementBaseObject mboResult)
    {
        int count;
        var sRetVal = string.Empty;

        if ((mboResult.Properties["sNames"].Value == null))
        {
            return sRetVal;
        }

        for (count = 0; count <= ((Array)mboResult["sNames"]).Length - 1; count++)
        {
            try
            {
                if (string.Equals(((Array)mboResult["sNames"]).GetValue(count)?.ToString(), valueName, StringComparison.InvariantCultureIgnoreCase))
                {
                    sRetVal = MyStrings.LCase(((Array)mboResult["types"]).GetValue(count)?.ToString());
                    break;
                }
            }

            catch (Exception ex)
            {
                Logger.DBG(ex, "Error during reg value data type");
            }
        }

        return sRetVal;
    }

    /// <summary>
    /// Filters bogus Office MSP patch GUID keys from software name collection.
    /// Office patch registry entries use the format {GUID}.KB#######.
    /// </summary>
    /// <param name="keyName">The key name to verify</param>
    /// <returns>True if the key should be added to software name collection, false otherwise</returns>
    private static bool IsRealSoftwareName(string keyName)
    {
        if (keyName == null)
        {
            return false;
        }

        keyName = keyName.ToLowerInvariant(); //To match on fixed position casing doesn't matter

        // Check if it's a bogus Office MSP patch GUID: {GUID}.KB#######
        // GUID format: {8digits-4digits-4digits-4digits-12digits} (38 chars)
        // Pattern: index[0]='{', [9]='-', [14]='-', [19]='-', [24]='-', [37]='}', [38]='.', [39-40]="kb"
        if (keyName.Length > 40 &&
                keyName[0] == '{' && keyName[9] == '-' &&
                keyName[14] == '-' && keyName[19] == '-' &&
                keyName[24] == '-' && keyName[37] == '}' &&
                keyName[38] == '.' && keyName[39] == 'k' && keyName[40] == 'b')
        {
            return false; // Bogus MSP patch - skip this entry
        }

        return true; // Real software name - add to collection
    }

    /// <summary>
    /// Gets the software key from the registry
    /// </summary>
    /// <param name="hive">Reghive</param>
    /// <param name="keyToScan">The uninstall key you want to scan</param>
    /// <param name="scanningAsset">The scanning asset</param>
    /// <param name="hasDataForUniqueList">Uniqueness reference list</param>
    /// <param name="INSTALLED">Set when Internet Explorer is found among the entries</param>
    /// <param name="currentUser">Whether the key belongs to the current user</param>
    /// <param name="is32bit">Bitness flag of the scanned key, null when unknown</param>
    /// <returns>Returns a list of software found in the registry</returns>
    private static IEnumerable<Software> ScanSoftwareKey(RegHive hive, string keyToScan, IScanningAsset scanningAsset, Hashtable hasDataForUniqueList, ref bool INSTALLED, bool currentUser, bool? is32bit)
    {
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, $"GetSoftwareKey for {hive}\\{keyToScan}");
        var softkeysList = new List<Software>();
        string[] results;

        try
        {
            results = RetrieveSoftwareKeys(hive, keyToScan, scanningAsset);
            if (results == null)
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, $"keytoscan: {hive}\\{keyToScan}. Softkeys is null");
                return softkeysList;
            }

            string[] keysInstalled = ScanMsiexecProductKeys(scanningAsset);
            string[] msiExecObject = ScanMsiexecProductKeysUnderClasses(hive, scanningAsset);
            bool validateInstalled =
                ConfigurationReader.GetIntSetting("ValidateSoftwareIsInstalled", 1, null) == 1 &&
                scanningAsset.WmiInfo.OmsWMI.IsWmiResponsive();

            foreach (var registryKey in results.Where(rk => IsRealSoftwareName(rk)))
            {
                Software newSoftware = null;
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, $"Handling key {hive}\\{keyToScan}\\{registryKey}");
                scanningAsset.WmiInfo.MboParamsEnumValues["sSubKeyName"] = keyToScan + @"\" + registryKey;
                scanningAsset.WmiInfo.MboParamsString["sSubKeyName"] = keyToScan + @"\" + registryKey;
                scanningAsset.WmiInfo.MboParamsDword["sSubKeyName"] = keyToScan + @"\" + registryKey;

                var mboResultChild = scanningAsset.WmiInfo.InvokeRegistryMethod("EnumValues", scanningAsset.WmiInfo.MboParamsEnumValues, s_invokeOptions);
                try
                {
                    if (getRegDataType("displayname", mboResultChild) != string.Empty)
                    {
                        using (var entry = new UninstallEntryInfo())
                        {
                            entry.SetAsset(scanningAsset);
                            entry.SetCurrentUser(currentUser);
                            entry.SetRegistryObject(mboResultChild);
                            entry.SetKeyName(registryKey);
                            entry.SetExcludedNames(msiExecObject);
                            entry.SetSearchNames(keysInstalled);
                            entry.SetValidateInstalled(validateInstalled);
                            newSoftware = ProcessSoftwareData(entry, hasDataForUniqueList, ref INSTALLED);
                        }
                    }
                    else
                    {
                        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "No product name for " + registryKey + ", software will not be saved to the database");
                    }

                    if (newSoftware != null)
                    {
                        newSoftware.Is32Bit = is32bit.HasValue ? !is32bit.Value : null;
                        softkeysList.Add(newSoftware);
                    }
                }
                finally
                {
                    mboResultChild?.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Error, scanningAsset, $"Exception during GetSoftwareKey (with parameters hive={hive}, keyToScan={keyToScan}, currentUser={currentUser}): {ex.Message}, {ex.StackTrace}");
            throw;
        }

        return softkeysList;
    }

    /// <summary>
    /// Processes software data from the registry.
    /// </summary>
    /// <param name="entry">The uninstall entry containing all necessary data.</param>
    /// <param name="hasDataForUniqueList">Reference to hashtable cross referencing already found software.</param>
    /// <param name="INSTALLED">Set to true when the entry is Internet Explorer.</param>
    /// <returns>A software object or null if the entry is skipped.</returns>
    private static Software ProcessSoftwareData(UninstallEntryInfo entry, Hashtable hasDataForUniqueList, ref bool INSTALLED)
    {
        string softwareName = string.Empty;
        bool windowsInstaller = false;
        string msiKey = string.Empty;
        IScanningAsset scanningAsset = entry.GetAsset();
        ManagementBaseObject mboResultChild = entry.GetRegistryObject();
        string regEntryKey = entry.GetKeyName();

        bool isHidden = IsHiddenComponent(scanningAsset, mboResultChild, regEntryKey);
        CheckWindowsInstallerEntry(entry, ref isHidden, ref windowsInstaller, ref msiKey);

        if (isHidden)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, regEntryKey + " Is a SystemComponent, software will not be saved to the database");
            return null;
        }

        try
        {
            scanningAsset.WmiInfo.MboParamsString["sValueName"] = "Displayname";
            var mboResult = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
            try
            {
                if (mboResult != null)
                {
                    softwareName = mboResult["sValue"].ToString()?.Trim();
                }
            }
            finally
            {
                mboResult?.Dispose();
            }
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error getting mboresult during get softwarekey");
        }

        if (string.IsNullOrEmpty(softwareName))
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "No displayname for " + regEntryKey + ", software will not be saved to the database");
            return null;
        }

        // Check the install evidence for orphaned entries
        if (entry.ShouldValidateInstalled())
        {
            string installFilePath = InstallEvidence.ResolveProbeFile(ReadStringValue(scanningAsset, mboResultChild, "DisplayIcon"), null);
            if (installFilePath == null)
            {
                string uninstallValue = ReadStringValue(scanningAsset, mboResultChild, "UninstallString");
                installFilePath = InstallEvidence.ResolveProbeFile(null, uninstallValue);
            }

            if (SoftwareOrphanDetector.ShouldDropAsOrphan(entry.ShouldValidateInstalled(), windowsInstaller, installFilePath, path => IsSoftwareFileExisting(scanningAsset, path)))
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Info, scanningAsset, $"{regEntryKey} ('{softwareName}') install evidence '{installFilePath}' not found on the asset; treating as orphaned uninstall entry, {"software will not be saved to the database"}");
                return null;
            }
        }

        var newSoftware = new Software
        {
            AssetId = scanningAsset.AssetIdNumeric,
            MSI = windowsInstaller,
            MsStore = false,
            CurrentUser = CheckIsCurrentUserSoftware(msiKey, entry.GetSearchNames()) || entry.IsCurrentUser(),
            InstallDate = GetInstallDate(scanningAsset, mboResultChild),
            SoftwareVersion = GetSoftwareVersion(scanningAsset, mboResultChild, regEntryKey).Trim().Left(100)
        };
        string gotProduct = GetSoftwarePublisher(scanningAsset, mboResultChild);

        // Internet Explorer is added to the database as a software item for compatibility purposes
        if (!INSTALLED)
        {
            INSTALLED = Regex.IsMatch(softwareName.Trim(), @"windows internet explorer[ 0-9\.\-]*", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100));
        }

        softwareName = MyStrings.CleanSoftwareName(softwareName, newSoftware.SoftwareVersion, message => Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, message));
        string uniqueCheckKey = $"{StringHelpers.RemoveInvisibleChars(softwareName)}\t{StringHelpers.RemoveInvisibleChars(gotProduct)}\t{StringHelpers.RemoveInvisibleChars(newSoftware.SoftwareVersion ?? string.Empty)}\t".ToLowerInvariant();

        //Remove duplicate software names
        if (!hasDataForUniqueList.ContainsKey(uniqueCheckKey))
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "Adding software (" + uniqueCheckKey + ") to the unique list of found software");
            hasDataForUniqueList.Add(uniqueCheckKey, string.Empty);

            newSoftware.SoftwareUni = new SoftwareUni
            {
                SoftwarePublisher = StringHelpers.RemoveInvisibleChars(MyStrings.Left(MyStrings.Trim(MyStrings.Replace(gotProduct, "\t", string.Empty)), 256)),
                SoftwareName = StringHelpers.RemoveInvisibleChars(MyStrings.Trim(MyStrings.Replace(softwareName, "\t", string.Empty))),
                OSType = 1
            };
            return newSoftware;
        }

        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "Already found " + regEntryKey + ", skipping");
        return null;
    }

    /// <summary>
    /// Hides a Windows Installer entry whose MSI product key is not registered in the machine or current user installer products.
    /// </summary>
    private static void CheckWindowsInstallerEntry(UninstallEntryInfo entry, ref bool isHidden, ref bool windowsInstaller, ref string msiKey)
    {
        if (isHidden)
        {
            return;
        }

        windowsInstaller = IsWindowsInstaller(entry.GetAsset(), entry.GetRegistryObject());
        if (!windowsInstaller)
        {
            return;
        }

        msiKey = GetMsiKey(entry.GetKeyName());
        if (string.IsNullOrEmpty(msiKey) ||
            CheckIsCurrentUserSoftware(msiKey, entry.GetExcludedNames()) ||
            CheckIsCurrentUserSoftware(msiKey, entry.GetSearchNames()))
        {
            return;
        }

        isHidden = true;
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, entry.GetAsset(), entry.GetKeyName() + " Windowsinstaller with msikey " + msiKey);
    }

    /// <summary>
    /// Gets the MSI product keys registered under the given hive in Software\Classes\Installer\Products.
    /// </summary>
    private static string[] ScanMsiexecProductKeysUnderClasses(RegHive hive, IScanningAsset scanningAsset)
    {
        string[] result = null;
        scanningAsset.WmiInfo.MboParamsEnumKey["hDefKey"] = hive;
        scanningAsset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"Software\Classes\Installer\Products";
        try
        {
            var mboResult = scanningAsset.WmiInfo.InvokeRegistryMethod("EnumKey", scanningAsset.WmiInfo.MboParamsEnumKey, s_invokeOptions);
            try
            {
                if (mboResult != null)
                {
                    result = (string[])mboResult.Properties["sNames"].Value;
                }
            }
            finally
            {
                mboResult?.Dispose();
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, e, @"Error getting Software\Classes\Installer\Products");
        }

        return result;
    }

    /// <summary>
    /// Gets the MSI product keys registered for the logged on user.
    /// </summary>
    private static string[] ScanMsiexecProductKeys(IScanningAsset scanningAsset)
    {
        string[] result = null;
        if (!string.IsNullOrEmpty(scanningAsset.LoggedOnUserSID))
        {
            scanningAsset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HkeyUsers;
            scanningAsset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = scanningAsset.LoggedOnUserSID + @"\Software\Microsoft\Installer\Products";
            try
            {
                var mboResult = scanningAsset.WmiInfo.InvokeRegistryMethod("EnumKey", scanningAsset.WmiInfo.MboParamsEnumKey, s_invokeOptions);
                try
                {
                    result = (string[])(mboResult != null ? mboResult.Properties["sNames"].Value : null);
                }
                finally
                {
                    mboResult?.Dispose();
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, e, "Error getting " + scanningAsset.LoggedOnUserSID + @"\Software\Microsoft\Installer\Products");
            }
        }
        else
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "LoggedonUserSID is null");
        }

        return result;
    }

    /// <summary>
    /// Prepares the registry parameters for the hive and returns the subkeys of the key to scan.
    /// </summary>
    private static string[] RetrieveSoftwareKeys(RegHive hive, string keyToScan, IScanningAsset scanningAsset)
    {
        string[] result = null;
        scanningAsset.WmiInfo.MboParamsEnumKey["hDefKey"] = hive;
        scanningAsset.WmiInfo.MboParamsString["hDefKey"] = hive;
        scanningAsset.WmiInfo.MboParamsDword["hDefKey"] = hive;
        scanningAsset.WmiInfo.MboParamsEnumValues["hDefKey"] = hive;
        scanningAsset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = keyToScan;
        var mboResult = scanningAsset.WmiInfo.InvokeRegistryMethod("EnumKey", scanningAsset.WmiInfo.MboParamsEnumKey, s_invokeOptions);
        try
        {
            if (mboResult != null)
            {
                result = (string[])mboResult.Properties["sNames"].Value;
            }
        }
        finally
        {
            mboResult?.Dispose();
        }

        return result;
    }

    private static bool IsWindowsInstaller(IScanningAsset scanningAsset, ManagementBaseObject mboResult)
    {
        bool windowsInstaller = false;
        try
        {
            if (!string.IsNullOrEmpty(getRegDataType("WindowsInstaller", mboResult)))
            {
                scanningAsset.WmiInfo.MboParamsDword["sValueName"] = "WindowsInstaller";
                var mboSub = scanningAsset.WmiInfo.InvokeRegistryMethod("GetDWORDValue", scanningAsset.WmiInfo.MboParamsDword, s_invokeOptions);
                try
                {
                    windowsInstaller = mboSub["uValue"].ToString() == "1";
                }
                finally
                {
                    mboSub?.Dispose();
                }
            }
        }
        catch (Exception)
        {
            windowsInstaller = false;
        }

        return windowsInstaller;
    }

    /// <summary>
    /// Checks whether the entry is a system component, has a release type or has a parent key.
    /// </summary>
    private static bool IsHiddenComponent(IScanningAsset scanningAsset, ManagementBaseObject mboResult, string regEntryKey)
    {
        bool isHidden = IsSystemComponent(scanningAsset, mboResult);
        isHidden = HasReleaseType(scanningAsset, mboResult, regEntryKey, isHidden);
        if (isHidden)
        {
            return true;
        }

        try
        {
            if (getRegDataType("ParentKeyName", mboResult) != string.Empty)
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, regEntryKey + " ParentKeyName=" + getRegDataType("ParentKeyName", mboResult));
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    private static bool HasReleaseType(IScanningAsset scanningAsset, ManagementBaseObject mboResult, string regEntryKey, bool isHidden)
    {
        if (isHidden)
        {
            return true;
        }

        try
        {
            if (getRegDataType("ReleaseType", mboResult) != string.Empty)
            {
                scanningAsset.WmiInfo.MboParamsString["sValueName"] = "ReleaseType";
                var mboSub = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                try
                {
                    if (mboSub["sValue"].ToString() != string.Empty)
                    {
                        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, $"{regEntryKey} ReleaseType={mboSub["sValue"]}");
                        return true;
                    }
                }
                finally
                {
                    mboSub?.Dispose();
                }
            }
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    private static bool IsSystemComponent(IScanningAsset scanningAsset, ManagementBaseObject mboResult)
    {
        try
        {
            if (getRegDataType("SystemComponent", mboResult) != string.Empty)
            {
                scanningAsset.WmiInfo.MboParamsDword["sValueName"] = "SystemComponent";
                var mboSub = scanningAsset.WmiInfo.InvokeRegistryMethod("GetDWORDValue", scanningAsset.WmiInfo.MboParamsDword, s_invokeOptions);
                try
                {
                    return mboSub["uValue"] != null && mboSub["uValue"].ToString() == "1";
                }
                finally
                {
                    mboSub?.Dispose();
                }
            }
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Checks via WMI whether the install evidence file exists on the asset.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="installSearchResult">The path of the install evidence file.</param>
    /// <returns>Found, NotFound, or Unknown when the path is empty or the check failed.</returns>
    private static ExistenceState IsSoftwareFileExisting(IScanningAsset scanningAsset, string installSearchResult)
    {
        if (string.IsNullOrWhiteSpace(installSearchResult))
        {
            return ExistenceState.Unknown;
        }

        string filePath = EscapeWqlString(installSearchResult.Replace('/', '\\'));
        TimeSpan timeout = ScanUtils.GetWmiPreFlightTimeoutFromSettingsOrDefaultTo10Seconds();

        try
        {
            var enumeration = new System.Management.EnumerationOptions
            {
                ReturnImmediately = true,
                Rewindable = false,
                Timeout = timeout
            };

            using var searcher = new ManagementObjectSearcher(
                scanningAsset.WmiInfo.OmsWMI,
                new ObjectQuery($"SELECT Name FROM CIM_DataFile WHERE Name = '{filePath}'"),
                enumeration);
            using ManagementObjectCollection objDataFiles = searcher.Get();

            foreach (ManagementBaseObject value in objDataFiles)
            {
                value.Dispose();
                return ExistenceState.Found;
            }

            return ExistenceState.NotFound;
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, ex, "Error checking install evidence file existence during software scanning");
            return ExistenceState.Unknown;
        }
    }

    /// <summary>
    /// Gets the product publisher from the registry using WMI.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="mboResult">The ManagementBaseObject containing registry information to search for the publisher.</param>
    /// <returns>The product publisher or empty String if not found.</returns>
    private static string GetSoftwarePublisher(IScanningAsset scanningAsset, ManagementBaseObject mboResult)
    {
        string productPublisher = string.Empty;
        ManagementBaseObject mboSub = null;

        try
        {
            if (getRegDataType("Publisher", mboResult) != string.Empty)
            {
                scanningAsset.WmiInfo.MboParamsString["sValueName"] = "Publisher";
                mboSub = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                productPublisher = mboSub["sValue"].ToString().Trim().Left(256);
            }
        }
        catch
        {
            productPublisher = string.Empty;
        }
        finally
        {
            mboSub?.Dispose();
        }

        return productPublisher;
    }

    /// <summary>
    /// Gets the InstallDate for software based on the registry information.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="mboResult">The management base object containing registry information.</param>
    /// <returns>The InstallDate as a DateTime or null if not found or invalid.</returns>
    private static DateTime? GetInstallDate(IScanningAsset scanningAsset, ManagementBaseObject mboResult)
    {
        DateTime ddate;
        DateTime? installDate = null;
        ManagementBaseObject mboSub = null;

        try
        {
            if (getRegDataType("InstallDate", mboResult) != string.Empty)
            {
                scanningAsset.WmiInfo.MboParamsString["sValueName"] = "InstallDate";
                mboSub = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                try
                {
                    string sslabInstalDt = mboSub["sValue"].ToString().Trim();
                    int sd = sslabInstalDt.Length;
                    if (sd > 0)
                    {
                        if (sd == 8)
                        {
                            installDate = new DateTime(int.Parse(mboSub["sValue"].ToString().Mid(0, 4)), int.Parse(mboSub["sValue"].ToString().Mid(4, 2)), int.Parse(mboSub["sValue"].ToString().Mid(6, 2)));
                        }
                        else
                        {
                            if (DateTime.TryParse(sslabInstalDt, out ddate))
                            {
                                installDate = ddate;
                            }
                            else if (DateTime.TryParse(sslabInstalDt, CultureInfo.CreateSpecificCulture("en-us"), DateTimeStyles.None, out ddate))
                            {
                                installDate = ddate;
                            }
                            // Dutch variant on the unscientified M/d or d/M date checking.
                            else if (DateTime.TryParse(sslabInstalDt, CultureInfo.CreateSpecificCulture("nl-BE"), DateTimeStyles.None, out ddate))
                            {
                                installDate = ddate;
                            }
                        }
                    }

                    if (installDate.HasValue && !installDate.Value.IsValidSqlDate())
                    {
                        installDate = null;
                    }
                }
                catch
                {
                    installDate = null;
                }
            }
        }
        catch (Exception e)
        {
            installDate = null;
            Logger.DBG(scanningAsset, e);
        }
        finally
        {
            mboSub?.Dispose();
        }

        return installDate;
    }

    /// <summary>
    /// Retrieves the software version from the registry.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="mboResult">The WMI result object containing registry information.</param>
    /// <param name="regEntryKey">The registry entry key for logging purposes.</param>
    /// <returns>The DisplayVersion, or the VersionMajor(.VersionMinor) value, or empty string if not found.</returns>
    private static string GetSoftwareVersion(IScanningAsset scanningAsset, ManagementBaseObject mboResult, string regEntryKey)
    {
        ManagementBaseObject mboResult2 = null;
        Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "Looking up the version for product: " + regEntryKey + ".");

        string productVersionMainPart;

        try
        {
            if (getRegDataType("DisplayVersion", mboResult) != string.Empty)
            {
                scanningAsset.WmiInfo.MboParamsString["sValueName"] = "DisplayVersion";
                mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                productVersionMainPart = mboResult2["sValue"].ToString().Trim().Left(100);
            }
            else
            {
                productVersionMainPart = string.Empty;
            }
        }
        catch
        {
            productVersionMainPart = string.Empty;
        }
        finally
        {
            mboResult2?.Dispose();
        }

        if (productVersionMainPart != string.Empty)
        {
            return productVersionMainPart;
        }

        string vMajorRegType = getRegDataType("VersionMajor", mboResult);
        if (vMajorRegType != string.Empty)
        {
            try
            {
                switch (int.Parse(vMajorRegType))
                {
                    case 1: // REG_SZ
                        {
                            scanningAsset.WmiInfo.MboParamsString["sValueName"] = "VersionMajor";
                            mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                            productVersionMainPart = mboResult2["sValue"].ToString();
                            break;
                        }

                    case 4: // REG_DWORD
                        {
                            scanningAsset.WmiInfo.MboParamsDword["sValueName"] = "VersionMajor";
                            mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetDwordValue", scanningAsset.WmiInfo.MboParamsDword, s_invokeOptions);
                            productVersionMainPart = mboResult2["uValue"].ToString();
                            break;
                        }
                }
            }
            catch
            {
                productVersionMainPart = string.Empty;
            }
            finally
            {
                mboResult2?.Dispose();
            }
        }
        else
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "Cannot detect the major version for product: " + regEntryKey + ". The data type of the registry values cannot be found.");
        }

        if (productVersionMainPart == string.Empty)
        {
            return productVersionMainPart;
        }

        string productVersionMinor = GetProductVersionMinor(scanningAsset, mboResult, regEntryKey);
        if (productVersionMinor != string.Empty)
        {
            productVersionMainPart = productVersionMainPart + "." + productVersionMinor;
        }

        return productVersionMainPart;
    }

    /// <summary>
    /// Retrieves the minor software version from the registry.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="mboResult">The WMI result object containing registry information.</param>
    /// <param name="regEntryKey">The registry entry key for logging purposes.</param>
    /// <returns>The software minor version, or empty string if not found.</returns>
    private static string GetProductVersionMinor(IScanningAsset scanningAsset, ManagementBaseObject mboResult, string regEntryKey)
    {
        string productVersionMinor;
        ManagementBaseObject mboResult2 = null;

        try
        {
            productVersionMinor = string.Empty;

            string vMinorRegType = getRegDataType("VersionMinor", mboResult);
            if (vMinorRegType != string.Empty)
            {
                switch (int.Parse(vMinorRegType))
                {
                    case 1: // REG_SZ
                        {
                            scanningAsset.WmiInfo.MboParamsString["sValueName"] = "VersionMinor";
                            mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
                            productVersionMinor = mboResult2["sValue"].ToString();
                        }

                        break;
                    case 4: // REG_DWORD
                        {
                            scanningAsset.WmiInfo.MboParamsDword["sValueName"] = "VersionMinor";
                            mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetDwordValue", scanningAsset.WmiInfo.MboParamsDword, s_invokeOptions);
                            productVersionMinor = mboResult2["uValue"].ToString();
                        }

                        break;
                }
            }
            else
            {
                Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, "Cannot detect the minor version for product: " + regEntryKey + ". The data type of the registry values cannot be found.");
            }
        }
        catch
        {
            productVersionMinor = string.Empty;
        }
        finally
        {
            mboResult2?.Dispose();
        }

        return productVersionMinor;
    }

    /// <summary>
    /// Retrieves a string value from the registry using WMI.
    /// </summary>
    /// <param name="scanningAsset">The scanning asset containing WMI information.</param>
    /// <param name="mboResult">The management base object that contains the registry information.</param>
    /// <param name="registryValue">The registry value name to be retrieved.</param>
    /// <returns>The trimmed value or empty string if not found.</returns>
    private static string ReadStringValue(IScanningAsset scanningAsset, ManagementBaseObject mboResult, string registryValue)
    {
        if (getRegDataType(registryValue, mboResult) == string.Empty)
        {
            return string.Empty;
        }

        ManagementBaseObject mboResult2 = null;

        try
        {
            scanningAsset.WmiInfo.MboParamsString["sValueName"] = registryValue;
            mboResult2 = scanningAsset.WmiInfo.InvokeRegistryMethod("GetStringValue", scanningAsset.WmiInfo.MboParamsString, s_invokeOptions);
            return mboResult2?["sValue"] != null ? mboResult2["sValue"].ToString().Trim() : string.Empty;
        }

        catch (Exception e)
        {
            Logger.LogSection(LogSection.ScanningAsset, LogLevel.Debug, scanningAsset, e, "Error getting registry value " + registryValue + " during software scanning");
            return string.Empty;
        }
        finally
        {
            mboResult2?.Dispose();
        }
    }

    /// <summary>
    /// Computes the serial of office products
    /// </summary>
    /// <param name="strProductIdOrig">The original string containing the productid</param>
    /// <returns>A computed string (XXXX-XXXX-XXXX-XXXX-XXXX)</returns>
    private static string DecodeProductKey(string strProductIdOrig)
    {
        var key = new string[25];
        key.SetValue("0000000001", 0);
        key.SetValue("5038647192", 1);
        key.SetValue("1456053789", 2);
        key.SetValue("2604371895", 3);
        key.SetValue("4753896210", 4);
        key.SetValue("8145962073", 5);
        key.SetValue("0319728564", 6);
        key.SetValue("7901235846", 7);
        key.SetValue("7901235846", 8);
        key.SetValue("0319728564", 9);
        key.SetValue("8145962073", 10);
        key.SetValue("4753896210", 11);
        key.SetValue("2604371895", 12);
        key.SetValue("1426053789", 13);
        key.SetValue("5038647192", 14);
        key.SetValue("3267408951", 15);
        key.SetValue("5038647192", 16);
        key.SetValue("2604371895", 17);
        key.SetValue("8145962073", 18);
        key.SetValue("7901235846", 19);
        key.SetValue("3267408951", 20);
        key.SetValue("1426053789", 21);
        key.SetValue("4753896210", 22);
        key.SetValue("0319728564", 23);

        var productId = new StringBuilder();
        string productKey;
        try
        {
            if (strProductIdOrig != string.Empty && strProductIdOrig.IsNumeric() && strProductIdOrig.Length == 24)
            {
                var chars = new string[strProductIdOrig.Length - 1 + 1];
                var i = 0;
                for (; i <= strProductIdOrig.Length - 1; i++)
                {
                    chars[i] = Convert.ToString(strProductIdOrig[i]);
                }

                i = 0;
                for (; i <= strProductIdOrig.Length - 1; i++)
                {
                    chars[i] = Convert.ToString(key[i][int.Parse(chars[i])]);
                }

                i = 0;
                for (; i <= chars.Length - 1; i++)
                {
                    productId.Append(chars[i]);
                }

                productKey = InsertHyphensInProductId(productId).ToString();
            }
            else
            {
                productKey = "Cannot decrypt";
            }
        }
        catch
        {
            productKey = "Cannot decrypt";
        }

        return productKey;
    }

    /// <summary>
    /// Insert hyphens in the productid
    /// </summary>
    /// <param name="strProductId">The productid as string</param>
    /// <returns>A string XXXX-XXXX-XXXX-XXXX-XXXX</returns>
    private static StringBuilder InsertHyphensInProductId(StringBuilder strProductId)
    {
        if (strProductId.Length != 24)
        {
            return strProductId;
        }

        strProductId = strProductId.Insert(4, "-");
        strProductId = strProductId.Insert(9, "-");
        strProductId = strProductId.Insert(14, "-");
        strProductId = strProductId.Insert(19, "-");
        strProductId = strProductId.Insert(24, "-");
        return strProductId;
    }

    /// <summary>
    /// Computes a serial for a given binary
    /// </summary>
    /// <param name="valueBlob">The result of the binary search converted to a byte[]</param>
    /// <param name="index">At what position can the actual serial be found</param>
    /// <returns>A string for the serial XXXXX-XXXXX-XXXXX-XXXXX-XXXXX</returns>
    private static string DecodeProductId(byte[] valueBlob, int index)
    {
        if (valueBlob == null)
        {
            return string.Empty;
        }

        const int positionToDecodeTo = 24;
        byte[] result = new byte[15];
        string productId = string.Empty;
        int i;

        for (i = 0; i < result.Length; i++)
        {
            result[i] = valueBlob[i + index];
        }

        const string Decode = "BCDFGHJKMPQRTVWXY2346789";
        int convert;

        int s = result[result.Length - 1] / 8 & 1;
        result[result.Length - 1] = (byte)(result[result.Length - 1] & 0xf7);
        for (i = positionToDecodeTo; i >= 0; i--)
        {
            convert = 0;
            int j;

            for (j = result.Length - 1; j >= 0; j--)
            {
                convert = (convert * 256) ^ result[j];
                result[j] = (byte)Math.DivRem(convert, 24, out convert);
            }

            productId = Decode[convert] + productId;
        }

        if (s != 0)
        {
            int replaceWithN = Decode.IndexOf(productId[0]);
            productId = productId.Substring(1, replaceWithN) + "N" + productId.Remove(0, replaceWithN + 1);
        }

        if (productId == "BBBBBBBBBBBBBBBBBBBBBBBBB")
        {
            return "Unrecoverable MAK key";
        }

        productId = $"{productId.Substring(0, 5)}-{productId.Substring(5, 5)}-{productId.Substring(10, 5)}-{productId.Substring(15, 5)}-{productId.Substring(20, 5)}";
        return productId;
    }

    /// <summary>
    /// Converts uninstall guid to valid msi key
    /// </summary>
    /// <param name="key">Key GUID for software</param>
    /// <returns>The packed MSI product key</returns>
    private static string GetMsiKey(string key)
    {
        var msiKey = new StringBuilder();
        try
        {
            //key string should be in the format of guid
            string[] arrGuid = key.Replace("{", string.Empty).Replace("}", string.Empty).Split('-');

            //first three parts should be reversed
            for (int i = 0; i <= 2; i++)
            {
                msiKey.Append(Reverse(arrGuid[i]));
            }

            for (int j = 3; j <= 4; j++)
            {
                //parts 4 & 5 should be reversed pair-wise
                for (int i = 0; i <= (arrGuid[j].Length - 1); i++, i++)
                {
                    msiKey.Append(arrGuid[j][i + 1]);
                    msiKey.Append(arrGuid[j][i]);
                }
            }

            return msiKey.ToString();
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Reverts the string for GUIDS and license keys
    /// </summary>
    /// <param name="inputString">The string containing GUID</param>
    /// <returns>Reverse string containing GUID</returns>
    private static string Reverse(string inputString)
    {
        char[] temp = inputString.ToCharArray();
        Array.Reverse(temp);
        return new string(temp);
    }

    /// <summary>
    /// Checks whether the value is present in the array, ignoring case
    /// </summary>
    /// <param name="s">The value to look for</param>
    /// <param name="arrayToCkeck">The array to search</param>
    /// <returns>True when found</returns>
    private static bool CheckIsCurrentUserSoftware(string s, string[] arrayToCkeck)
    {
        string stored = s;
        return arrayToCkeck != null && Array.Exists(arrayToCkeck, val => val.Equals(stored, StringComparison.CurrentCultureIgnoreCase));
    }

    private sealed class UninstallEntryInfo : IDisposable
    {
        private string keyName;
        private string[] excludedNames;
        private string[] searchNames;
        private bool currentUser;
        private bool validateInstalled;
        private ManagementBaseObject registryObject;
        private IScanningAsset asset;

        public UninstallEntryInfo()
        {
        }

        public string GetKeyName()
        {
            return keyName;
        }

        public void SetKeyName(string value)
        {
            keyName = value;
        }

        public string[] GetExcludedNames()
        {
            return excludedNames;
        }

        public void SetExcludedNames(string[] value)
        {
            excludedNames = value;
        }

        public string[] GetSearchNames()
        {
            return searchNames;
        }

        public void SetSearchNames(string[] value)
        {
            searchNames = value;
        }

        public bool IsCurrentUser()
        {
            return currentUser;
        }

        public void SetCurrentUser(bool value)
        {
            currentUser = value;
        }

        public bool ShouldValidateInstalled()
        {
            return validateInstalled;
        }

        public void SetValidateInstalled(bool value)
        {
            validateInstalled = value;
        }

        public ManagementBaseObject GetRegistryObject()
        {
            return registryObject;
        }

        public void SetRegistryObject(ManagementBaseObject value)
        {
            registryObject = value;
        }

        public IScanningAsset GetAsset()
        {
            return asset;
        }

        public void SetAsset(IScanningAsset value)
        {
            asset = value;
        }

        public void Dispose()
        {
            GetRegistryObject()?.Dispose();
        }
    }
}
