/*
 * Collects inventory data from a remote Windows asset over WMI and writes it to the asset's
 * database tables. It covers reliability records, uptime events, encryptable volumes, TPM,
 * antivirus status and shares with their permissions, and hands SQL Server and cluster scans to
 * other managers. Most section scans follow the same path: load the asset's existing rows, build
 * rows from the fresh WMI results, reconcile them with DatasetSynchronizer, save with
 * DataTableUpdater, then stamp the section with UpdateLastScan using a database time read before
 * scanning began. Repeated descriptive values are stored once in "Uni" lookup tables, found by a
 * lower-cased SHA-1 hash and cached in scanConfig under a lock. Static helpers convert WMI
 * event-log date strings and decode antivirus status numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using Miletra.EF.Toolkit.EFCore;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.WindowsCluster;
using PrineMex.Logging;
using PrineMex.Syncer;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.License.Permissions;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Database;
using PrineMex.Interfaces;
using ManagementException = System.Management.ManagementException;
using DbParameter = System.Data.Common.DbParameter;

namespace PrineMex
{
    public sealed partial class WmiScanningManager : IWmiScanningManager
    {
        /// <summary>
        /// Replaces the asset's tblReliabilityRecord rows with what the WMI query at wmiPath
        /// returns now. Each WMI object becomes one row whose event id, source and product are
        /// stored once in tblReliabilityRecordUni and referenced by id. Any exception from the
        /// load, query or save goes to HandleConnectionError, and the section's last-scan time is
        /// still updated afterwards.
        /// </summary>
        private void SaveReliabilityRecords(string wmiPath, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection, LogSection logSection)
        {
            DataTable originalRst = new DataTable();
            DataTable newScanRst = new DataTable();
            DataRow nrow;
            DbDataAdapter adOriginal = database.NewDbDataAdapter();
            nrow = null;
            int eventID;
            
            string productName;
            string sourceName;
            string hash;
            ManagementObjectDisposer queryManager;

            // Taken before the query runs, so the last-scan stamp records when scanning started
            // rather than when it ended.
            DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
            try
            {
                adOriginal.SelectCommand = database.NewDbCommand("SELECT * FROM tblReliabilityRecord WHERE AssetId = @AssetID", sqlConnection);
                database.AddParameterWithValue(adOriginal.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
                adOriginal.Fill(originalRst);
                // Rows built from WMI never set lastchanged, so the column must accept nulls or
                // adding them to the clone would fail.
                originalRst.Columns["lastchanged"].AllowDBNull = true;
                // Clone copies only the schema, so newScanRst starts empty but with the same
                // columns as the stored rows, which is what CompareDataSets needs.
                newScanRst = originalRst.Clone();
                queryManager = new ManagementObjectDisposer();
                try
                {
                    // OfType drops anything in the result that is not a ManagementObject. The null
                    // check below guards the remaining items.
                    foreach (ManagementObject result in queryManager.Get(wmiPath, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                    {
                        if (result != null)
                        {
                            nrow = newScanRst.NewRow();
                            nrow["AssetId"] = myScanningAsset.AssetID;
                            // These three values are reset for every object because they feed the
                            // hash, not the row. A property that is missing or fails to parse
                            // leaves eventID at 0 and the names empty.
                            eventID = 0;
                            productName = "";
                            sourceName = "";
                            foreach (PropertyData propertyName in result.Properties)
                            {
                                // Property names are lower-cased so matching does not depend on
                                // how WMI cases them. Properties not listed below are ignored.
                                switch (MyStrings.LCase(propertyName.Name))
                                {
                                    case "eventidentifier":
                                        // Each case swallows its own parse or conversion error, so
                                        // one bad property leaves only its column unset and the
                                        // rest of the row is still saved.
                                        try
                                        {
                                            eventID = int.Parse(result[propertyName.Name].ToString().Trim());
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "insertionstrings":
                                        try
                                        {
                                            // InsertionStrings is an array, so its entries are
                                            // joined with ", " and tabs are removed before capping
                                            // at 4000 characters. A null value or one that is not
                                            // a string array throws inside this try, and the
                                            // column is left unset.
                                            nrow["InsertionStrings"] = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(string.Join(", ", (string[])result[propertyName.Name]), "\t", "")), 4000, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "logfile":
                                        try
                                        {
                                            nrow["Logfile"] = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(result[propertyName.Name].ToString(), "\t", "")), 500, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "message":
                                        try
                                        {
                                            nrow["Message"] = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(result[propertyName.Name].ToString(), "\t", "")), 4000, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "productname":
                                        try
                                        {
                                            // ProductName and SourceName are not written to the
                                            // row. They are kept for the hash and for the Uni
                                            // table insert below.
                                            productName = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(result[propertyName.Name].ToString(), "\t", "")), 150, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "recordnumber":
                                        try
                                        {
                                            nrow["RecordNumber"] = int.Parse(result[propertyName.Name].ToString().Trim());
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "sourcename":
                                        try
                                        {
                                            sourceName = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(result[propertyName.Name].ToString(), "\t", "")), 150, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "timegenerated":
                                        try
                                        {
                                            // ManagementDateTimeConverter turns the DMTF datetime
                                            // string WMI returns into a DateTime. A malformed
                                            // string leaves TimeGenerated unset, and such a row
                                            // then loses any duplicate contest in
                                            // DeduplicateLatestRows.
                                            nrow["TimeGenerated"] = ManagementDateTimeConverter.ToDateTime(result[propertyName.Name].ToString().Trim());
                                        }
                                        catch
                                        {
                                        }

                                        break;

                                    case "user":
                                        try
                                        {
                                            nrow["User"] = TruncateWithLog(MyStrings.Trim(MyStrings.Replace(result[propertyName.Name].ToString(), "\t", "")), 150, propertyName.Name, logSection);
                                        }
                                        catch
                                        {
                                        }

                                        break;
                                }
                            }

                            // The lookup key is the lower-cased, tab-joined text of event id,
                            // source and product. For example, 41, "Src" and "Prod" hash the text
                            // "41\tsrc\tprod", so the same three values differing only in case
                            // share one Uni row.
                            hash = Sha1Hasher.GetSHA1(MyStrings.LCase(eventID + "\t" + sourceName + "\t" + productName));
                            int uid = 0;
                            // The lock spans both the cache check and the database insert, so two
                            // threads scanning in parallel cannot both miss the cache for the same
                            // hash and insert it twice.
                            lock (scanConfig.LockReliabilityRecordstable)
                            {
                                // A zero result from the cached table is treated as a cache miss.
                                uid = Convert.ToInt32(scanConfig.ReliabilityRecordstable[hash]);
                                if (uid == 0)
                                {
                                    // GetUniqueKey is given both a select by Hash and an insert
                                    // statement, and returns the ReliabilityRecordUniId for this
                                    // hash. The id is then cached so later rows with the same hash
                                    // skip the database.
                                    uid = database.GetUniqueKey(
                                        sqlConnection,
                                        "SELECT ReliabilityRecordUniId FROM tblReliabilityRecordUni WHERE [Hash] = @Hash", " INSERT INTO tblReliabilityRecordUni (EventIdentifier, ProductName, SourceName, Hash)" + " VALUES (@EventIdentifier, @ProductName, @SourceName, @Hash)",
                                        new[]
                                        {
                                            database.NewDBParameter("@EventIdentifier", eventID),
                                            database.NewDBParameter("@ProductName", productName),
                                            database.NewDBParameter("@SourceName", sourceName),
                                            database.NewDBParameter("@Hash", hash)
                                        });
                                    scanConfig.ReliabilityRecordstable.Add(hash, uid);
                                }
                            }

                            nrow["ReliabilityRecordUniId"] = uid;
                            newScanRst.Rows.Add(nrow);
                        }
                    }

                    // Keep only the latest row for rows that share the same record, log file, user and message.
                    newScanRst = DeduplicateLatestRows(newScanRst);
                    var compareDataSetsModel = new CompareDataSetsModel();
                    compareDataSetsModel.Section = section;
                    compareDataSetsModel.RstNewScan = newScanRst;
                    compareDataSetsModel.RstOriginal = originalRst;
                    compareDataSetsModel.Table = "tblReliabilityRecord";
                    compareDataSetsModel.MyScanningAsset = myScanningAsset;
                    compareDataSetsModel.SqlCon = sqlConnection;
                    compareDataSetsModel.KeyColumns = new[]
                        {
                            "AssetId",
                            "ReliabilityRecordUniId",
                            "Logfile",
                            "User",
                            "Message"
                        }
                        ;
                    // CompareDataSets matches new and stored rows on the five key columns and
                    // applies the differences to originalRst. UpdateTable then writes those
                    // changes through the adapter whose select loaded them.
                    DatasetSynchronizer.CompareDataSets(compareDataSetsModel);
                    DataTableUpdater.UpdateTable(adOriginal, "WMI" + section, originalRst, sqlConnection, false, null);
                }
                finally
                {
                    // Runs whether or not the query or save threw. The exception still reaches the
                    // outer catch afterwards.
                    queryManager.Dispose();
                }
            }
            catch (Exception eventExc)
            {
                scanningBase.HandleConnectionError(eventExc, myScanningAsset, section, sqlConnection);
            }

            // Reached after a success and after a handled error alike, so a failed scan still
            // moves the section's last-scan time forward.
            myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
            originalRst.Dispose();
            newScanRst.Dispose();
            adOriginal.Dispose();
        }

        /// <summary>
        /// Removes duplicate reliability record rows. Rows are grouped by ReliabilityRecordUniId, Logfile,
        /// User and Message; within each group the entry with the latest TimeGenerated is kept and the
        /// others discarded.
        /// </summary>
        private static DataTable DeduplicateLatestRows(DataTable table)
        {
            // A null table, or one with fewer than two rows, cannot hold duplicates and is
            // returned as is.
            if (table == null || table.Rows.Count <= 1)
            {
                return table;
            }

            // Keys are compared ordinally and ignoring case, so two messages that differ only in
            // letter case fall into the same group.
            var latestRowByGroup = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in table.Rows)
            {
                // Null column values concatenate as empty text. For example, uid 7, Logfile
                // "System", User null and Message "X" give the key "7|System||X".
                string groupKey = row["ReliabilityRecordUniId"] + "|" + row["Logfile"] + "|" + row["User"] + "|" + row["Message"];

                object timeValue = row["TimeGenerated"];
                // A TimeGenerated that is not a DateTime (such as DBNull) counts as
                // DateTime.MinValue, so any row with a real time replaces it.
                DateTime rowTime = timeValue is DateTime rowTimeDt ? rowTimeDt : DateTime.MinValue;
                DateTime existingTime;
                DataRow keptRow;
                if (!latestRowByGroup.TryGetValue(groupKey, out keptRow))
                {
                    latestRowByGroup[groupKey] = row;
                }
                else
                {
                    object keptValue = keptRow["TimeGenerated"];
                    existingTime = keptValue is DateTime keptTimeDt ? keptTimeDt : DateTime.MinValue;
                    // The comparison is strictly greater, so when two rows in a group have equal
                    // times the first one seen is kept.
                    if (rowTime > existingTime)
                    {
                        latestRowByGroup[groupKey] = row;
                    }
                }
            }

            // If every group has one row, nothing was dropped and the original table is returned
            // rather than a copy.
            if (latestRowByGroup.Count == table.Rows.Count)
            {
                return table;
            }

            // CopyToDataTable builds a new table from the kept rows. The caller replaces its
            // reference with this result, and the table passed in is not disposed here.
            return latestRowByGroup.Values.CopyToDataTable();
        }

        /// <summary>
        /// Parses a WMI event-log date string and shifts it to the asset's UTC offset. For example,
        /// "20100614172841.000000+120" with computerOffset 60 parses 2010-06-14 17:28:41 with
        /// offset 120, adds 60 − 120 = −60 minutes, and returns 16:28:41.
        /// </summary>
        public static DateTime WMIDateToDateEventlog(string s, int computerOffset)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int minute = 0;
            int second = 0;
            int offsetInMinutes;
            offsetInMinutes = 0;
            // Asterisks, which WMI uses for unspecified digits, become zeros before parsing, so
            // "****" in a field parses as 0.
            s = s.Replace('*', '0');
            try
            {
                year = int.Parse(MyStrings.Left(s, 4));
                month = int.Parse(s.Substring(4, 2));
                day = int.Parse(s.Substring(6, 2));
                hour = int.Parse(s.Substring(8, 2));
                minute = int.Parse(s.Substring(10, 2));
                second = int.Parse(s.Substring(12, 2));
                // Characters 21 to 24 hold the signed offset in minutes, such as "+120". int.Parse
                // accepts the leading sign.
                offsetInMinutes = int.Parse(s.Substring(21, 4));
            }
            catch (Exception exc)
            {
                // A parse failure is logged rather than rethrown, and any fields not yet parsed
                // stay 0 for the DateTime constructed below.
                Logger.DBG(exc, "Error converting wmidate to date eventlog");
            }

            var localTime = new DateTime(year, month, day, hour, minute, second);

            // No shift is applied when the string's offset already equals the asset's offset.
            if (computerOffset != offsetInMinutes)
            {
                var minutesToAdd = computerOffset - offsetInMinutes;
                localTime = localTime.AddMinutes(minutesToAdd);
            }

            return localTime;
        }


        /// <summary>
        ///  Test if query is correct
        /// </summary>
        /// <param name="querystr">Query string to be checked.</param>
        /// <param name="scope">Scan server scope.</param>
        public static bool WMIQueryValid(string querystr, ManagementScope scope)
        {
            try
            {
                var managementObjectDisposer = new ManagementObjectDisposer();
                try
                {
                    _ = managementObjectDisposer.Get(querystr, scope, ManagementObjectDisposer.DefaultEnumerationSettings).ToList().Count;
                }
                finally
                {
                    managementObjectDisposer.Dispose();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a WMI event-log date string from a local time and an offset given in minutes as
        /// text. For example, 2010-06-14 17:28:41 with "120" gives "20100614172841.000000+120". An
        /// offset of "-60" gives "...000000-060", and an empty or non-numeric offset gives "+000".
        /// </summary>
        public static string DateToWmiDateEventlog(DateTime localTime, string offset)
        {
            string wmidateEvent = localTime.ToString("yyyyMMddHHmmss") + ".000000";
            int res;
            // s = "20100614172841.000000+120"
            if (string.IsNullOrWhiteSpace(offset) || !int.TryParse(offset, out res))
            { res = 0; }
            // A plus sign is added only for zero or positive offsets, because "D3" formatting
            // already writes the minus sign for negative values.
            if (res >= 0)
            {
                wmidateEvent += "+";
            }

            wmidateEvent += res.ToString("D3");
            return wmidateEvent;
        }

        /// <summary>
        /// Skips the asset when the section is not due, and otherwise hands the whole SQL Server
        /// scan to sqlServerManager. The license flag passed in decides what that manager is
        /// allowed to do. The DatabaseContext wraps the caller's connection and is disposed once
        /// the scan returns.
        /// </summary>
        public void LSSQLServer(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();

            using (var databaseContext = new DatabaseContext(sqlConnection))
            {
                sqlServerManager.ScanSqlServersOfAsset(myScanningAsset.AssetIdNumeric,
                    scanConfig.LicenseCache.License.IsSqlServerScanningAllowed(),
                    myScanningAsset.WmiInfo.OmsWMI,
                    myScanningAsset.WmiInfo.Options, databaseContext);
            }

            // Not reached if the scan throws, since this method has no catch, so a failed scan
            // leaves the last-scan time unchanged.
            myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
        }

        /// <summary>
        /// Works like LSSQLServer but for Windows cluster nodes. It also passes the asset's domain
        /// and a null argument to the cluster manager, then stamps the section if no exception
        /// escaped.
        /// </summary>
        public void LSWindowsCluster(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();

            using (var databaseContext = new DatabaseContext(sqlConnection))
            {
                windowsClusterNodeManager.ScanAndSaveWindowsClusterNodeOfAsset(
                    myScanningAsset.AssetIdNumeric,
                    scanConfig.LicenseCache.License.IsWindowsClusterScanningAllowed(),
                    myScanningAsset.Domain,
                    myScanningAsset.WmiInfo.OmsWMI,
                    myScanningAsset.WmiInfo.Options,
                    null,
                    databaseContext);
            }

            myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
        }

        /// <summary>
        /// Builds a DateTime from comma-separated event data by reading fields 0, 2, 6, 8, 10 and
        /// 12 as year (offset by 1792), month, day, hour, minute and second. The odd-numbered
        /// fields are skipped. A short or non-numeric string throws, because nothing here catches
        /// errors.
        /// </summary>
        public static DateTime event6008DataToDateTime(string dataString)
        {
            string[] parts = dataString.Split(',');
            int year = 1792 + int.Parse(parts[0]);
            int month = int.Parse(parts[2]);
            int day = int.Parse(parts[6]);
            int hour = int.Parse(parts[8]);
            int min = int.Parse(parts[10]);
            int sec = int.Parse(parts[12]);
            return new DateTime(year, month, day, hour, min, sec);
        }

        [CLSCompliant(false)]
        public static byte uptimeCodeWmiToDb(ushort wmiCode)
        {
            // Translates a WMI event code into the byte stored in the database by indexing
            // eventCodeMap.
            return eventCodeMap[wmiCode];
        }

        /// <summary>
        /// Queries the System event log for the power, shutdown and boot events named in the query,
        /// starting from the asset's last uptime scan. The results go through GetWMI into
        /// tbluptime. Assets flagged IsWin2000 get no query at all.
        /// </summary>
        public void LSUptime(ScanningAsset myScanningAsset, IDbConnection sqlConnection)
        {
            if (myScanningAsset.IsWin2000)
            {
            }
            else
            {
                DateTime startDate;
                string wmiquery;
                DateTime? lastUptimeScanTime = scanConfig.GetLastScannedUptime(int.Parse(myScanningAsset.AssetID), sqlConnection, database);
                // The first scan of an asset, which has no previous uptime time, looks back three
                // months from the database's current time.
                startDate = lastUptimeScanTime ?? dateTimeService.GetDatabaseDateTime().AddMonths(-3);
                // The TimeGenerated cutoff is written in WMI event-log form using the asset's Bias
                // as the offset, so only events newer than startDate are returned.
                wmiquery = "select EventCode, TimeGenerated, Data from Win32_NTLogEvent where (((eventcode = '42')" + 
                                                   "                                                   and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-Power') " + 
                                                   "or ((eventcode = '1')" +
                                                   "                                                     and Logfile='System' and sourcename = 'Microsoft-Windows-Power-Troubleshooter') " + 
                                                   "or ((eventcode = '6005' or eventcode = '6006' or eventcode = '6008' ) and Logfile='System' and sourcename = 'eventlog') " + 
                                                   "or ((eventcode = '13' or eventcode = '12')" + 
                                                   "                              and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-General'))" + "and TimeGenerated > '" + WmiScanningManager.DateToWmiDateEventlog(startDate, myScanningAsset.Bias) + "'";
                GetWMI(wmiquery, "tbluptime", myScanningAsset, "UPTIME", sqlConnection, true);
            }
        }
        
        /// <summary>
        /// BitLocker volume data comes from its own WMI namespace, which is only queried on Vista
        /// or later, and only when the section is due.
        /// </summary>
        public void GetWmiEncryptableVolume(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection) 
        {
            if (!myScanningAsset.IsVistaOrLater || !myScanningAsset.OkToScan(section))
            {
                return;
            }


            GetWMI("select DriveLetter, ProtectionStatus from Win32_EncryptableVolume", "tblEncryptableVolume", myScanningAsset, section, sqlConnection, false, true, @"root\cimv2\Security\MicrosoftVolumeEncryption");
        }

        /// <summary>
        /// Same pattern as the encryptable volume scan, but reads every Win32_TPM property from the
        /// TPM namespace into tblTpm.
        /// </summary>
        public void GetWmiTpm(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.IsVistaOrLater || !myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select * from Win32_TPM", "tblTpm", myScanningAsset, section, sqlConnection, false, true, @"root\cimv2\Security\MicrosoftTPM");
        }
        
        /// <summary>
        /// Reads a security-center state number as six hex digits and checks the middle byte. For
        /// example, "266240" is 0x041000, formatted as "041000", whose characters 2 and 3 are "10",
        /// so the method returns true. Input that is not a number throws from Convert.ToInt32.
        /// </summary>
        public static bool AntivirusEnabled(string s)
        {
            string scanner = Convert.ToInt32(s).ToString("X6").Substring(2, 2);
            if (scanner == "10" || scanner == "11")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks whether the lowest byte of the state number is zero. For example, "266240"
        /// formats as "041000", ends in "00", and returns true, while "266256" formats as "041010"
        /// and returns false.
        /// </summary>
        public static bool AntivirusUpToDate(string s)
        {
            string sig = Convert.ToInt32(s).ToString("X6");
            if (sig.Substring(sig.Length - 2) == "00")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Chooses where to read antivirus data depending on the Windows version and product type.
        /// Pre-Vista assets use root\securitycenter. Vista or later with product type 2 or 3 use
        /// the Defender namespace. All other Vista or later assets use root\securitycenter2,
        /// reading productstate for the helpers above to decode.
        /// </summary>
        public void GetWmiAntivirus(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }


            string Query = "select displayname,productUpToDate, onAccessScanningEnabled from AntiVirusProduct";
            string Scope = @"root\securitycenter";

            if (!myScanningAsset.IsVistaOrLater)
                GetWMI(Query, "tblantivirus", myScanningAsset, section, sqlConnection, false, false, Scope);
            else
            {
                int productType = myScanningAsset.WindowsProductType;
                // These product types have no securitycenter2 data in this code path, so Windows
                // Defender's own status class is queried instead.
                if (productType == 2 || productType == 3)
                {
                    Scope = @"root\Microsoft\Windows\Defender";
                    Query = "SELECT * FROM MSFT_MpComputerStatus";
                    try
                    {
                        var queryManager = new ManagementObjectDisposer();
                        try
                        {
                            var wmiScope = WmiUtils.GetScope(Scope, myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, false, false);
                            // A probe query checks whether MSFT_MpComputerStatus returns any
                            // instance. Only if it does is the narrower AntivirusEnabled column
                            // read into tblantivirus.
                            if (queryManager.Get(Query, wmiScope, ManagementObjectDisposer.DefaultEnumerationSettings).Any())
                            {
                                Query = "Select AntivirusEnabled from MSFT_MpComputerStatus";
                                GetWMI(Query, "tblantivirus", myScanningAsset, section, sqlConnection, false, false, Scope);
                            }
                            else
                            {
                                // An empty probe result is taken to mean Defender is not running,
                                // and a placeholder row is written instead.
                                SaveDefenderDisabledStatus(myScanningAsset, section, sqlConnection);
                            }
                        }
                        finally
                        {
                            queryManager.Dispose();
                        }

                    }
                    catch (ManagementException mgtEx)
                    {
                        // Only this specific ManagementException message is treated as Defender
                        // being disabled. Other WMI errors are logged as warnings with no row
                        // written, and exceptions of other types propagate to the caller.
                        if (mgtEx.Message.Contains("This method is not implemented in any class"))
                        {
                            SaveDefenderDisabledStatus(myScanningAsset, section, sqlConnection);
                        }
                        else
                        {
                            Logger.LogSection(LogSection.Antivirus, LogLevel.Warning, "Error querying Windows Defender on " + myScanningAsset.AssetUnique + ": " + mgtEx.Message, LoggingType.Normal);
                        }
                    }
                }
                else
                {
                    Query = "select displayname, productstate from AntiVirusProduct";
                    Scope = @"root\securitycenter2";
                    GetWMI(Query, "tblantivirus", myScanningAsset, section, sqlConnection, false, false, Scope);
                }
            }
        }

        /// <summary>
        /// Writes one placeholder Defender row with onAccessScanningEnabled 0 and null state and
        /// up-to-date values. The delete and insert run as one command, so repeated calls leave a
        /// single such row per asset. The section is then stamped as scanned and a warning is
        /// logged.
        /// </summary>
        private void SaveDefenderDisabledStatus(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
            using (DbCommand deleteInsertCmd = database.NewDbCommand("DELETE FROM tblantivirus WHERE AssetID = @AssetID AND displayname = 'Windows Defender'; INSERT INTO tblantivirus (AssetID, DisplayName, ProductState, onAccessScanningEnabled, productUpToDate, LastChanged) VALUES (@AssetID, 'Windows Defender', NULL, 0, NULL, @lastchanged)", sqlConnection))
            {
                database.AddParameterWithValue(deleteInsertCmd, "@AssetID", myScanningAsset.AssetIdNumeric);
                database.AddParameterWithValue(deleteInsertCmd, "@lastchanged", databaseDateTime);
                deleteInsertCmd.ExecuteNonQuery();
            }
            myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
            Logger.LogSection(LogSection.Antivirus, LogLevel.Warning, $"Windows Defender appears to be disabled on {myScanningAsset.AssetUnique} (AssetID: {myScanningAsset.AssetID})", LoggingType.Normal);
        }

        /// <summary>
        /// Scans shares in two stages that must run in this order. First, Win32_Share rows are
        /// stored in tblShares with ids into tblSharesUni. Then the shares are read back to get
        /// their database shareId, which the permission rows need as a key. The last-scan stamp is
        /// set only after both stages succeed. Errors go to HandleConnectionError.
        /// </summary>
        private void ScanShares(ScanningAsset targetAsset, string sectionName, IDbConnection connection)
        {
            DbDataAdapter dataAdapter;
            DataTable originalRst;
            DataTable newScanRst;
            CompareDataSetsModel modelShareStatus;
            List<WmiResultDictionary> wmiTable;
            List<WmiResultDictionary> wmiData;
            DateTime scanTimestamp = dateTimeService.GetDatabaseDateTime();
            dataAdapter = null;
            originalRst = null;
            newScanRst = null;

            try
            {
                // Security descriptors are read before the share list. Their entries carry only
                // the share name until AssignShareIds maps them to stored ids.
                wmiData = GetShareSecuritySettings(targetAsset.WmiInfo.OmsWMI);

                wmiTable = WmiUtils.GetForwardOnlyObjectCollection("select Caption,Name,Path,Type FROM Win32_Share", targetAsset.WmiInfo.OmsWMI);
                // Adds AssetID and shareUniqueId to each WMI share record in place, so the
                // BuildDataTables call below sees them as columns.
                AssignShareUniqueIds(targetAsset, connection, wmiTable);
                dataAdapter = database.NewDbDataAdapter();
                DataTable[] shareTables = BuildDataTables(wmiTable, "tblShares", "AssetId", targetAsset.AssetID, null, null, connection, dataAdapter);
                originalRst = shareTables[0];
                newScanRst = shareTables[1];
                DatasetSynchronizer.SyncTableRows(sectionName, originalRst, newScanRst, "tblShares", targetAsset, connection);

                DataTableUpdater.UpdateTable(dataAdapter, $"WMI{sectionName}", originalRst, connection, false, null);
                // The first-stage tables and adapter are disposed here because the variables are
                // reused for the permissions stage. The finally block only disposes whatever they
                // hold last.
                originalRst.Dispose();
                newScanRst.Dispose();
                dataAdapter.Dispose();

                // Re-reads the shares after the save so rows just inserted have their database
                // shareId. The join makes the share Name from tblSharesUni available for matching.
                using (DataTable shareTable = database.ExecuteDataset(connection, "select * from tblShares join tblSharesUni on tblShares.ShareUniqueID = tblSharesUni.ShareUniqueID where AssetId = @AssetId", database.NewDBParameter("@AssetId", targetAsset.AssetID)))
                {
                    AssignShareIds(wmiData, shareTable);
                }

                dataAdapter = database.NewDbDataAdapter();
                {
                    DataTable[] shareTables2 = BuildDataTables(wmiData, "tblSharePermissions", "assetId", targetAsset.AssetID, "tblShares", "shareId", connection, dataAdapter);
                    originalRst = shareTables2[0];
                    newScanRst = shareTables2[1];
                    modelShareStatus = new CompareDataSetsModel();
                    modelShareStatus.Section = "SHAREDPERMISSIONS";
                    modelShareStatus.RstNewScan = newScanRst;
                    modelShareStatus.RstOriginal = originalRst;
                    modelShareStatus.Table = "tblSharePermissions";
                    modelShareStatus.MyScanningAsset = targetAsset;
                    modelShareStatus.SqlCon = connection;
                    // Permissions are matched by share and trustee. A trustee removed from a
                    // share's ACL therefore shows up as a difference to apply, as does a new
                    // trustee.
                    modelShareStatus.KeyColumns = new[] { "ShareID", "trustee" };
                    DatasetSynchronizer.CompareDataSets(modelShareStatus);
                    DataTableUpdater.UpdateTable(dataAdapter, "SHAREPERMISSIONS", originalRst, connection, false, null);
                    targetAsset.UpdateLastScan(sectionName, scanTimestamp, connection, database);
                }

                return;
            }
            catch (Exception exc)
            {
                scanningBase.HandleConnectionError(exc, targetAsset, sectionName, connection);
            }
            finally
            {
                DisposeTablesAndAdapter(originalRst, newScanRst, dataAdapter);
            }
        }

        /// <summary>
        /// Returns one dictionary per access-control entry across all shares. Each share's security
        /// descriptor is fetched by invoking GetSecurityDescriptor on its
        /// Win32_LogicalShareSecuritySetting object. If the collection cannot be obtained, an empty
        /// list is returned.
        /// </summary>
        private List<WmiResultDictionary> GetShareSecuritySettings(ManagementScope connection)
        {
            List<Dictionary<string, object>> pushedEvents = new List<Dictionary<string, object>>();
            ManagementObjectCollection shareSecuritySettings = WmiUtils.GetForwardOnlyObjectCollectionLegacy("select * FROM Win32_LogicalShareSecuritySetting", connection);
            try
            {
                if (shareSecuritySettings is null) return new List<WmiResultDictionary>();
                foreach (ManagementObject shareSecurity in shareSecuritySettings)
                {
                    ManagementBaseObject securityDescriptor = null;
                    ManagementBaseObject[] dacl = null;
                    ManagementBaseObject outParams = null;
                    try
                    {
                        var wmiMethodOptions = new InvokeMethodOptions();
                        // The descriptor is not a queryable property, so it is fetched by calling
                        // the WMI method. Its output object carries it under "Descriptor".
                        outParams = shareSecurity.InvokeMethod("GetSecurityDescriptor", null, wmiMethodOptions);
                        securityDescriptor = outParams["Descriptor"] as ManagementBaseObject;
                        dacl = securityDescriptor["DACL"] as ManagementBaseObject[];

                        // A share with no DACL contributes no entries, and the finally block still
                        // disposes its objects.
                        if (dacl == null) continue;

                        foreach (var ace in dacl)
                        {
                            AddAccessEntry(ace, shareSecurity, pushedEvents);
                        }
                    }
                    catch (Exception)
                    {
                        // A share whose descriptor cannot be read is skipped, so one failing share
                        // does not stop the others from being collected.
                        continue;
                    }
                    finally
                    {
                        shareSecurity.Dispose();
                        outParams?.Dispose();
                        securityDescriptor?.Dispose(); 
                        if (dacl != null)
                        {
                            foreach (var d in dacl)
                            {
                                d?.Dispose();
                            }
                        }
                    }
                }

                shareSecuritySettings?.Dispose();
                // Each plain dictionary is wrapped in a WmiResultDictionary so it can go through
                // BuildDataTables like the other WMI results.
                return pushedEvents.Select(
                    s =>
                    {
                        return new WmiResultDictionary(s);
                    }).ToList();
            }
            finally
            {
                shareSecuritySettings?.Dispose();
            }
        }

        /// <summary>
        /// Turns one ACE into a row dictionary whose keys match without regard to case. Any
        /// failure, such as a missing Trustee or a non-numeric AccessMask, drops this entry
        /// silently. The ACE and trustee objects are disposed either way.
        /// </summary>
        private static void AddAccessEntry(ManagementBaseObject ace, ManagementObject share, List<Dictionary<string, object>> entries)
        {
            ManagementBaseObject trustee = null;
            try
            {
                Dictionary<string, object> wmiResponse = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                trustee = ace["Trustee"] as ManagementBaseObject;

                var accessMask = int.Parse(ace["AccessMask"].ToString());
                var readAccess = (int)Math.Pow(2, 0); // Dec 1
                var writeAccess = (int)Math.Pow(2, 1); // Dec 2
                var fullAccess = (int)Math.Pow(2, 18); // Dec 262144

                // The trustee is stored as "Domain\Name". A null domain leaves just "\Name",
                // because the null-conditional ToString yields null and concatenates as empty.
                wmiResponse["trustee"] = trustee["Domain"]?.ToString() + "\\" + trustee["Name"]?.ToString();
                // Each flag tests one bit of the mask. For example, a mask of 5 gives readAccess
                // true, writeAccess false and fullAccess false, while 262147 sets all three.
                wmiResponse["readAccess"] = (accessMask & readAccess) == readAccess;
                wmiResponse["writeAccess"] = (accessMask & writeAccess) == writeAccess;
                wmiResponse["fullAccess"] = (accessMask & fullAccess) == fullAccess;
                // The raw AceType value is stored as denyAccess without translation.
                wmiResponse["denyAccess"] = ace["AceType"];
                // The share name is kept only so AssignShareIds can match this entry to a stored
                // share. That method removes it afterwards.
                wmiResponse["name"] = share["Name"];

                entries.Add(wmiResponse);
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                ace.Dispose();
                trustee?.Dispose();
            }
        }

        /// <summary>
        /// Disposes whichever of the two tables and the adapter are not null, so callers can pass
        /// partly built state.
        /// </summary>
        private static void DisposeTablesAndAdapter(DataTable dt1, DataTable dt2, DbDataAdapter da)
        {
            if (dt1 != null)
            {
                dt1.Dispose();
            }

            if (dt2 != null)
            {
                dt2.Dispose();
            }

            if (da != null)
            {
                da.Dispose();
            }
        }

        /// <summary>
        /// Matches each permission record to a stored share by name, ignoring case. It writes that
        /// share's shareId and removes the "name" key so the record's columns line up with
        /// tblSharePermissions. A record with no match keeps "name" and gets no shareId.
        /// </summary>
        private static void AssignShareIds(List<WmiResultDictionary> wmiData, DataTable shareTable)
        {
            foreach (WmiResultDictionary wmiRecord in wmiData)
            {
                foreach (DataRow shareRecord in shareTable.Rows)
                {
                    try
                    {
                        if (shareRecord["Name"].ToString().CaseInsensitiveEquals(wmiRecord["name"].ToString()))
                        {
                            wmiRecord["shareId"] = shareRecord["shareId"].ToString();
                            wmiRecord.Remove("name");
                            // Stops at the first matching share, so with duplicate names the
                            // earlier row in shareTable wins.
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Mutates each WMI share record in place, adding AssetID and the tblSharesUni id computed
        /// from its Caption, Name, Path and Type. Missing values count as empty strings.
        /// </summary>
        private void AssignShareUniqueIds(ScanningAsset scanningAsset, IDbConnection connection, IEnumerable<WmiResultDictionary> wmiData)
        {
            foreach (WmiResultDictionary wmiObject in wmiData)
            {
                wmiObject["AssetID"] = scanningAsset.AssetID;
                wmiObject["shareUniqueId"] = GetOrCreateShareUniqueId((wmiObject["Caption"] ?? string.Empty).ToString(),
                                                           (wmiObject["Name"] ?? string.Empty).ToString(),
                                                           (wmiObject["Path"] ?? string.Empty).ToString(),
                                                           (wmiObject["Type"] ?? string.Empty).ToString(), connection);
            }
        }

        /// <summary>
        /// Returns the tblSharesUni id for a share description, creating the row if needed. Tabs
        /// are removed and whitespace trimmed before hashing, so values differing only in those
        /// characters or in letter case share one id. The lock is held across the database call, so
        /// parallel scans cannot insert the same hash twice.
        /// </summary>
        private int GetOrCreateShareUniqueId(string caption, string name, string path, string type, IDbConnection sqlConnection)
        {
            // Caption, Name, Path, Type
            caption = MyStrings.Trim(MyStrings.Replace(caption, "\t", ""));
            name = MyStrings.Trim(MyStrings.Replace(name, "\t", ""));
            path = MyStrings.Trim(MyStrings.Replace(path, "\t", ""));
            type = MyStrings.Trim(MyStrings.Replace(type, "\t", ""));
            lock (scanConfig.LockShareUniTable)
            {
                // For example, Caption "Data", Name "DATA$", Path "C:\Data" and Type "0" hash the
                // text "data\tdata$\tc:\data\t0".
                string hash = Sha1Hasher.GetSHA1(MyStrings.LCase(caption + "\t" + name + "\t" + path + "\t" + type));
                var shareUniqueId = Convert.ToInt32(scanConfig.ShareUniTable[hash]);
                // A zero result from the cache lookup is treated as a miss, leading to a
                // select-or-insert through GetUniqueKey.
                if (shareUniqueId == 0)
                {
                    // An empty or whitespace type is stored as null rather than an empty string.
                    // The hash is still computed from the empty text, so the lookup stays stable.
                    shareUniqueId = database.GetUniqueKey(
                        sqlConnection,
                        "SELECT shareuniqueid FROM tblsharesuni WHERE hash = @hash", "INSERT INTO [tblsharesuni]([hash],caption,[name],path,[type]) VALUES (@hash,@caption,@name,@path,@type)",
                        database.NewHashParameter("@hash", hash),
                        database.NewDBParameter("@caption", caption),
                        database.NewDBParameter("@name", name),
                        database.NewDBParameter("@path", path),
                        database.NewDBParameter("@type", string.IsNullOrWhiteSpace(type) ? null : type));
                    scanConfig.ShareUniTable.Add(hash, shareUniqueId);
                }

                return shareUniqueId;
            }
        }
    }
}
