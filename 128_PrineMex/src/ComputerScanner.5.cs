/*
 * Provides the WMI side of scanning one computer, along with the checks that decide whether a
 * computer is scanned at all. ScanWmi runs a fixed table of section scanners against the asset and
 * then corrects the stored OS code and saves recognition data. ScanHyperVLogs scans Hyper-V logs
 * only when the license and the configured interval allow it, and then records when that section
 * was last scanned. IsExcluded and AssetIsExcluded test an asset's name, domain and IP address
 * against the cached exclusion tables. LoadLoggedOnUserSid finds the logged-on user's SID by
 * listing the keys under HKEY_USERS over WMI. DeleteUnknownDevice removes rows that share the
 * asset's MAC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.PassiveScanning.Domain;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.OperatingSystems;
using PrineMex.IBL.Recognition;
using PrineMex.DL;
using PrineMex.Utilities.PrineMexLifetime;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Interfaces;
using Newtonsoft.Json;
using System.Linq.Expressions;
using Miletra.Scanning;
using Miletra.Scanning.Extensions;
using PrineMex.Domain.WmiScanning;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Runs only when the section is allowed, the license has feature access and the interval mode
    /// is wait-days or change-based; any other mode, or a license without feature access, goes to
    /// the else branch and only logs. After a scan, the last-scanned times are loaded if missing
    /// and this section is stamped with the database time.
    /// </summary>
    private void ScanHyperVLogs(ScanningAsset scanningAsset, string sectionName, IDbConnection connection)
    {
        if (!scanningAsset.OkToScan(sectionName)) return;

        ScannedItemInterval scannedItemInterval = scanConfig.TsysWaitTime.GetData(86);
        if (scanConfig.LicenseCache.License.HasAccessToFeatures()
            && (scannedItemInterval.Mode == ScanItemMode.MODE_WAITDAYS || scannedItemInterval.Mode == ScanItemMode.MODE_CHANGEBASED))
        {
            using (DatabaseContext dbContext = new DatabaseContext(connection))
            {
                // An id of zero or less skips the numeric lookup. A null result from either the id
                // lookup or the skip falls through ??= to the AssetUnique lookup.
                Asset asset = scanningAsset.AssetIdNumeric > 0 ? assetManager.GetAsset(scanningAsset.AssetIdNumeric, dbContext) : null;
                asset ??= assetManager.GetAssetByAssetUnique(scanningAsset.AssetUnique, dbContext);

                if (asset != null && hyperVLogManager.AssetIsHyperVLogScannable(asset, dbContext))
                {
                    //scan
                    if ((scanningAsset.ScanMethod != ScanMethod.Push))
                    {
                        // Pushed scans bypass this wait-time check and scan every time they
                        // arrive. Other scan methods continue only when IsScanNow reports that the
                        // Hyper-V log interval has passed.
                        if (!assetManager.IsScanNow(scanningAsset.AssetIdNumeric, scannedItemInterval.WaitDays, scannedItemInterval.Mode, LogSection.SECTION_WMIHYPERVLOGS, dbContext))
                        {
                            Logger.LogSection(LogSection.SECTION_WMIHYPERVLOGS, LogLevel.LOGGING_DEBUG_LEVEL, scanningAsset, "No scanning to be done (no wait time exceeded).");
                            return;
                        }
                    }

                    Logger.LogSection(LogSection.SECTION_WMIHYPERVLOGS, LogLevel.LOGGING_DEBUG_LEVEL, scanningAsset, "Scanning HyperV Logs");

                    List<SystemCredential> credentials = GetSystemCredentials(scanningAsset, LogSection.SECTION_WMIHYPERVLOGS);
                    // One database timestamp is passed to both the log scan and UpdateLastScan, so
                    // both record the same moment instead of the local clock.
                    DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
                    hyperVLogManager.ScanHyperVLogs(credentials, asset, databaseDateTime, dbContext);

                    // FillLastScannedTimes2 queries only if the times are still null.
                    // UpdateLastScan then writes this section's time over the connection.
                    FillLastScannedTimes2(scanningAsset, connection);
                    AssetExtensions.UpdateLastScan(scanningAsset, sectionName, databaseDateTime, connection, database);
                }
            }
        }
        else
        {
            Logger.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_DEBUG_LEVEL, scanningAsset, "Skipping Hyper-V log scan due to outdated unlimited asset license.");
        }
    }

    /// <summary>
    /// Builds the key ring for the asset's old IP address with remote credentials included, and
    /// casts each credential of the system family to SystemCredential. The finally block disposes
    /// the key ring's LAPS credentials whether the cast succeeds or throws. It is skipped only when
    /// GetAllCredentialsForAsset itself throws and keyRing stays null.
    /// </summary>
    private List<SystemCredential> GetSystemCredentials(ScanningAsset asset, LogSection logSection)
    {
        KeyRing keyRing = null;
        try
        {
            keyRing = scanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, includeForRemote: true, logSection);

            return keyRing.Get(CredentialFamily.CredFamily_System).Select(k => (SystemCredential)k).ToList();
        }
        finally
        {
            keyRing?.DisposeLapsCredentials();
        }
    }

    /// <summary>
    /// Loads the per-section last-scanned times at most once. A value that is already set is left
    /// alone, so repeated calls during one scan run no extra query. Errors are logged at info level
    /// and swallowed, which leaves the value null so a later call tries again.
    /// </summary>
    private void FillLastScannedTimes2(ScanningAsset asset, IDbConnection connection)
    {
        try
        {
            if (asset.SectionLastScannedTimes != null)
            {
                return;
            }

            Logger.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_DEBUG_LEVEL, asset, "Filling last scanned");
            using var dbContext = new DatabaseContext(connection);
            asset.SectionLastScannedTimes = assetManager.GetLastScannedTimes(asset.AssetIdNumeric, dbContext);
        }
        catch (Exception ex)
        {
            Logger.Info(asset, ex, "Error during fill last scanned times");
        }
    }

    private void ScanWmi(ScanningAsset scanningAsset, IDbConnection connection)
    {
        Logger.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_DEBUG_LEVEL, scanningAsset, "Scanning WMI");

        // Each key is both the lookup name and the sectionName handed to its handler. For example,
        // the LSBios handler is invoked with "BIOS", and each handler decides from that name
        // whether its section runs.
        Dictionary<string, Action<ScanningAsset, string, IDbConnection>> wmiScanningMethodLookup = new()
        {
            { "SYSTEMENCLOSURE", wmiScanningManager.LSSystemEnclosure },
            { "OS", wmiScanningManager.LSOperatingSystem },
            { "MEMORY", wmiScanningManager.LSMemory },
            { "MEMORYARRAY", wmiScanningManager.LSMemoryArray },
            { "PROCESSOR", wmiScanningManager.LSProcessor },
            { "SHARES", wmiScanningManager.LSShares },
            { "PRINTERS", wmiScanningManager.LSPrinters },
            { "NETWORK", wmiScanningManager.LSNetwork },
            { "NETWORKADAPTER", wmiScanningManager.LSNetworkAdapter },
            { "HARDDISK", wmiScanningManager.LSHarddisk },
            { "SERVICES", wmiScanningManager.LSServices },
            { "USERS", wmiScanningManager.LSUsers },
            { "GROUPS", wmiScanningManager.LSGroups },
            { "USERSINGROUP", wmiScanningManager.LSUsersInGroup },
            { "FLOPPY", wmiScanningManager.LSFloppy },
            { "PROCESS", wmiScanningManager.LSProcess },
            { "BASEBOARD", wmiScanningManager.LSBaseboard },
            { "BATTERY", wmiScanningManager.LSBattery },
            { "BIOS", wmiScanningManager.LSBios },
            { "BOOTCONFIG", wmiScanningManager.LSBootconfiguration },
            { "BUS", wmiScanningManager.LSBus },
            { "CDROM", wmiScanningManager.LSCDrom },
            { "COMPONENTCAT", wmiScanningManager.LSComponentcat },
            { "DESKTOP", wmiScanningManager.LSDesktop },
            { "DESKTOPMON", wmiScanningManager.LSDesktopMonitor },
            { "DISKPARTITION", wmiScanningManager.LSDiskPartition },
            { "VOLUME", wmiScanningManager.LSVolume },
            { "DISPLAYCONF", wmiScanningManager.LSDisplayconf },
            { "DISPLAYCONTRCONF", wmiScanningManager.LSDisplaycontrconf },
            { "IDECONTROLLER", wmiScanningManager.LSIDEController },
            { "INFRARED", wmiScanningManager.LSInfraredDevice },
            { "KEYBOARD", wmiScanningManager.LSKeyboard },
            { "NETWORKCLIENT", wmiScanningManager.LSNetworkClient },
            { "ONBOARDDEVICE", wmiScanningManager.LSOnBoardDevice },
            { "OSRECOVERY", wmiScanningManager.LSOSRecoveryConfiguration },
            { "PAGEFILE", wmiScanningManager.LSPageFile },
            { "PARALLELPORT", wmiScanningManager.LSParallelPort },
            { "PCMCIA", wmiScanningManager.LSPCMCIAController },
            { "POINTING", wmiScanningManager.LSPointingDevice },
            { "PORTABLEBATTERY", wmiScanningManager.LSPortableBattery },
            { "PORTCONNECTOR", wmiScanningManager.LSPortConnector },
            { "POTSMODEM", wmiScanningManager.LSPOTSModem },
            { "QUICKFIX", wmiScanningManager.LSQuickFixEngineering },
            { "RELIABILITYRECORDS", wmiScanningManager.LSReliabilityRecords },
            { "SCSI", wmiScanningManager.LSSCSIController },
            { "SERIALPORT", wmiScanningManager.LSSerialPort },
            { "SOUND", wmiScanningManager.LSSoundDevice },
            { "TAPE", wmiScanningManager.LSTapeDrive },
            { "USBCONTROLLER", wmiScanningManager.LSUSBController },
            { "VIDEOCONTROLLER", wmiScanningManager.LSVideoController },
            
            { "FILES", fileScanner.ProcessFiles },
            { "AUTORUN", wmiScanningManager.LSAutorun },
            { "PROXY", wmiScanningManager.LSProxy },
            { "CODEC", wmiScanningManager.LSCodec },
            { "DCOMAPP", wmiScanningManager.LSDCOMApplication },
            { "COMAPPLICATION", wmiScanningManager.LSCOMApplication },
            { "ENVIRONMENT", wmiScanningManager.LSEnvironment },
            { "SQLSERVER", wmiScanningManager.LSSQLServer },
            { "WINDOWSCLUSTER", wmiScanningManager.LSWindowsCluster },
            { "ENCRYPTABLEVOLUME", wmiScanningManager.GetWmiEncryptableVolume },
            { "TPM", wmiScanningManager.GetWmiTpm },
            { "ANTIVIRUS", wmiScanningManager.GetWmiAntivirus },
            { "WINSAT", wmiScanningManager.GetWmiWinSat },
            { "MSSYSTEMINFORMATION", wmiScanningManager.GetWmiMsSystemInformation },
        };

        // Each section runs in its own try, so one failing handler is logged with its key and the
        // loop moves on to the next. Setting StopScanning ends the loop and skips the remaining
        // sections.
        foreach (KeyValuePair<string, Action<ScanningAsset, string, IDbConnection>> wmiScan in wmiScanningMethodLookup)
        {
            try
            {
                PrineMexLifetime.ThrowIfServiceIsStopping();
                if (scanningAsset.StopScanning)
                {
                    break;
                }

                wmiScan.Value.Invoke(scanningAsset, wmiScan.Key, connection);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_INFO_LEVEL, "Could not scan WMI:" + wmiScan.Key + ", " + ex.Message);
            }
        }

        // Both steps run after the loop even when it stopped early. The OS code correction comes
        // after the "OS" section, so its write to OScode is the last one.
        StripOsCodeSuffix(scanningAsset, connection);
        UpdateWmiRecognitionData(scanningAsset, connection);
    }

    /// <summary>
    /// Does nothing when the code is blank, contains no S in either case, or any operating system
    /// recorded for the asset is a Windows Server one. Otherwise every S is removed, so "S123"
    /// becomes "123". The OS list is then updated with the new code and tblAssets.OScode is
    /// overwritten for this asset id.
    /// </summary>
    private void StripOsCodeSuffix(ScanningAsset scanningAsset, IDbConnection connection)
    {
        // scenario: an win server 2025 asset was rescanned and it shows Windowscode = S<OScode>. It seems
        // that the connect script did not renew the code, or at least sometimes that is the case... This code
        // detected it and will create a new code for an asset if needed.
        if (string.IsNullOrWhiteSpace(scanningAsset.OScode) || !scanningAsset.OScode.Contains('S', StringComparison.InvariantCultureIgnoreCase)) return;

        // The operating-system read uses its own context from the factory, not the connection
        // passed in.
        using var contextManager = new ContextManager(dbContextFactory);
        var operatingSystems = operatingSystemManager.GetOperatingSystemsForAsset(scanningAsset.AssetIdNumeric, contextManager.Context);
        if (operatingSystems.Any(x => x.IsWindowsServerOs))
        {
            return;
        }

        scanningAsset.OScode = scanningAsset.OScode.Replace("S", string.Empty, StringComparison.InvariantCultureIgnoreCase);
        wmiScanningManager.UpdateTsysOsList(scanningAsset.OScode, connection, scanningAsset);

        // with this script we can overrule the Wmi 'OperatingSystem' scan.
        // run it last to make sure nothing runs after this will override it again.
        database.ExecuteNonQuery(connection, "UPDATE tblAssets SET OScode = @OScode WHERE AssetID = @AssetID",
            database.NewDBParameter("@OScode", scanningAsset.OScode),
            database.NewDBParameter("@AssetID", scanningAsset.AssetIdNumeric));
    }
    /// <summary>
    /// A name containing "Windows Server" returns true at once, and a Windows 10 or 11 name returns
    /// false whatever the product type. Any other name, including null or empty, falls back to
    /// whether the product type is exactly 3, and a null product type gives false. For example,
    /// ("Windows 11 Pro", 3) gives false and (null, 3) gives true.
    /// </summary>
    internal static bool IsServerOperatingSystem(string oScodeName, decimal? productTypeFromOs)
    {
        if(!string.IsNullOrEmpty(oScodeName))
        {
            if (oScodeName.Contains("Windows Server", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            
            if (IsWindows10Or11(oScodeName))
            {
                return false;
            }
        }
        return productTypeFromOs == 3;
    }
    /// <summary>
    /// Both tests ignore case and match anywhere in the name, so longer edition names still count.
    /// </summary>
    private static bool IsWindows10Or11(string oScodeName)
    {
        return oScodeName.Contains("Windows 10", StringComparison.InvariantCultureIgnoreCase) || oScodeName.Contains("Windows 11", StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Does nothing unless the credentialfull fingerprinting toggle is on. The WMI recognition data
    /// for the asset is serialized to JSON and stored as device data, and a null result stores
    /// nothing. Any error is only written to the asset's debug log, so it never interrupts the
    /// scan.
    /// </summary>
    private void UpdateWmiRecognitionData(ScanningAsset scanningAsset, IDbConnection connection)
    {
        if (!FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled) return;

        try
        {
            SystemRecognitionData data = recognitionManager.GetSystemRecognitionData(scanningAsset.AssetIdNumeric, CaptureProtocol.Wmi, connection);
            if (data != null)
            {
                using DatabaseContext dbContext = new DatabaseContext(connection);
                recognitionManager.UpdateDeviceData(scanningAsset, CaptureProtocol.Wmi, JsonConvert.SerializeObject(data), dbContext);
            }
        }
        catch (Exception ex)
        {
            scanningAsset.DBG( $"Error getting WMI recognition data for asset '{scanningAsset.AssetUnique}' (Id: {scanningAsset.AssetIdNumeric}): {ex.Message}");
        }
    }

    /// <summary>
    /// The checks run in a fixed order: name, then domain, then IP range. The first match logs the
    /// matching row id and returns true. Any exception is logged and returns false, so the asset
    /// counts as not excluded when the check itself fails.
    /// </summary>
    private bool IsExcluded(ScanningAsset asset)
    {
        DoNotScanFilter comparer = new DoNotScanFilter(asset);
        
        try
        {
            asset.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_DEBUG_LEVEL, "Checking exclusions");
            
            // Check the asset name against the 'DoNotScan' table
            ITsysDoNotScanCachedRow foundDoNotScanCachedRow = scanConfig.TsysDoNotScan.GetData().FirstOrDefault(comparer.MatchesDoNotScan);
            
            if (foundDoNotScanCachedRow != null)
            {
                asset.DBG("Skipping, excluded by name: " + foundDoNotScanCachedRow.Id);
                return true;
            }

            // Check the asset domain against the 'DomainExclude' table
            ITsysDomainExcludeCachedRow foundDomainExcludeCachedRow = scanConfig.TsysDomainExclude.GetData(asset.Domain);
            
            if (foundDomainExcludeCachedRow != null)
            {
                asset.DBG("Skipping, excluded by domain: " + foundDomainExcludeCachedRow.Id);
                return true;
            }

            // if we don't know the ip address, check for this
            if (asset.IpAddress == string.Empty && asset.IpAddressV6 == string.Empty)
            {
                GetIpAddress(asset);
            }

            // Check the asset's ip address against the 'IPRangeExclude' table
            if (!string.IsNullOrWhiteSpace(asset.IpAddress))
            {
                ITsysIPExcludeCachedRow foundTsysIpExcludeCachedRow = scanConfig.TsysIPExclude.GetData().FirstOrDefault(comparer.IsInExcludedRange);
                
                if (foundTsysIpExcludeCachedRow != null)
                {
                    asset.DBG("Skipping, excluded by IP: " + foundTsysIpExcludeCachedRow.Id);
                    return true;
                }
            }
            
            return false;
        }
        catch (Exception ex)
        {
            Logger.Info(asset, ex, "Error resolving exclusions.");
            return false;
        }
    }
    /// <summary>
    /// Captures the asset through the primary constructor, so its predicate methods can be passed
    /// straight to FirstOrDefault over the cached rows.
    /// </summary>
    private class DoNotScanFilter(ScanningAsset asset)
    {
        public bool IsInExcludedRange(ITsysIPExcludeCachedRow tsysIpExclude)
        {
            return IsExcluded(tsysIpExclude.IPFROM, tsysIpExclude.IPUNTIL, asset.IpAddressValue);
        }
        
        public bool MatchesDoNotScan(ITsysDoNotScanCachedRow o)
        {
            // The wildcard is lower-cased, but every comparison below ignores case anyway. A new
            // delegate is built for each row tested.
            var expression = CreateExpression(o.WildCardTypeAsEnum, o.WildCard.ToLowerInvariant());
            return expression(asset.AssetName);
        }

        /// <summary>
        /// Stars are trimmed only from the side the type marks. WildCardStart with "web*" keeps
        /// "web" and matches "WEB01". WildCardEnd with "*-dc" tests EndsWith "-dc", and
        /// WildCardEndAndStart with "*sql*" tests Contains "sql". Any other type compares the whole
        /// name for equality, with stars kept literally.
        /// </summary>
        private static Func<string, bool> CreateExpression(WildCardTypes wildCardTypesAsEnum, string wildCard)
        {
            switch (wildCardTypesAsEnum)
            {
                case WildCardTypes.WildCardStart:
                    string newstringStart = wildCard.TrimEnd(new[] { '*' });
                    return referenceString => referenceString.StartsWith(newstringStart, StringComparison.InvariantCultureIgnoreCase);

                case WildCardTypes.WildCardEnd:
                    string newstringEnd = wildCard.TrimStart(new[] { '*' });
                    return referenceString => referenceString.EndsWith(newstringEnd, StringComparison.InvariantCultureIgnoreCase);

                case WildCardTypes.WildCardEndAndStart:
                    string newstringBoth = wildCard.Trim(new[] { '*' });
                    return referenceString => referenceString.Contains(newstringBoth, StringComparison.InvariantCultureIgnoreCase);

                default:
                    return referenceString => string.Equals(referenceString, wildCard, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        private static bool IsExcluded(IIpAddress ipRangeBegin, IIpAddress ipRangeEnd, IIpAddress ipAddressToCheck)
        {
            return ipRangeBegin <= ipAddressToCheck && ipAddressToCheck <= ipRangeEnd;
        }
    }

    /// <summary>
    /// Builds a new asset from the given name, domain and IP address and runs the same exclusion
    /// checks. Setting IPv6 empty means an empty ipAddress makes IsExcluded try GetIpAddress first.
    /// </summary>
    public bool AssetIsExcluded(string assetName, string domain, string ipAddress)
    {
        ScanningAsset asset = assetFactory.Create();
        asset.AssetName = assetName;
        asset.Domain = domain;
        asset.IpAddress = ipAddress;
        asset.IpAddressV6 = string.Empty;
        return IsExcluded(asset);
    }

    /// <summary>
    /// Returns early when a SID is already known, the asset is Windows 2000, or the user name or
    /// domain is missing. Otherwise it lists the top-level keys of HKEY_USERS through the WMI
    /// registry method and passes the names to FindLoggedOnUserSid as candidate SIDs. An
    /// enumeration error or a null result leaves the SID unset.
    /// </summary>
    private void LoadLoggedOnUserSid(ScanningAsset scanningAsset)
    {
        if (!(string.IsNullOrWhiteSpace(scanningAsset.LoggedOnUserSID)) ||
            scanningAsset.IsWin2000 ||
            string.IsNullOrEmpty(scanningAsset.UserName) ||
            string.IsNullOrEmpty(scanningAsset.UserDomain))
        {
            return;
        }

        scanningAsset.LogSection(LogSection.SECTION_WMI, LogLevel.LOGGING_DEBUG_LEVEL, "Getting SID of current user");

        string[] subkeys = null;
        try
        {
            // The shared parameter object is reused, so both values are set before the call: the
            // HKEY_USERS hive and an empty subkey name, which lists the hive's root.
            scanningAsset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_USERS;
            scanningAsset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = string.Empty;
            using ManagementBaseObject mboRegSubKeys = scanningAsset.WmiInfo.InvokeRegistryMethod("EnumKey", scanningAsset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());
            if (mboRegSubKeys != null)
            {
                subkeys = (string[])mboRegSubKeys.Properties["sNames"].Value;
            }
        }
        catch (Exception ex)
        {
            scanningAsset.DBG("Error invoking enumkeu during get user sid for computer scanning", ex);
        }

        if (subkeys == null)
        {
            return;
        }

        FindLoggedOnUserSid(scanningAsset, subkeys);
    }

    /// <summary>
    /// Skips names of 10 characters or fewer and names whose last 8 characters are "_classes" in
    /// any case. Each remaining name is looked up as a Win32_SID instance, and its account name and
    /// domain are compared with the asset's user, ignoring case. The first match sets
    /// LoggedOnUserSID and ends the loop; if nothing matches, the SID stays unset.
    /// </summary>
    private static void FindLoggedOnUserSid(ScanningAsset scanningAsset, string[] subkeys)
    {
        foreach (string subkey in subkeys)
        {
            // The length test runs first, so Substring is only reached on names longer than 10
            // characters and never reads before the start of the string.
            if ((subkey.Length <= 10) || (subkey.Substring(subkey.Length - 8, 8).ToLower() == "_classes"))
                continue;

            try
            {
                ManagementPath wmiPath = new ManagementPath(@"Win32_SID.SID='" + subkey + "'");
                using ManagementObject mo = new ManagementObject(scanningAsset.WmiInfo.OmsWMI, wmiPath, null);
                if (mo["Accountname"] != null && mo["Accountname"].ToString().ToLowerInvariant() == scanningAsset.UserName.ToLower()
                    && mo["ReferencedDomainName"].ToString().ToLowerInvariant() == scanningAsset.UserDomain.ToLower())
                {
                    scanningAsset.LoggedOnUserSID = subkey;
                    scanningAsset.DBG("Set 'LoggedOnUserSID' to : " + subkey);
                    break;
                }
            }
            catch (COMException comException)
            {
                int errorCode = comException.ErrorCode;
                // These two COM error codes end the whole search instead of moving on to the next
                // subkey. Any other COM error is logged, and the loop continues.
                if (errorCode == unchecked((int)0x80070422) || errorCode == unchecked((int)0x800706BA))
                {
                    break;
                }
                scanningAsset.DBG("COM Error scanning wmi during get user sid", comException);
            }
            catch (Exception ex)
            {
                scanningAsset.DBG("Error scanning wmi during get user sid", ex);
            }
        }
    }

    /// <summary>
    /// Deletes every tblAssets row with the asset's MAC whose assettype is 0 or 3. A blank or
    /// whitespace MAC returns before any query runs.
    /// </summary>
    public void DeleteUnknownDevice(ScanningAsset asset, IDbConnection connection)
    {
        if (string.IsNullOrWhiteSpace(asset.Mac))
        {
            return;
        }

        database.ExecuteNonQuery(connection, "delete from tblAssets where mac=@mac and (assettype=0 or assettype=3)", database.NewDBParameter("@mac", asset.Mac));
    }
}
