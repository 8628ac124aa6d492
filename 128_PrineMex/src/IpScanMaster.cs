/*
 * IpScanMaster makes one pass per ScanAsync call. It picks the enabled IP ranges and asset groups
 * that are due, queues their addresses or assets for scanning, then stamps the last-scan time and
 * clears ScanNow for each one it handled. A static interrupt flag is checked between items, and
 * one lock serializes a pass with Interrupt, so Interrupt clears the database scan-now flags only
 * after any running pass has let go. ResetInterrupt must be called before passes do any work
 * again. AssetIpUpdater writes a detected IP onto an asset only if the stored IP still equals the
 * expected one, and reports whether the row changed.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;

internal sealed class IpScanMaster
{
    #region private variables
    /// <summary>
    /// Set by Interrupt and read by every loop here; once true it stays true until ResetInterrupt,
    /// so each later ScanAsync call returns without scanning.
    /// </summary>
    private static bool _interrupt = false;
    /// <summary>
    /// Held for a whole scanning pass and by Interrupt, so the scan-now flags are cleared only
    /// while no pass is queueing items.
    /// </summary>
    private static readonly object MyLock = new object();
    #endregion


    public static void Interrupt(IScanConfig scanConfig, IDB db)
    {
        // Set before taking the lock so a pass already holding it stops at its next check and
        // releases the lock soon.
        _interrupt = true;
        lock (MyLock)
        {
            using (var conn = db.NewDbConnection())
            {
                db.ExecuteNonQuery(conn, "UPDATE tsysASServers SET IPscannow=0 WHERE servername=@servername",
                                                db.NewDBParameter("@servername", scanConfig.ThisServer));
                db.ExecuteNonQuery(conn, "UPDATE tsysIPscanranges SET ScanNow=0 WHERE servername=@servername",
                                               db.NewDBParameter("@servername", scanConfig.ThisServer));
                // This statement has no WHERE clause, so it stamps the current database time on
                // the AsServers and IpScanRanges columns of every tsysupdate row.
                db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET AsServers=" + scanConfig.SqlRepository.GetCurrentDateSql + ", IpScanRanges=" + scanConfig.SqlRepository.GetCurrentDateSql,
                                               Array.Empty<IDbDataParameter>());
            }
        }
    }

    public static void ResetInterrupt()
    {
        _interrupt = false;
    }

    private static void HandleIpRanges(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService)
    {
        // Disabled ranges are never considered, whatever their ScanNow or schedule values.
        var rows = scanConfig.TsysIpScanRanges.GetData().Where(q => q.Enabled);

        foreach (var row in rows)
        {
            if (_interrupt) return;

            bool scanNow = false;

            // Read per row, so in a long pass each range is compared with the database time at the
            // moment it is reached.
            DateTime lastLoop = dateTimeService.GetDatabaseDateTime();

            // A manual ScanNow wins, then a positive recurring interval, and only otherwise does
            // the row's own schedule decide.
            if (row.ScanNow)
            {
                scanNow = true;
            }
            else if (row.Recurring && row.RecurringSeconds > 0)
            {
                var interval = new TimeSpan(0, 0, row.RecurringSeconds);
                // Example: RecurringSeconds 3600 and LastScan 10:00 make the range due once
                // database time reaches 11:00; a range never scanned is due at once.
                if (row.LastScan == null || row.LastScan + interval <= lastLoop)
                {
                    scanNow = true;
                }
            }
            else
            {
                scanNow = row.IsScheduledNow(lastLoop);
            }

            if (scanNow)
            {
                // HandleIpRangeNow catches its own exceptions, so the range is still marked
                // scanned and ScanNow cleared even if queueing failed or was interrupted part way.
                HandleIpRangeNow(row);

                using (var db2 = db.NewDbConnection())
                {
                    db.ExecuteNonQuery(db2, "UPDATE tsysIPscanranges SET lastipscan=" + scanConfig.SqlRepository.GetCurrentDateSql + ", ScanNow=0 WHERE IprangeID=@IprangeID",
                                               db.NewDBParameter("@IprangeID", row.Id));
                    db.ExecuteNonQuery(db2, "UPDATE tsysupdate SET IpScanRanges=" + scanConfig.SqlRepository.GetCurrentDateSql,
                                               Array.Empty<IDbDataParameter>());
                }
            }
        }
    }

    private static void HandleAssetGroups(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IAssetFactory assetFactory)
    {
        foreach (var row in scanConfig.TsysAssetGroupScan.GetData())
        {
            if (_interrupt) return;

            bool scanNow = false;

            DateTime lastLoop = dateTimeService.GetDatabaseDateTime();

            DayOfWeek nowDay = lastLoop.DayOfWeek;

            if (row.ScanNow)
            {
                scanNow = true;
            }
            else
            {
                if (row.Recurring && row.RecurringSeconds > 0)
                {
                    var interval = new TimeSpan(0, 0, row.RecurringSeconds);
                    if (row.LastScan == null || row.LastScan + interval <= lastLoop)
                    {
                        scanNow = true;
                    }
                }
                else
                {
                    // A null schedule means the group has no scan time on this weekday and is
                    // never due by schedule today.
                    TimeSpan? schedule = row.GetSchedule(nowDay);
                    if (schedule != null)
                    {
                        // Example with schedule 08:00 and now 09:15: a LastScan of yesterday 08:05
                        // or today 07:30 triggers a scan, while today 08:05 does not; before 08:00
                        // nothing is due.
                        if (schedule < lastLoop.TimeOfDay)
                        {
                            //Last scan was yesterday or this day earlier after the time was passed
                            if (row.LastScan == null || ((((row.LastScan.Value.Date < lastLoop.Date) || (row.LastScan.Value.TimeOfDay < schedule)))))
                            {
                                scanNow = true;
                            }
                        }
                    }
                }
            }

            if (scanNow)
            {
                using (var db2 = db.NewDbConnection())
                {
                    // The same connection is used to read the group's members, load asset details
                    // and then update the group row.
                    HandleAssetGroupNow(row, db2, dateTimeService, assetFactory);
                    db.ExecuteNonQuery(db2, "UPDATE tsysAssetGroupScan SET " +
                                                        "LastAssetTypescan=" + scanConfig.SqlRepository.GetCurrentDateSql +
                                                        ", ScanNow=0 WHERE AssetGroupScanID=@AssetGroupScanID",
                                               db.NewDBParameter("@AssetGroupScanID", row.Id));
                    db.ExecuteNonQuery(db2, "UPDATE tsysupdate SET AssetGroupScan=" + scanConfig.SqlRepository.GetCurrentDateSql,
                                               Array.Empty<IDbDataParameter>());
                }
            }
        }
    }

    /// <summary>
    /// Waits for the first run, then queues the IP ranges and asset groups that are due for scanning
    /// </summary>
    public static async Task ScanAsync(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IAssetFactory assetFactory, IFirstRunHelper firstRunHelper)
    {
        // These settings apply only to the thread running this part; the code after the await may
        // run on another thread.
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Thread.CurrentThread.Priority = ThreadPriority.Lowest;

        await firstRunHelper.WaitForFirstRun().ConfigureAwait(false);

        try
        {
            lock (MyLock)
            {
                // Checked under the lock so a pass that starts after Interrupt has run does
                // nothing.
                if (_interrupt) return;

                if (scanConfig.TsysAsServersCache.ThisServer == null)
                {
                    //configuration not complete
                    return;
                }
                // IP ranges are always handled before asset groups, both inside the one lock.
                HandleIpRanges(scanConfig, db, dateTimeService);
                HandleAssetGroups(scanConfig, db, dateTimeService, assetFactory);
            }
        }
        catch (Exception exc)
        {
            // Errors are logged at Info level and not rethrown, so the returned task completes
            // normally.
            Logger.Info(exc, "Error during ipmaster");
        }
    }


    private static void HandleIpRangeNow(TsysIPScanRangesCachedRow row)
    {
        try
        {
            Logger.LogSection(LogSection.ProcessMaster, LogLevel.IpScanRange, "Scanning IP range: " + row.ScheduleSummary(), LoggingType.Queues);

            // Each address gets the range's ping, Windows, SSH and timeout options; an interrupt
            // leaves the remaining addresses unqueued.
            foreach (string ip in row.getRange())
            {
                if (_interrupt) break;
                Logger.LogSection(LogSection.ProcessMaster, LogLevel.IpScanRange, "Adding IP " + ip + " to queue", LoggingType.Queues);

                AssetRescanService.QueueIpScanWithOptions(ip, ScanMethod.ByIPRange, row.ToString(), row.DontPing, row.IgnoreWindows, row.IgnoreKnownWindows, row.NoSsh, row.SshPort, row.SavePingedIP, false, row.PingTimeout, false);

                // The 5 ms pause per address means a 254-address range takes at least about 1.3
                // seconds to queue.
                Thread.Sleep(5);
            }

            Logger.LogSection(LogSection.ProcessMaster, LogLevel.IpScanRange, "Done with IP range", LoggingType.Queues);
        }
        catch (Exception exc)
        {
            Logger.DBG(exc, "Error during scan range now");
        }
    }

    private static void HandleAssetGroupNow(TsysAssetGroupScanCachedRow row, IDbConnection db2, IDateTimeService dateTimeService, IAssetFactory assetFactory)
    {
        try
        {
            // Read once, so the group's DNS setting applies to every member in this pass.
            var useDns = row.UseDns;
            foreach (var assetScanInfo in row.getRange(db2))
            {
                if (_interrupt) break;
                // Entries of the unknown-asset type are queued by asset ID, through a new asset
                // filled from the database; all other entries are queued by IP.
                if ((int)assetScanInfo.Assettype == (int)AssetType.Unknownasset)
                {
                    //An actual known asset didn't get found, don't scan by IP but by AssetID
                    var scanningAsset = assetFactory.Create();
                    AssetRescanService.LoadAssetDetails(assetScanInfo.AssetID, scanningAsset, db2);
                    scanningAsset.ScanMethod = ScanMethod.ByAssetID;
                    scanningAsset.ScanMethodDescription = assetScanInfo.ScanMethodDescription;
                    scanningAsset.LoggedOn = dateTimeService.GetDatabaseDateTime();

                    // An asset whose details produced no name is not queued.
                    if (scanningAsset.AssetName != string.Empty)
                    {
                        ServiceStart.ScanProgress.AddComputerToQueue(scanningAsset, true);
                    }
                }
                else
                {
                    string ip = string.Empty;
                    string dnsName = assetScanInfo.DNSName;
                    // The IP comes from resolving the DNS name when UseDns is on and a name
                    // exists, else from the stored address; e.g. an unresolvable name falls back
                    // to the stored IP.
                    if (useDns && !string.IsNullOrWhiteSpace(dnsName))
                    {
                        string ipFromDns = IpTools.GetIpAddress(dnsName);
                        if (!string.IsNullOrWhiteSpace(ipFromDns))
                        {
                            ip = ipFromDns;
                        }
                        else
                        {
                            Logger.DBG("Use DNS name: Cannot resolve '" + dnsName + "' to IP address");
                            ip = assetScanInfo.IPAddress;
                        }
                    }

                    // Covers UseDns being off or the DNS name being blank.
                    if (string.IsNullOrWhiteSpace(ip))
                    {
                        ip = assetScanInfo.IPAddress;
                    }

                    // Entries that end with no address at all are skipped without logging.
                    if (!string.IsNullOrWhiteSpace(ip))
                    {
                        AssetRescanService.QueueIpScan(ip, ScanMethod.ByAssetID, assetScanInfo.ScanMethodDescription, false, true, false);
                    }
                }
            }
        }
        catch (Exception exc)
        {
            Logger.DBG(exc, "Error during scan group now");
        }
    }
}

internal static class AssetIpUpdater
{
    /// <summary>
    /// Updated has the same value as Stored, so results cannot tell the two apart.
    /// </summary>
    internal enum IpStoreResult { Stored, Superseded, Failed, Updated = Stored }

    /// <summary>
    /// A compare-and-set: the row changes only if its current IP, with NULL read as empty, equals
    /// expectedIpAddress, with null also read as empty. A null connection uses the connectionless
    /// ExecuteNonQuery.
    /// </summary>
    internal static IpStoreResult StoreAssetIp(IDB db, IDbConnection connection, int assetId, string expectedIpAddress, string detectedIpAddress, int locationId)
    {
        var result = connection != null
            ? db.ExecuteNonQuery(connection, @"
UPDATE tblAssets
SET    IPAddress = @IPAddress, IPnumeric = @IPnumeric, LocationID = @LocationID
WHERE  AssetID = @AssetID AND ISNULL(IPAddress, '') = @ExpectedIPAddress",
                db.NewDBParameter("@IPAddress", detectedIpAddress),
                db.NewDBParameter("@IPnumeric", (object)IpTools.IPtoIPnumeric(detectedIpAddress) ?? DBNull.Value),
                db.NewDBParameter("@LocationID", locationId),
                db.NewDBParameter("@AssetID", assetId),
                db.NewDBParameter("@ExpectedIPAddress", expectedIpAddress ?? string.Empty))
            : db.ExecuteNonQuery(@"
UPDATE tblAssets
SET    IPAddress = @IPAddress, IPnumeric = @IPnumeric, LocationID = @LocationID
WHERE  AssetID = @AssetID AND ISNULL(IPAddress, '') = @ExpectedIPAddress",
                db.NewDBParameter("@IPAddress", detectedIpAddress),
                db.NewDBParameter("@IPnumeric", (object)IpTools.IPtoIPnumeric(detectedIpAddress) ?? DBNull.Value),
                db.NewDBParameter("@LocationID", locationId),
                db.NewDBParameter("@AssetID", assetId),
                db.NewDBParameter("@ExpectedIPAddress", expectedIpAddress ?? string.Empty));
        // One row changed gives Stored; zero gives Superseded, because the asset is gone or its IP
        // changed; any other count, such as -1 or 2, gives Failed.
        return result == 1 ? IpStoreResult.Stored
               : result == 0 ? IpStoreResult.Superseded
               : IpStoreResult.Failed;
    }
}
