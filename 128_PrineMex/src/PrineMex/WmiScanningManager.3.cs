/*
 * Reads Windows management (WMI) data from a scanned asset and saves it to the asset's rows in
 * database tables, one scan section at a time. GetWMI is the shared path: it loads the asset's
 * stored rows, builds new rows with AddWmiRow, hands both sets to the synchronizer and then writes
 * the result back through the data adapter. The disk partition and volume scans are thin wrappers
 * around GetWMI, while group membership and processors use their own query-and-compare loops with
 * the same load, compare, update order. Errors from the whole scan go to HandleConnectionError,
 * and the last-scan time is then stored with the database time captured when the scan began.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;
using Miletra.Scanning.Extensions;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Database;
using PrineMex.Interfaces;

namespace PrineMex
{
    public sealed partial class WmiScanningManager : IWmiScanningManager
    {
        #region Logical disks

        /// <summary>
        /// Scans the Win32_DiskPartition class and puts the results in tblDiskPartition.
        /// </summary>
        /// <param name="myScanningAsset">The myscanningasset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        public void LSDiskPartition(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // The section is only scanned when the asset allows it; Index is added to the key so
            // that each partition of the asset matches its stored row.
            if (myScanningAsset.OkToScan(section))
            {
                GetWMI(
                    "select BlockSize,Bootable,BootPartition,DiskIndex,Index,NumberOfBlocks,PrimaryPartition,Size,StartingOffset,Type FROM Win32_DiskPartition",
                    "tblDiskPartition", myScanningAsset, section, sqlConnection, false, false, "", new List<string> { "AssetID", "Index" });
            }
        }

        /// <summary>
        /// Scans the Win32_Groupuser class and puts the results in tblUsersInGroup.
        /// </summary>
        /// <param name="myScanningAsset">The myscanningasset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        public void LSUsersInGroup(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // Group membership is skipped when WindowsProductType is 0 or 2, as well as when the
            // section is not allowed.
            if (myScanningAsset.OkToScan(section) && myScanningAsset.WindowsProductType != 0 && myScanningAsset.WindowsProductType != 2)
            {
                SaveUsersInGroup(myScanningAsset, section, sqlConnection);
            }
        }


        /// <summary>
        /// Scans the Win32_Groupuser class and puts the results in tblUsersInGroup.
        /// </summary>
        /// <param name="asset">The scanning asset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        private void SaveUsersInGroup(ScanningAsset asset, string section, IDbConnection sqlConnection)
        {
            // rst holds the stored rows for this asset and becomes the table the adapter writes
            // back; rstNewScan gets the freshly scanned rows.
            DataTable rst = new DataTable();
            DataTable rstNewScan = null;
            DbDataAdapter da = database.NewDbDataAdapter();
            // The database clock is read before any WMI call, so the stored last-scan time marks
            // the start of the scan.
            DateTime scanTime = dateTimeService.GetDatabaseDateTime();
            try
            {
                da.SelectCommand = database.NewDbCommand("select * from tblUsersInGroup where AssetID=@AssetID", sqlConnection);
                database.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);
                da.Fill(rst);
                // Clone copies only the column schema, so the new rows match the stored table's
                // columns but start empty.
                rstNewScan = rst.Clone();
                string groupStr;
                // On assets flagged IsWin2000 the groups are filtered by a domain equal to the
                // asset name; on any other asset only local-account groups are read.
                if (asset.IsWin2000)
                {
                    groupStr = "SELECT name,SID from Win32_Group where domain = '" + Logger.UnQuote(asset.AssetName) + "'";
                }
                else
                {
                    groupStr = "SELECT name,SID from Win32_Group where LocalAccount='true'";
                }
                using (var groupDisposer = new ManagementObjectDisposer())
                foreach (ManagementObject oGroup in groupDisposer.Get(groupStr, asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings))
                {
                    try
                    {
                        // The group name is placed inside single quotes in the membership query
                        // below, so a name with an apostrophe would end that literal early; such
                        // groups are skipped.
                        if (oGroup["Name"].ToString().Contains('\''))
                            continue;

                        // Each group yields one Win32_GroupUser association per member, and each
                        // association becomes one row.
                        using (var userDisposer = new ManagementObjectDisposer())
                        foreach (ManagementObject oUsers in userDisposer.Get("select * from win32_groupuser where groupcomponent=\"Win32_Group.Domain='" + asset.AssetName + "',Name='" + oGroup["Name"] + "'\"", asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings))
                        {
                            DataRow newrow = rstNewScan.NewRow();
                            newrow["AssetID"] = asset.AssetID;
                            try
                            {
                                // Admingroup becomes true when the last four characters returned
                                // by Right(4) from the group SID equal "-544"; if reading the SID
                                // throws, the error is logged and the row is still added without
                                // this value.
                                newrow["Admingroup"] = oGroup["SID"].ToString().Right(4) == "-544";
                            }
                            catch (Exception ex)
                            {
                                Logger.DBG(ex, "Error getting the users and groups during wmi scanning");
                            }
                            // Group name comes from the GroupComponent reference; domain, user
                            // name and account type are all parsed from the PartComponent
                            // reference.
                            newrow["Groupname"] = WmiUtils.GetGroupName(oUsers["Groupcomponent"].ToString());
                            newrow["Domainname"] = WmiUtils.GetDomainName(oUsers["Partcomponent"].ToString());
                            newrow["Username"] = WmiUtils.GetUsername(oUsers["Partcomponent"].ToString());
                            newrow["Accounttype"] = WmiUtils.GetAccountType(oUsers["Partcomponent"].ToString());
                            rstNewScan.Rows.Add(newrow);
                        }
                    }
                    finally
                    {
                        // Disposing in finally also releases the group object when the apostrophe
                        // check skips it with continue.
                        oGroup.Dispose();
                    }
                }

                // Rows are matched on asset, group, domain and user, so one user in two groups
                // gives two separate keys.
                var compare = new CompareDataSetsModel
                {
                    SqlCon = sqlConnection,
                    Section = section,
                    RstNewScan = rstNewScan,
                    RstOriginal = rst,
                    Table = "tblUsersInGroup",
                    MyScanningAsset = asset,
                    KeyColumns = new[] { "AssetID", "Groupname", "Domainname", "Username" }
                };
                DatasetSynchronizer.CompareDataSets(compare);
                // CompareDataSets runs first so that rst carries the merged result before the
                // adapter writes it.
                DataTableUpdater.UpdateTable(da, section, rst, sqlConnection, false, null);

                //update last wmi scan time
                asset.UpdateLastScan(section, scanTime, sqlConnection, database);
            }
            catch (Exception ex)
            {
                // On any failure the last-scan time is not updated, since that call sits inside
                // the try.
                scanningBase.HandleConnectionError(ex, asset, section, sqlConnection);
            }
            // These disposals run after the catch, so they happen on both the success and the
            // error path.
            rst.Dispose();
            rstNewScan?.Dispose();
            da.Dispose();
        }

        /// <summary>
        /// Scans the Win32_Volume class and puts the results in tblVolume.
        /// </summary>
        /// <param name="myScanningAsset">The myscanningasset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        public void LSVolume(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (myScanningAsset.OkToScan(section) && myScanningAsset.IsVistaOrLater)
            {
                GetWMI(
                    "select Automount,BlockSize,Capacity,Compressed,DeviceID,DirtyBitSet,DriveLetter,DriveType,ErrorCleared,ErrorDescription,ErrorMethodology,FileSystem,FreeSpace,IndexingEnabled,Label,Name,PageFilePresent,SupportsDiskQuotas,SupportsFileBasedCompression from win32_volume",
                    "tblVolume", myScanningAsset, section, sqlConnection, false, false, "", new List<string> { "AssetID", "DeviceID" });
            }
        }

        #endregion

        /// <summary>
        /// Gets the WMI's.
        /// </summary>
        /// <param name="querystr">The querystr.</param>
        /// <param name="table">The table.</param>
        /// <param name="myScanningAsset">The myscanningasset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        /// <param name="onlyAddData">if set to <c>true</c> [execute only add data].</param>
        /// <param name="PacketPrivacy">if set to <c>true</c> [use PacketPrivacy].</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void GetWMI(string querystr, string table, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection, bool onlyAddData = false, bool PacketPrivacy = false, string CustomScope = "", IList<string> additionalKeyFields = null)
        {
            // Unlike SaveUsersInGroup, cleanup here sits in finally and the last-scan time is
            // updated even when the scan failed.
            var rst = new DataTable();
            DataTable rstNewScan = null;
            DbDataAdapter da = database.NewDbDataAdapter();
            // Captured before querying so the saved last-scan time is the scan start, taken from
            // the database clock.
            DateTime scanTime = dateTimeService.GetDatabaseDateTime();
            // Only set for the uptime section; AddWmiRow keeps in it the latest event time found
            // across all rows.
            DateTime? moTime = null;
            try
            {
                //get alle managementobjects
                var objTemp = new ManagementObjectDisposer();

                try
                {
                    // In add-only mode just the table schema is loaded from the cache and new rows
                    // go straight into rst, leaving rstNewScan null and skipping the compare step.
                    if (onlyAddData)
                    {
                        SchemaCache.FillSchemaFromCache(table.ToLowerInvariant(), table.ToLowerInvariant(), ref da, ref rst, sqlConnection, false);
                    }
                    else
                    {
                        // The table name is joined into the SQL text, while the asset id is passed
                        // as a parameter.
                        da.SelectCommand = database.NewDbCommand("select * from " + table + " where AssetID = @AssetID", sqlConnection);
                        database.AddParameterWithValue(da.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
                        da.Fill(rst);
                        // This must be set before Clone so rstNewScan inherits it and new rows
                        // without a lastchanged value can be added.
                        rst.Columns["lastchanged"].AllowDBNull = true;
                        rstNewScan = rst.Clone();
                    }

                    // A non-empty CustomScope makes a separate scope built from the asset's
                    // connection and options, with PacketPrivacy passed on; otherwise the asset's
                    // own WMI connection is used.
                    ManagementScope scope = !String.IsNullOrEmpty(CustomScope)
                        ? WmiUtils.GetScope(CustomScope, myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, PacketPrivacy, false)
                        : myScanningAsset.WmiInfo.OmsWMI;

                    // When set, the query result is treated as absent: the compare and the table
                    // update are both skipped for this section.
                    var statementCannotBeExecuted = false;
                    try
                    {
                        // Each returned object becomes one row; moTime is passed through every
                        // call so the latest uptime event wins.
                        foreach (var q in objTemp.Get(querystr, scope, ManagementObjectDisposer.DefaultEnumerationSettings))
                        {
                            moTime = AddWmiRow(table, myScanningAsset, section, onlyAddData, rst, rstNewScan, q, moTime);
                        }
                    }
                    catch (ManagementException ex)
                    {
                        // An InvalidClass error for an msft_mpcomputerstatus query in the
                        // antivirus section is swallowed without logging, and the scan continues
                        // with whatever rows were gathered.
                        if (ex.ErrorCode != ManagementStatus.InvalidClass || section.ToLowerInvariant() != "antivirus" || !querystr.ToLowerInvariant().Contains("msft_mpcomputerstatus"))
                        {
                            // WBEM_E_FAILED for Win32_POTSModem: skip the section when the host has no modem instances.
                            if (ex.ErrorCode == ManagementStatus.Failed &&
                                querystr.Contains("win32_potsmodem", StringComparison.OrdinalIgnoreCase))
                            {
                                // A failing probe gives -1, which is not 0, so the original error
                                // is then logged and rethrown.
                                int instanceCount;
                                try { instanceCount = CountPotsModems(scope); }
                                catch { instanceCount = -1; }
                                // Only a probe that returns exactly zero modems turns the Failed
                                // error into a skipped section; one or more modems means the
                                // failure is real.
                                if (instanceCount == 0)
                                {
                                    statementCannotBeExecuted = true;
                                    Logger.LogSection(LogSection.Save_in_Database, LogLevel.INFO,
                                        $"Swallowing WBEM_E_FAILED for Win32_POTSModem on modem-less host (probe returned 0 instances). Query: {querystr}",
                                        LoggingType.Console);
                                }
                            }

                            // Rethrowing sends the error to the outer catch, which calls
                            // HandleConnectionError and leaves the stored rows unchanged.
                            if (!statementCannotBeExecuted)
                            {
                                LogManagementError(ex);
                                throw;
                            }
                        }
                    }


                    // LSFloppyExtra returns at once for every section except floppy, and it adds
                    // bus type and adapter serial to rows already built.
                    LSFloppyExtra(myScanningAsset, section, rstNewScan);

                    // In add-only mode there is no stored data to compare against, so rst already
                    // holds just the new rows.
                    if (!statementCannotBeExecuted && !onlyAddData)
                    {
                        SaveCompareModel(table, myScanningAsset, section, sqlConnection, additionalKeyFields, rstNewScan, rst);
                    }

                    //update tables
                    if (!statementCannotBeExecuted)
                    {
                        // The section name is prefixed with "WMI" for the update call, which
                        // writes rst through the adapter.
                        DataTableUpdater.UpdateTable(da, "WMI" + section, rst, sqlConnection, false, null);
                    }

                    //sometimes the uptime has to be kept track of 
                    if (moTime != null)
                    {
                        // Asset ids are kept as strings here and parsed to an int for the uptime
                        // store; a non-numeric id would throw into the outer catch.
                        scanConfig.SetLastScannedUptime(int.Parse(myScanningAsset.AssetID), moTime.Value);
                    }
                }
                finally
                {
                    objTemp.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors from loading, querying, comparing or updating all end here.
                scanningBase.HandleConnectionError(ex, myScanningAsset, section, sqlConnection);
            }
            finally
            {
                rst.Dispose();
                rstNewScan?.Dispose();
                da.Dispose();
            }
            //update last wmi scan time
            myScanningAsset.UpdateLastScan(section, scanTime, sqlConnection, database);
        }

        /// <summary>
        /// Executes <c>SELECT * FROM Win32_POTSModem</c> in the given scope and returns the number of instances found.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static int CountPotsModems(ManagementScope scope)
        {
            // The probe query is independent of the failed one, so it shows whether the class
            // simply has no instances.
            using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Win32_POTSModem")))
            {
                searcher.Options = ManagementObjectDisposer.DefaultEnumerationSettings;
                using (var results = searcher.Get())
                {
                    int count = 0;
                    foreach (ManagementBaseObject mo in results)
                    {
                        // Each object is released as soon as it has been counted, so only the
                        // count is kept.
                        ManagementObjectDisposer.DisposeOne(mo);
                        count++;
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// Performs extra scanning for the floppy section,
        /// by also scanning the MSFT storage classes we can retrieve the correct Serial Number for our floppy drives.
        /// probably also works for local drives, but we didn't check yet, because local drives aren't scanned in this class
        /// </summary>
        /// <param name="myScanningAsset">The scanning asset.</param>
        /// <param name="section">The section.</param>
        /// <param name="rstNewScan">The rst new scan.</param>
        public static void LSFloppyExtra(ScanningAsset myScanningAsset, string section, DataTable rstNewScan)
        {
            // The section name is compared case-insensitively, so "Floppy" and "FLOPPY" both run
            // this extra scan.
            if (!section.Equals("floppy", StringComparison.InvariantCultureIgnoreCase) || !myScanningAsset.IsVistaOrLater)
                return;

            try
            {
                var temp = new ManagementObjectDisposer();
                try
                {
                    string storageScopeStr = @"root/Microsoft/Windows/Storage";
                    var storageScope = WmiUtils.GetScope(storageScopeStr, myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, false, false);
                    // The disk number from MSFT_Disk is matched against the Index column of the
                    // floppy rows.
                    foreach (var res in temp.Get("SELECT Number, AdapterSerialNumber, BusType FROM MSFT_Disk",
                        storageScope, ManagementObjectDisposer.DefaultEnumerationSettings))
                    {
                        if (res["Number"] != null)
                        {
                            var nr = res["Number"].ToString();
                            foreach (DataRow myNewRow in rstNewScan.Rows)
                            {
                                // Rows with no Index or a different number are passed over; for
                                // example, disk Number 1 only updates the row whose Index text is
                                // "1".
                                if ((myNewRow["Index"] == DBNull.Value) || myNewRow["Index"].ToString() != nr) continue;
                                var busType = res["BusType"];
                                if (busType != null)
                                {
                                    myNewRow["BusType"] = busType.ToString() ?? string.Empty;
                                }
                                if (res["AdapterSerialNumber"] != null)
                                {
                                    var serialNumber = res["AdapterSerialNumber"].ToString();
                                    // For NVMe drives (bus type 17) the adapter serial number is normalized.
                                    var rawIsNvme = busType != null && Convert.ToInt32(busType) == 17;
                                    // The raw bus type is converted to an int and compared with
                                    // 17; only then is the serial passed to
                                    // NormalizeNvmeAdapterSerial.
                                    myNewRow["AdapterSerialNumber"] = (rawIsNvme ? serialNumber.NormalizeNvmeAdapterSerial() : serialNumber) ?? string.Empty;
                                }
                                // A disk updates at most one row: the first matching row ends the
                                // inner loop.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    temp.Dispose();
                }
            }
            catch (ManagementException ex)
            {
                // A management error here is logged and not rethrown, so the main scan still saves
                // its rows without these extra values.
                Logger.LogSection(LogSection.Save_in_Database, LogLevel.WARN, $"Could not read MSFT_Disk from {@"root/Microsoft/Windows/Storage"} on {myScanningAsset.AssetName}. Physical NVMe disk serial numbers will be unavailable. Error: {ex.Message}", LoggingType.Console);
                LogManagementError(ex);
            }
        }

        /// <summary>
        /// Logs the management exception details to Logger.
        /// </summary>
        /// <param name="exception">The management exception.</param>
        private static void LogManagementError(ManagementException exception)
        {
            // A Failed status produces this message and also the general one below, so it is
            // logged twice.
            if (exception.ErrorCode == ManagementStatus.Failed)
            {
                Logger.LogSection(LogSection.Save_in_Database, LogLevel.INFO, "General Error when getting info from the management object collection (This could be due to lacking security rights). Error: " + exception.GetInnermostExceptionMessage(""), LoggingType.Console);
            }

            // InvalidNamespace and InvalidClass produce no log entry here, since those mean the
            // class or namespace is absent on the host.
            if (exception.ErrorCode != ManagementStatus.InvalidNamespace && exception.ErrorCode != ManagementStatus.InvalidClass)
            {
                Logger.LogSection(LogSection.Save_in_Database, LogLevel.INFO, $"Error when getting info from the management object collection, the management status error code was: {exception.ErrorCode}. {Environment.NewLine} {exception.ErrorInformation}", LoggingType.Console);
                // ErrorInformation is disposed only after it has been written to the log.
                exception.ErrorInformation?.Dispose();
            }
        }

        /// <summary>
        /// compares the rst's and executes the correct functions.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="rstNewScan">The rst new scan.</param>
        /// <param name="myScanningAsset">The MyScanningAsset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        /// <param name="rst">The rst.</param>
        /// <param name="keyColumns">The key columns.</param>
        private static void SaveCompareModel(string table, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection, IList<string> keyColumns, DataTable rstNewScan, DataTable rst)
        {

            // With key columns rows are matched by those keys; without any the table falls back to
            // SyncTableRows, as LSDiskPartition and LSVolume avoid by passing keys.
            if (!keyColumns.IsNullOrEmpty())
                DatasetSynchronizer.CompareDataSets(new CompareDataSetsModel
                {
                    Section = section,
                    RstNewScan = rstNewScan,
                    RstOriginal = rst,
                    Table = table,
                    SqlCon = sqlConnection,
                    MyScanningAsset = myScanningAsset,
                    KeyColumns = keyColumns
                }
                );
            else
                DatasetSynchronizer.SyncTableRows(section, rst, rstNewScan, table, myScanningAsset, sqlConnection);
        }

        /// <summary>
        /// Gets the WMI for management object.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="myScanningAsset">The MyScanningAsset.</param>
        /// <param name="section">The section.</param>
        /// <param name="onlyAddData">if set to <c>true</c> [only add data].</param>
        /// <param name="rst">The rst.</param>
        /// <param name="rstNewScan">The rst new scan.</param>
        /// <param name="q">The q.</param>
        /// <param name="moTime">The mo time.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private DateTime? AddWmiRow(string table, ScanningAsset myScanningAsset, string section, bool onlyAddData, DataTable rst, DataTable rstNewScan, ManagementBaseObject q, DateTime? moTime)
        {
            // In add-only mode rows go to rst because rstNewScan is null in that mode.
            DataRow newrow = onlyAddData ? rst.NewRow() : rstNewScan.NewRow();
            newrow["AssetID"] = myScanningAsset.AssetID;

            // Uptime rows hold only an event time and type, taken from event log entries instead
            // of copying properties.
            if (section.CaseInsensitiveEquals("uptime"))
            {
                DateTime buildTime;
                // For event code 6008 the time comes from the event's Data array, joined with
                // commas and trimmed; every other code uses TimeGenerated adjusted by the asset's
                // Bias.
                if ((ushort)q["EventCode"] == 6008)
                {
                    buildTime = event6008DataToDateTime(SimpleUtils.ConvertArray((Array)q["Data"], ",").Trim());
                }
                else
                {
                    buildTime = eventLogScanning.EventLogToDateTime(q["TimeGenerated"].ToString(), myScanningAsset.IsVistaOrLater, myScanningAsset.Bias);
                }

                newrow["EventTime"] = buildTime;
                newrow["EventType"] = uptimeCodeWmiToDb((ushort)q["EventCode"]);

                // Keeps the maximum; for example, with moTime at 10:00 a 09:00 event leaves it at
                // 10:00 and an 11:00 event raises it.
                if (moTime == null || buildTime > moTime) { moTime = buildTime; }
            }
            else
            {
                //fill newrow table
                foreach (PropertyData oPropData in q.Properties)
                {
                    // In add-only mode every property is copied; otherwise only properties that
                    // have a matching column in the table are.
                    if (onlyAddData || rstNewScan.Columns.Contains(oPropData.Name))
                    {
                        try
                        {
                            if (q[oPropData.Name] is Array values)
                            {
                                // IP address and subnet arrays are joined with "-", every other
                                // array with ",".
                                var separator = string.Equals(oPropData.Name, "ipaddress", StringComparison.InvariantCultureIgnoreCase) || string.Equals(oPropData.Name, "ipsubnet", StringComparison.InvariantCultureIgnoreCase) ? "-" : ",";
                                newrow[oPropData.Name] = SimpleUtils.ConvertArray(values, separator);
                            }
                            else if (oPropData.Name.CaseInsensitiveContains("date") && !oPropData.Name.CaseInsensitiveContains("productuptodate"))
                            {
                                // Names containing "date" are parsed as WMI dates; productuptodate
                                // is excluded because it contains "date" but is not a date, and a
                                // null date leaves the column at its default.
                                if (q[oPropData.Name] != null)
                                {
                                    newrow[oPropData.Name] = WmiUtils.WmiDateToDate(q[oPropData.Name].ToString());
                                }
                            }
                            else if (q[oPropData.Name] == null)
                            {
                                // A null non-date value is stored as DBNull.
                                newrow[oPropData.Name] = DBNull.Value;
                            }
                            else if (q[oPropData.Name] is string text)
                            {
                                // If the trimmed text cannot be stored in the column, an error
                                // marker is written instead.
                                try
                                {
                                    newrow[oPropData.Name] = text.Trim();
                                }
                                catch (Exception)
                                {
                                    // SetErrorValue may itself throw, which is then caught and
                                    // logged by the outer handler.
                                    SetErrorValue(newrow, oPropData);
                                }
                            }
                            else
                            {
                                newrow[oPropData.Name] = q[oPropData.Name];
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing property is logged and skipped; the other properties of
                            // the row are still filled.
                            Logger.DBG(ex, "Error getting properties during get wmi scanning manager");
                        }

                        //copy some extra info 
                        if (q[oPropData.Name] != null)
                        {
                            // These extra steps run after the copy and may overwrite what it wrote
                            // for the same column.
                            if (section.CaseInsensitiveEquals("network") && oPropData.Name.CaseInsensitiveEquals("macaddress"))
                            {
                                myScanningAsset.MacAddresses.AddLast(q[oPropData.Name].ToString()!);
                            }
                            else if (section.CaseInsensitiveEquals("networkadapter") && oPropData.Name.CaseInsensitiveEquals("speed"))
                            {
                                try
                                {
                                    // The speed is divided by one million, so 1000000000 becomes
                                    // 1000; if the value cannot be converted the column is set to
                                    // DBNull.
                                    newrow["speed"] = Convert.ToUInt64(q[oPropData.Name]) / 1000 / 1000;
                                }
                                catch
                                {
                                    newrow["speed"] = DBNull.Value;
                                }
                            }
                            else if (section.CaseInsensitiveEquals("floppy") && oPropData.Name.CaseInsensitiveEquals("serialnumber"))
                            {
                                // The value already written to the row is used, so it is the
                                // trimmed text; a non-string value reaches FixHexadecimalSerial as
                                // null.
                                object? rawSerial = newrow[oPropData.Name];
                                newrow[oPropData.Name] = FixHexadecimalSerial(rawSerial as string);
                            }
                            else if (section.CaseInsensitiveEquals("antivirus") && table.CaseInsensitiveEquals("tblantivirus"))
                            {
                                //fix values to display different information in Asset Browser
                                if (oPropData.Name.CaseInsensitiveContains("productstate"))
                                {
                                    // One productState value fills three columns; the enabled and
                                    // up-to-date columns are both derived from its string form.
                                    newrow["productState"] = q[oPropData.Name];
                                    newrow["onAccessScanningEnabled"] = AntivirusEnabled(q[oPropData.Name].ToString());
                                    newrow["productUpToDate"] = AntivirusUpToDate(q[oPropData.Name].ToString());
                                }
                                else if (oPropData.Name.CaseInsensitiveContains("productuptodate") || oPropData.Name.CaseInsensitiveContains("onaccessscanningenabled"))
                                {
                                    // These properties also write the columns productState fills,
                                    // so whichever comes later in the property order wins.
                                    newrow[oPropData.Name] = q[oPropData.Name] ?? DBNull.Value;
                                }
                            }
                        }

                        // For video controllers the WMI AdapterRAM value is replaced by the memory
                        // size read from the registry when a matching device key is found.
                        if (section.CaseInsensitiveEquals("videocontroller") && oPropData.Name.CaseInsensitiveEquals("adapterram"))
                        {

                            var loc = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}";
                            // The PNPDeviceId is read from the same WMI object so it can be
                            // compared with each registry subkey's MatchingDeviceId.
                            var pnpDeviceId = q.Properties["PNPDeviceId"]?.Value.ToString();
                            foreach (var key in WmiUtils.GetRegistryKeysWithWmi(loc, myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, RegHive.HkLocalMachine, true))
                            {
                                var finalKey = $"{loc}\\{key}";
                                try
                                {
                                    var matchingDeviceId = WmiUtils.GetRegistryValueWithWmi(finalKey, "MatchingDeviceId", myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, RegHive.HkLocalMachine, true)?.ToString();
                                    // The match is a case-insensitive containment test: the
                                    // registry id must appear inside the device's PNP id.
                                    if (matchingDeviceId != null && pnpDeviceId!.CaseInsensitiveContains(matchingDeviceId))
                                    {
                                        var memSize = WmiUtils.GetRegistryValueWithWmi(finalKey, "HardwareInformation.qwMemorySize", myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, RegHive.HkLocalMachine, false);
                                        if (memSize != null)
                                        {
                                            var newMemValue = Convert.ToInt64(memSize);
                                            newrow[oPropData.Name] = newMemValue;
                                            // The first subkey with a memory size ends the search;
                                            // if none has one, the WMI value stays.
                                            break;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failing key is logged and the search moves on to the next
                                    // key.
                                    Logger.DBG(e, "Error when getting the vram from the registry for key: " + key);
                                }
                            }
                        }

                    }
                    else
                    {
                        //add those additional columns for autorun
                        if (section.CaseInsensitiveEquals("autorun") && oPropData.Name.CaseInsensitiveEquals("user"))
                        {
                            // The autorun table has no "user" column, so the value is stored under
                            // "username".
                            newrow["username"] = q[oPropData.Name];
                        }
                        else if (section.CaseInsensitiveEquals("antivirus") && oPropData.Name.CaseInsensitiveEquals("antivirusenabled"))
                        {
                            // For the antivirus section, an antivirusenabled property fixes the
                            // display name and fills the enabled column.
                            newrow["DisplayName"] = "Windows Defender";
                            newrow["onAccessScanningEnabled"] = q[oPropData.Name];
                        }
                    }

                }
                if (section.CaseInsensitiveEquals("users"))
                {
                    // BuildInAdmin is true only when the last four characters of the SID, as
                    // returned by Right(4), equal "-500".
                    if ((q["SID"].ToString()).Right(4) == "-500")
                    {
                        newrow["BuildInAdmin"] = true;
                    }
                    else
                    {
                        newrow["BuildInAdmin"] = false;
                    }
                }
            }
            // Each call adds exactly one row, to the same table it was created from.
            if (onlyAddData)
            {
                rst.Rows.Add(newrow);
            }
            else
            {
                rstNewScan.Rows.Add(newrow);
            }

            return moTime;
        }

        /// <summary>
        /// Scans the Win32_Processor class and puts the returning values to tblProcessor.
        /// </summary>
        /// <param name="querystr">The querystr.</param>
        /// <param name="myScanningAsset">The MyScanningAsset.</param>
        /// <param name="section">The section.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ScanProcessors(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {

            // Unlike GetWMI, this loop also tracks a processor name and count for the asset's
            // summary row.
            var rst = new DataTable();
            DataTable rstNewScan = new DataTable();
            DbDataAdapter da = database.NewDbDataAdapter();

            DateTime scanTime = dateTimeService.GetDatabaseDateTime();
            var processorName = string.Empty;
            var numberOfProcessors = 0;

            try
            {
                //get current processor values out of DB
                da.SelectCommand = database.NewDbCommand("select * from tblProcessor where AssetID = @AssetID", sqlConnection);
                database.AddParameterWithValue(da.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
                da.Fill(rst);
                rst.Columns["lastchanged"].AllowDBNull = true;
                // lastchanged is made nullable before Clone so the cloned table accepts new rows
                // without it.
                rstNewScan = rst.Clone();

                using (var processorDisposer = new ManagementObjectDisposer())
                foreach (var q in processorDisposer.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                {
                    DataRow newrow = rstNewScan.NewRow();
                    newrow["AssetID"] = myScanningAsset.AssetID;
                    //fill processor dataset with info
                    processorName = MapProcessorRow(q, rstNewScan, newrow, processorName, "tblProcessor");
                    rstNewScan.Rows.Add(newrow);
                    // The count is one per returned processor object, so it counts the query
                    // results, not distinct devices.
                    numberOfProcessors++;
                }
                var cd = new CompareDataSetsModel
                {
                    Section = section,
                    RstOriginal = rst,
                    RstNewScan = rstNewScan,
                    Table = "tblProcessor",
                    MyScanningAsset = myScanningAsset,
                    SqlCon = sqlConnection,
                    KeyColumns = new[] { "AssetID", "DeviceID" }
                };
                DatasetSynchronizer.CompareDataSets(cd);
                DataTableUpdater.UpdateTable(da, "WMI" + section, rst, sqlConnection, false, null);
                // The asset row gets the processor count and the last name returned by
                // MapProcessorRow, after the processor table itself has been updated.
                database.ExecuteNonQuery(sqlConnection, "update tblassets set NrProcessors=@NrProcessors, Processor=@Processor where assetid=@assetid", database.NewDBParameter("@NrProcessors", numberOfProcessors), database.NewDBParameter("@Processor", processorName), database.NewDBParameter("@assetid", myScanningAsset.AssetIdNumeric));
            }
            catch (Exception ex)
            {
                scanningBase.HandleConnectionError(ex, myScanningAsset, section, sqlConnection);
            }
            //update last wmi scan time
            myScanningAsset.UpdateLastScan(section, scanTime, sqlConnection, database);
            // UpdateLastScan and these disposals run after the catch, so they happen on both the
            // success and the error path.
            rst.Dispose();
            rstNewScan.Dispose();
            da.Dispose();
        }

        /// <summary>
        /// Copies one WMI property into a row, and updates the running processor name when the
        /// property is Name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void CopyWmiProperty(ManagementObject q, DataRow newrow, PropertyData oPropData, ref string processorName)
        {
            // Any property whose name contains "date", in any case, is handled by SetDateValue and
            // nothing else.
            if (oPropData.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
            {
                SetDateValue(q, newrow, oPropData.Name, "wmi processor");
                return;
            }
            try
            {
                if (q[oPropData.Name] is string)
                {
                    try
                    {
                        newrow[oPropData.Name] = q[oPropData.Name].ToString()!.Trim().RemoveJunk();
                        if (oPropData.Name == "Name")
                        {
                            // The stored column holds the trimmed text, while the value returned
                            // for processorName comes from RemoveJunk on the untrimmed text.
                            processorName = q[oPropData.Name].ToString()!.RemoveJunk();
                        }
                    }
                    catch (Exception)
                    {
                        SetErrorValue(newrow, oPropData);
                    }
                }
                else
                {
                    // Non-string values are stored as they are, with null turned into DBNull.
                    newrow[oPropData.Name] = q[oPropData.Name] ?? DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error general during get wmi processor");
            }
        }

        /// <summary>
        /// Writes a fixed error marker into the column of a property whose value could not be
        /// stored.
        /// </summary>
        private static void SetErrorValue(DataRow row, PropertyData prop)
        {
            try
            {
                row[prop.Name] = "Error retrieving value";
            }
            catch
            {
                // If the marker cannot be stored either, an empty string is tried; an exception
                // from that write goes to the caller.
                row[prop.Name] = ""; //If we cannot write the message, don't care and move on
            }
        }

        /// <summary>
        /// Stores an array property as one comma-joined, trimmed string.
        /// </summary>
        private static void CopyArrayProperty(ManagementObject q, DataRow newrow, PropertyData oPropData)
        {
            try
            {
                // A value that is not an array makes the cast throw; that is logged and the column
                // is left unchanged.
                newrow[oPropData.Name] = SimpleUtils.ConvertArray((Array)q[oPropData.Name], ",").Trim();
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error converting array during get wmi processor");
            }
        }
    }
}
