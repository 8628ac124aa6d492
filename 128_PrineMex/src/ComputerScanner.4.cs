/*
 * Runs several per-asset sections of a Windows computer scan, writing results through the database
 * connection passed into each method. The driver and cluster-log sections first ask the asset
 * whether the section is due, and the driver sections replace the stored rows for the asset with
 * freshly scanned ones before stamping the section's last-scan time. The OS version update reads
 * registry values with fallbacks and writes build number and version to tblAssets. The event log
 * and performance counter sections depend on a WMI check, and both end by saving the scanned
 * credentials whether or not their scan succeeded. The AWS routine runs when other computer assets
 * share the scanned asset's MAC. It moves the AWS rows of the first asset found with that MAC onto
 * the scanned asset and deletes the found asset.
 */
using System;
using System.Data;
using System.Linq;
using System.Management;
using Miletra.Scanning.Extensions;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.DriverScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Interfaces;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Returns without logging when the asset reports the section is not due. The database time is
    /// taken before scanning, so the stored last-scan time marks the start of the run.
    /// UpdateLastScan also runs after a failure that was caught and handed to
    /// HandleConnectionError.
    /// </summary>
    private void ScanPnpSignedDrivers(IScanningAsset asset, WmiScanningTarget target, IDbConnection conn)
    {
        if (!asset.OkToScan("PNPSIGNEDDRIVERS"))
        {
            return;
        }

        var databaseTime = dateTimeService.GetDatabaseDateTime();
        try
        {
            Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, "Starting pnp signed driver scan.", LoggingType.TraceItem);

            // ToList materializes the scan result once, so the count, the per-driver debug lines
            // and the save all work on the same list.
            var drivers = driverScanningManager.ScanPnpSignedDrivers(target).ToList();
            Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, $"{drivers.Count} pnp signed drivers found.", LoggingType.TraceItem);
            // Per-driver lines are built only when debug logging is enabled for this section, so
            // no message strings are formatted for each driver otherwise.
            if (Logger.ShouldBeLogged(LogSection.ASSET_DRIVERS, LogLevel.DEBUG))
            {
                foreach (var driver in drivers)
                {
                    Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, $"Pnp signed driver with device id {driver.DeviceId} was scanned. \r\n                            {(string.IsNullOrWhiteSpace(driver.PnpSignedDriverUni.DeviceName) ? "No device name found." : $"Device name: {driver.PnpSignedDriverUni.DeviceName}.")} \r\n                            {(string.IsNullOrWhiteSpace(driver.PnpSignedDriverUni.Description) ? "No description found." : $"Description: {driver.PnpSignedDriverUni.Description}.")}", LoggingType.TraceItem);
                }
            }
            // Old rows are removed only after the scan call has returned. If the scan throws, the
            // previously stored drivers stay in place; otherwise removing and then saving leaves
            // one fresh set for the asset.
            driverScanningManager.RemoveOldPnpSignedDriversByAssetId(target.AssetId);
            driverScanningManager.SavePnpSignedDrivers(drivers, asset);
        }
        catch (Exception ex)
        {
            // The uppercased name equals PNPSIGNEDDRIVERS, the same section key used with OkToScan
            // and UpdateLastScan.
            scanningBase.HandleConnectionError(ex, asset, "PnpSignedDrivers".ToUpperInvariant(), conn);
        }

        asset.UpdateLastScan("PNPSIGNEDDRIVERS", databaseTime, conn, database);

        Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, "Finished pnp signed driver scan.", LoggingType.TraceItem);
    }

    /// <summary>
    /// When the section is not due, stored printer-driver scan errors are still cleared if the
    /// wait-time table sets this section's mode to None. The indexer expects TblWaitTime to contain
    /// a PRINTERDRIVERS entry whenever the table is present.
    /// </summary>
    private void ScanPrinterDrivers(IScanningAsset asset, WmiScanningTarget target, IDbConnection conn)
    {
        if (!asset.OkToScan("PRINTERDRIVERS"))
        {
            if (asset.TblWaitTime != null && asset.TblWaitTime["PRINTERDRIVERS"].Mode == ScanItemMode.None)
            {
                driverScanningManager.RemoveOldPrinterDriverScanErrors(target.AssetId);
            }
            return;
        }

        // Errors, linked devices and drivers for the asset are all cleared before scanning. The
        // rows written by the scan call and by SavePrinterDrivers therefore replace earlier data
        // rather than adding to it.
        driverScanningManager.RemoveOldPrinterDriverScanErrors(target.AssetId);
        driverScanningManager.RemoveOldPrinterDriverDeviceByAssetId(target.AssetId);
        driverScanningManager.RemoveOldPrinterDriversByAssetId(target.AssetId);

        Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, "Starting printer driver scan.", LoggingType.TraceItem);

        // The time is taken after clearing but before the scan, and is used as this section's
        // last-scan stamp.
        var databaseTime = dateTimeService.GetDatabaseDateTime();
        var drivers = driverScanningManager.ScanPrinterDriverCompletelyAndSaveLinkedDevices(target, asset).ToList();

        Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, $"{drivers.Count} printer drivers found.", LoggingType.TraceItem);
        if (Logger.ShouldBeLogged(LogSection.ASSET_DRIVERS, LogLevel.DEBUG))
        {
            foreach (var driver in drivers)
            {
                Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, "Printer driver " + driver.PrinterDriverUni.Name + " was scanned.", LoggingType.TraceItem);
            }
        }

        driverScanningManager.SavePrinterDrivers(drivers, asset);
        // The stamp is written only after the save returns; nothing in this method catches
        // exceptions, so a throwing scan or save leaves it unset.
        asset.UpdateLastScan("PRINTERDRIVERS", databaseTime, conn, database);

        Logger.LogSection(LogSection.ASSET_DRIVERS, LogLevel.DEBUG, asset, "Finished printer driver scan.", LoggingType.TraceItem);
    }

    /// <summary>
    /// OSBuildNumber is set first. OSVersion is then resolved from ReleaseId, reading the path
    /// flagged true (logged as WOW6432Node) before the plain one. A result equal to "not found" in
    /// any case, after trimming, counts as missing. The method falls back to DisplayVersion when no
    /// usable ReleaseId remains or it reads 2009. Example: ReleaseId reads 2009 and the first
    /// DisplayVersion read returns a value, so that value becomes OSVersion; if both DisplayVersion
    /// reads give nothing usable, 2009 is kept.
    /// </summary>
    private void UpdateOsVersion(ScanningAsset asset, IDbConnection sqlConnection)
    {
        //wow6432Node
        UpdateOsBuildNumber(asset);

        asset.OSVersion = registryScanning.GetRemoteVariable(asset, RegistryValues.ReleaseId(true).RegHive, RegistryValues.ReleaseId(true).Key, RegistryValues.ReleaseId(true).Value);
        Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, $"OS version found in WOW6432Node for ReleaseId: {asset.OSVersion}", LoggingType.TraceItem);
        // Through the null-conditional chain, a null first read skips this retry and goes straight
        // to the DisplayVersion fallback below.
        if (asset.OSVersion?.ToLowerInvariant()?.Trim() == "not found")
        {
            //normal
            asset.OSVersion = registryScanning.GetRemoteVariable(asset, RegistryValues.ReleaseId(false).RegHive, RegistryValues.ReleaseId(false).Key, RegistryValues.ReleaseId(false).Value);
            Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, $"OS version found for ReleaseId: {asset.OSVersion}", LoggingType.TraceItem);
            if (asset.OSVersion?.ToLowerInvariant()?.Trim() == "not found")
            {
                // Setting null here lets the check below take the DisplayVersion path instead of
                // storing the literal text.
                asset.OSVersion = null;
            }
        }

        if (string.IsNullOrEmpty(asset.OSVersion) || asset.OSVersion.ToLowerInvariant().Trim() == "not found" || asset.OSVersion == "2009")
        {
            var displayVersion = registryScanning.GetRemoteVariable(asset, RegistryValues.DisplayVersion(true).RegHive, RegistryValues.DisplayVersion(true).Key, RegistryValues.DisplayVersion(true).Value);
            Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, $"OS version found in WOW6432Node for DisplayVersion: {displayVersion}", LoggingType.TraceItem);
            if (string.IsNullOrEmpty(displayVersion) || displayVersion.ToLowerInvariant() == "not found")
            {
                displayVersion = registryScanning.GetRemoteVariable(asset, RegistryValues.DisplayVersion(false).RegHive, RegistryValues.DisplayVersion(false).Key, RegistryValues.DisplayVersion(false).Value);
                Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, $"OS version found for DisplayVersion: {displayVersion}", LoggingType.TraceItem);
            }

            // Only a usable DisplayVersion overwrites OSVersion. Otherwise OSVersion keeps
            // whatever the ReleaseId steps left: null, empty or 2009.
            if (!string.IsNullOrEmpty(displayVersion) && displayVersion.ToLowerInvariant().Trim() != "not found")
            {
                asset.OSVersion = displayVersion;
            }
        }

        // Build number and version are written in one statement. A failed update is only logged,
        // and the scan goes on with the values already set on the asset.
        try
        {
            database.ExecuteNonQuery(sqlConnection, "UPDATE tblAssets SET buildnumber = @buildnumber, version = @version WHERE AssetID = @assetid",
                new[]
                {
                    database.NewDBParameter("@buildnumber", asset.OSBuildNumber),
                    database.NewDBParameter("@version", asset.OSVersion),
                    database.NewDBParameter("@assetid", asset.AssetIdNumeric)
                });
        }
        catch (Exception err)
        {
            Logger.DBG(err, "Error updating build and version during normal scan");
        }
    }

    /// <summary>
    /// Reads the Ubr DWORD from both registry paths and stores the larger parsed value as a string.
    /// A read that does not parse as an int counts as 0. For example, "1906" and "not found" give
    /// "1906", and two failed reads give "0", so OSBuildNumber is never left null here.
    /// </summary>
    private void UpdateOsBuildNumber(ScanningAsset asset)
    {
        var currentVersionBuildNumber = registryScanning.GetRemoteVariableDWORD(asset,
            (uint)RegistryValues.Ubr(true).RegHive, RegistryValues.Ubr(true).Key, RegistryValues.Ubr(true).Value
        );
        Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset,
            $"OS build found in WOW6432Node for CurrentVersion: {currentVersionBuildNumber}", LoggingType.TraceItem);

        var installedUpdatesBuildNumber = registryScanning.GetRemoteVariableDWORD(asset,
            (uint)RegistryValues.Ubr(false).RegHive, RegistryValues.Ubr(false).Key, RegistryValues.Ubr(false).Value
        );
        Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset,
            $"OS build found for CurrentVersion: {installedUpdatesBuildNumber}", LoggingType.TraceItem);

        var parsedCurrentVersionBuildNumber = int.TryParse(currentVersionBuildNumber, out var parsed) ? parsed : 0;
        var parsedInstalledUpdatesBuildNumber = int.TryParse(installedUpdatesBuildNumber, out var parsed2) ? parsed2 : 0;
        asset.OSBuildNumber = Math.Max(parsedCurrentVersionBuildNumber, parsedInstalledUpdatesBuildNumber).ToString();
    }

    /// <summary>
    /// Records the attempt and deletes old scan errors before any connection test, so both happen
    /// even when WMI cannot be reached. After a successful WMI check, it refreshes the Windows
    /// version and the asset's per-section last-scanned times, then runs the event log scan.
    /// Last-seen is written only if that scan completes. Exceptions inside the scan block are
    /// logged, not rethrown.
    /// </summary>
    private void ScanEventLog2(ScanningAsset scanningAsset, IDbConnection sqlConnection)
    {
        Logger.LogSection(LogSection.ASSET_EVENTLOG, LogLevel.DEBUG, scanningAsset, "Starting eventlog scan", LoggingType.TraceItem);

        WriteLastTried(scanningAsset, sqlConnection);
        DeleteOldScanErrors(scanningAsset, sqlConnection);

        if (CheckWMI("root\\cimv2", scanningAsset, sqlConnection, VerifyEventLogOnlyComputer))
        {
            try
            {
                wmiScanningManager.GetWindowsVersion(scanningAsset, sqlConnection, LogSection.ASSET_EVENTLOG, false);

                using (var context = new DatabaseContext(sqlConnection))
                {
                    // A short-lived context loads the stored per-section last-scanned times onto
                    // the asset, which LsEventLog receives with them already set.
                    scanningAsset.SectionLastScannedTimes = assetManager.GetLastScannedTimes(scanningAsset.AssetIdNumeric, context);
                }

                eventLogScanning.LsEventLog(scanningAsset, "EVENTLOG", sqlConnection);
                WriteLastSeen(scanningAsset, sqlConnection);
                Logger.LogSection(LogSection.ASSET_EVENTLOG, LogLevel.DEBUG, scanningAsset, "Successfully scanned eventlog", LoggingType.TraceItem);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ASSET_EVENTLOG, LogLevel.DEBUG, scanningAsset, "Error scanning eventlog", LoggingType.TraceItem);
                Logger.Info(scanningAsset, ex, "Error during event scan");
            }
        }
        else
        {
            Logger.LogSection(LogSection.ASSET_EVENTLOG, LogLevel.DEBUG, scanningAsset, "Could not connect to perform eventlog scan", LoggingType.TraceItem);
        }

        // Runs after success, failure or a failed WMI check alike, and logs under the release-id
        // section.
        scannedCredentialsManager.SaveScannedCredentials(scanningAsset, sqlConnection, LogSection.ASSET_OS_WMI_RELEASEID);
    }

    /// <summary>
    /// Removes the asset's previous PERFORMANCECOUNTERS error first, so after this method any
    /// stored error of that type comes from this run. A WMI ManagementException is recorded as a
    /// new asset error carrying its message. Any other exception is only logged and leaves no
    /// stored error.
    /// </summary>
    private void ScanPerformanceCounters(ScanningAsset scanningAsset, IDbConnection sqlConnection)
    {
        Logger.LogSection(LogSection.ASSET_PERFORMANCECOUNTERS, LogLevel.DEBUG, scanningAsset, "Starting performance counters scan", LoggingType.TraceItem);

        RemoveAssetError(scanningAsset, AssetErrorType.PERFORMANCECOUNTERS, sqlConnection);
        if (CheckWMI("root\\cimv2", scanningAsset, sqlConnection, VerifyEventLogOnlyComputer))
        {
            try
            {
                using (var context = new DatabaseContext(sqlConnection))
                {
                    scanningAsset.SectionLastScannedTimes = assetManager.GetLastScannedTimes(scanningAsset.AssetIdNumeric, context);
                }

                // The scan reuses the asset's existing WMI connection and configured metrics. The
                // scan time comes from the database clock after the scan returns, and the result
                // is saved with the asset's numeric id.
                var scan = performanceCountersManager.Scan(scanningAsset.WmiInfo.OmsWMI, scanningAsset.PerformanceMetrics);
                scan.AssetId = scanningAsset.AssetIdNumeric;
                scan.ScanDateTime = dateTimeService.GetDatabaseDateTime();
                performanceCountersManager.Save(scan, sqlConnection);

                WriteLastPerformanceScan(scanningAsset, sqlConnection);
                Logger.LogSection(LogSection.ASSET_PERFORMANCECOUNTERS, LogLevel.DEBUG, scanningAsset, "Successfully scanned performance counters", LoggingType.TraceItem);
            }
            catch (ManagementException wmiEx)
            {
                var error = new AssetError
                {
                    AssetId = scanningAsset.AssetIdNumeric,
                    Errortype = AssetErrorType.PERFORMANCECOUNTERS,
                    ErrorText = "Scan issue found during performance scanning: " + wmiEx.Message + "."
                };

                assetErrorManager.Add(error);
                Logger.LogSection(LogSection.ASSET_PERFORMANCECOUNTERS, LogLevel.ERROR, scanningAsset, "Error executing performance counters scan", LoggingType.TraceItem);
                Logger.Info(scanningAsset, wmiEx, "Error during performance counters scan");
                // ErrorInformation is a disposable ManagementBaseObject; it is released here after
                // the exception message was copied into the error text.
                wmiEx.ErrorInformation?.Dispose();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ASSET_PERFORMANCECOUNTERS, LogLevel.ERROR, scanningAsset, "Error executing performance counters scan", LoggingType.TraceItem);
                Logger.Info(scanningAsset, ex, "Error during performance counters scan");
            }
        }
        else
        {
            Logger.LogSection(LogSection.ASSET_PERFORMANCECOUNTERS, LogLevel.DEBUG, scanningAsset, "Could not connect to perform performance counters scan", LoggingType.TraceItem);
        }

        scannedCredentialsManager.SaveScannedCredentials(scanningAsset, sqlConnection, LogSection.ASSET_OS_WMI_RELEASEID);
    }

    /// <summary>
    /// Merges only when at least one other computer asset shares this asset's MAC and this asset
    /// has no tblAWSInstance row. The first asset found by MAC is passed as the one to remove. This
    /// asset is kept and marked HostType.Instance. A found asset with an empty AssetID or the id -1
    /// is skipped.
    /// </summary>
    public void AwsAssetCheckAndMerge(ScanningAsset asset, IDbConnection sqlConnection)
    {
        if (!CountAssetsWithSameMac(asset, sqlConnection))
        {
            return;
        }

        if (HasAwsInstance(asset, sqlConnection))
        {
            return;
        }

        Logger.LogSection(LogSection.ASSET_MERGING, LogLevel.DEBUG, asset, $"Checking if AWS asset {asset.AssetUnique} with id {asset.AssetID} needs to be merged", LoggingType.TraceItem);
        var destinationAsset = FindAssetByMac(sqlConnection, asset.Mac);
        if (destinationAsset != null && !string.IsNullOrEmpty(destinationAsset.AssetID) && !destinationAsset.AssetID.Equals("-1"))
        {
            MergeAwsAsset(destinationAsset, asset, sqlConnection);
            asset.HostType = HostType.Instance;
        }
    }

    /// <summary>
    /// Counts assets of the computer type with this MAC whose AssetUnique differs from this
    /// asset's; the result is true when that count is above zero.
    /// </summary>
    private bool CountAssetsWithSameMac(IScanningAsset asset, IDbConnection conn)
    {
        return database.ExecuteScalar(conn,
            "SELECT COUNT(1) FROM tblAssetMacAddress\r\n                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetMacAddress.AssetID\r\n                WHERE tblAssetMacAddress.Mac = @mac AND AssetUnique != @assetUnique AND Assettype = @Assettype",
            new[]
            {
                database.NewDBParameter("@mac", asset.Mac),
                database.NewDBParameter("@assetUnique", asset.AssetUnique),
                database.NewDBParameter("@Assettype", AssetTypes.Computer)
            }).FixDbNullInt() > 0;
    }

    /// <summary>
    /// Only whether a row exists matters; the instanceId values themselves are not read.
    /// </summary>
    private bool HasAwsInstance(IScanningAsset asset, IDbConnection conn)
    {
        using (var dt = database.ExecuteDataset(conn,
            "SELECT instanceId FROM tblAWSInstance WHERE AssetId = @AssetId",
            new[]
            {
                database.NewDBParameter("@AssetId", asset.AssetIdNumeric),
            }))
        {
            return dt.Rows.Count > 0;
        }
    }

    /// <summary>
    /// Merge logging and the merge comment are added first, while both assets still exist. The AWS
    /// container and instance rows are then repointed from the removed asset to the kept one before
    /// the asset row is deleted. The delete is issued first with the numeric id and then with the
    /// string id, and only the second call's affected-row count is logged.
    /// </summary>
    private void MergeAwsAsset(IScanningAsset remove, IScanningAsset keep, IDbConnection conn)
    {
        var mergeResult = $"Merged asset {remove.AssetID} with asset unique {remove.AssetUnique} " +
                          $"into asset {keep.AssetID} with asset unique {keep.AssetUnique}";
        Logger.LogSection(LogSection.ASSET_MERGING, LogLevel.DEBUG, keep, mergeResult, LoggingType.TraceItem);

        assetMerger.AddMergeLoggingAndComment(remove, keep, conn, "[MERGE] Merged Aws Asset " + remove.AssetUnique + " into asset " + keep.AssetUnique);
        Logger.Info("[MERGE] " + mergeResult);

        database.ExecuteNonQuery(conn,
            "UPDATE tblAWSContainer SET AssetId = @newAssetId WHERE AssetID = @oldAssetID",
            new[]
            {
                database.NewDBParameter("@newAssetId", keep.AssetIdNumeric),
                database.NewDBParameter("@oldAssetID", remove.AssetIdNumeric)
            });

        database.ExecuteNonQuery(conn,
            "UPDATE tblAWSInstance SET AssetId = @newAssetId WHERE AssetID = @oldAssetID",
            new[]
            {
                database.NewDBParameter("@newAssetId", keep.AssetIdNumeric),
                database.NewDBParameter("@oldAssetID", remove.AssetIdNumeric)
            });

        database.ExecuteNonQuery(conn,
            "DELETE FROM tblAssets WHERE AssetId = @AssetId",
            new[]
            {
                database.NewDBParameter("@AssetId", remove.AssetIdNumeric),
            });

        Logger.Info($"Merge AWS Asset into Windows: deleting asset {remove.AssetUnique} with id {remove.AssetID}, merging into {keep.AssetUnique} with id {keep.AssetID}");

        var affectedRows = database.ExecuteNonQuery(conn,
            "DELETE FROM tblAssets WHERE AssetId = @AssetId",
            new[]
            {
                database.NewDBParameter("@AssetId", remove.AssetID),
            });

        Logger.Info($"Merge AWS Asset into Windows: affected rows: {affectedRows}");
    }

    /// <summary>
    /// Matches on the lowercased MAC and copies AssetId and AssetUnique from the first row into a
    /// new factory asset. The query has no ORDER BY, so when several assets share the MAC, the
    /// database decides which row comes first. With no rows, the factory asset is returned without
    /// those fields set and a message is logged.
    /// </summary>
    private ScanningAsset FindAssetByMac(IDbConnection connection, string mac)
    {
        using (var dt = database.ExecuteDataset(connection,
               "SELECT tblAssets.AssetId, tblAssets.AssetUnique FROM tblAssetMacAddress JOIN tblAssets on tblAssets.AssetId = tblAssetMacAddress.AssetId WHERE tblAssetMacAddress.Mac = @macAddress",
               new[]
               {
                   database.NewDBParameter("@macAddress", mac?.ToLower()),
               }))
        {
            var asset = assetFactory.Create();
            if (dt != null && dt.Rows.Count > 0)
            {
                asset.AssetID = dt.Rows[0]["AssetId"].ToString();
                asset.AssetUnique = dt.Rows[0]["AssetUnique"].ToString();
            }
            else
            {
                Logger.Info("No instance could be found that has a Mac Address of " + mac);
            }

            return asset;
        }
    }

    /// <summary>
    /// Returns early for a null asset, a blank AssetUnique or IP address, or a stopped scan; the
    /// start message is logged before that check. Going further requires feature access from the
    /// license and a Some or All mode on the wait-time entry fetched with 82.
    /// exchangeManager.IsScanNow then decides, per asset, whether to continue.
    /// </summary>
    private void ScanExchange(ScanningAsset asset, IDbConnection conn)
    {
        Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, "Start of Exchange scanning", LoggingType.TraceItem);
        if (asset == null || string.IsNullOrWhiteSpace(asset.AssetUnique) || asset.StopScanning || string.IsNullOrWhiteSpace(asset.IpAddress))
        {
            return;
        }

        if (scanConfig.LicenseCache.License.HasAccessToFeatures())
        {
            var scanInterval = scanConfig.TsysWaitTime.GetData(82);
            if (scanInterval.Mode == ScanItemMode.Some || scanInterval.Mode == ScanItemMode.All)
            {
                using (var ctx = new DatabaseContext(conn))
                {
                    if (!exchangeManager.IsScanNow(asset.AssetIdNumeric, scanInterval.WaitDays, scanInterval.Mode, ctx))
                    {
                        return;
                    }
                }

                var accounts = asset.Credentials.Get(CredentialFamily.OperatingSystem);
                // If an Exchange service is found running with the asset's operating-system
                // credentials, a rescan by asset id with ScanMethod.Exchange is started and
                // nothing more is done here.
                if (exchangeManager.HasRunningExchangeService(asset.IpAddress, accounts))
                {
                    AssetRescanService.ScanAssetById(asset.AssetIdNumeric, ScanMethod.Exchange, false, conn, 0, 15, PerformanceMetrics.All);
                    return;
                }

                Logger.LogSection(LogSection.ASSET_EXCHANGESERVERST, LogLevel.DEBUG, asset, "No Exchange services found.", LoggingType.TraceItem);
            }
            else
            {
                Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, "Exchange scanning is disabled.", LoggingType.TraceItem);
            }
        }
        else
        {
            Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, "Skipping Exchange scan due to outdated unlimited asset license.", LoggingType.TraceItem);
        }
    }

    /// <summary>
    /// The cluster node is queried over WMI before the section check, so that query runs even when
    /// the section is not due; a null node ends the method. Asset collector scans bypass the
    /// interval check. On the scanning path, the operating-system credentials are passed as
    /// SystemCredential to the log scan, together with the node stored for this asset. Afterwards,
    /// the last-scanned times are refreshed and the section is stamped.
    /// </summary>
    private void ScanWindowsClusterLogs(ScanningAsset asset, string scanSection, IDbConnection conn)
    {
        var clusterNode = windowsClusterNodeManager.ScanWindowsCluster(asset.WmiInfo.OmsWMI, asset.WmiInfo.Options);
        if (clusterNode == null)
        {
            return;
        }

        if (!asset.OkToScan(scanSection))
        {
            return;
        }

        var scanInterval = scanConfig.TsysWaitTime.GetData(83);
        KeyRing allCredentials = null;

        try
        {
            if (scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                if (scanInterval.Mode == ScanItemMode.Some || scanInterval.Mode == ScanItemMode.All)
                {
                    using (var ctx = new DatabaseContext(conn))
                    {
                        if (asset.ScanMethod != ScanMethod.AssetCollector && !assetManager.IsScanNow(asset.AssetIdNumeric, scanInterval.WaitDays, scanInterval.Mode, LogSection.ASSET_WMI_CLUSTER, ctx))
                        {
                            return;
                        }
                        allCredentials = scanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, true, LogSection.ASSET_WMI_CLUSTER);
                        // The cast requires every operating-system credential to be a
                        // SystemCredential; any other type would throw InvalidCastException inside
                        // the try.
                        var systemCredentials = allCredentials.Get(CredentialFamily.OperatingSystem).Select(s => (SystemCredential)s).ToList();
                        var databaseTime = dateTimeService.GetDatabaseDateTime();

                        WindowsClusterNode connectionNode = windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(asset.AssetIdNumeric, ctx);
                        windowsClusterLogManager.ScanWindowsClusterLogs(systemCredentials, connectionNode, databaseTime, ctx);

                        FillLastScannedTimes2(asset, conn);
                        asset.UpdateLastScan(scanSection, databaseTime, conn, database);
                        return;
                    }
                }
            }

            // Reached when the license check fails or the interval mode is neither Some nor All,
            // because the scanning path returns inside the using block.
            Logger.LogSection(LogSection.ASSET_OS_WMI_RELEASEID, LogLevel.DEBUG, asset, "Skipping Windows Cluster log scan due to outdated unlimited asset license.", LoggingType.TraceItem);
        }
        finally
        {
            // The finally block disposes the LAPS credentials on every exit, including early
            // returns and exceptions. The null check covers exits taken before the credentials
            // were fetched.
            allCredentials?.DisposeLapsCredentials();
        }
    }
}
