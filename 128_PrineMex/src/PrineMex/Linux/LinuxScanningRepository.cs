/*
 * Persists one Linux asset's scan result into per-section database tables and updates the asset's
 * summary row. SaveLinuxInfo is the entry point: for each section it either runs the matching save
 * method or, when the scan left that section null, deletes the asset's rows from that section's
 * table; the SMBIOS tables are handled only when SMBIOS data is present. Each save method loads
 * the asset's stored rows into a DataTable, builds a same-schema table from the scan, and hands
 * both tables to DatasetSynchronizer, either as a keyed comparison or as a plain row sync. It then
 * writes originalTable back through the adapter that loaded it. Most errors are caught and logged
 * inside each section, so one failing section does not stop the others.
 */
using PrineMex.Database;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace PrineMex.Linux
{
    /// <summary>
    /// Holds only the two injected services; all table work goes through the DB singleton and the
    /// static synchronizer and updater helpers, using the connection that each call passes in.
    /// </summary>
    public class LinuxScanningRepository
    {
        /// <summary>
        /// Used only to convert the parsed BIOS release date into the UTC value stored in
        /// tblLinuxBios.ReleaseDateUtc.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Maps each Linux package name to the SoftwareUniID that tblLinuxSoftware stores in place
        /// of the name itself.
        /// </summary>
        private readonly ISoftwareUniManager _softwareUniManager;

        public LinuxScanningRepository(IDateTimeService dateTimeService, ISoftwareUniManager softwareUniManager)
        {
            // Both dependencies are required at construction, so a missing registration fails here
            // and not in the middle of a save.
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _softwareUniManager = softwareUniManager ?? throw new ArgumentNullException(nameof(softwareUniManager));
        }

        /// <summary>
        /// Execute an action if the list is not null; otherwise empty the table.
        /// </summary>
        private static void ExecIfNotNullElseEmpty<T>(T table, string name, Action<ScanningAsset, int, IDbConnection> onNotNull, ScanningAsset myLinux, int assetId, IDbConnection sqlcon) where T : class
        {
            // The check separates a section the scan did not produce (null, so the asset's rows
            // are deleted) from an empty list. An empty but non-null list still goes through its
            // save method and is synchronized against zero new rows.
            if (table != null)
            {
                onNotNull(myLinux, assetId, sqlcon);
            }
            else
            {
                EmptyLinuxTable(name, assetId, sqlcon);
            }
        }

        /// <summary>
        /// Every section is saved against the same connection. AssetID is converted once to an int
        /// for the section methods, while the SMBIOS helpers read myLinux.AssetID directly.
        /// </summary>
        public void SaveLinuxInfo(ScanningAsset myLinux, IDbConnection sqlcon)
        {
            // A missing scan result leaves every Linux table untouched. A missing single section
            // instead empties that section's table.
            if (myLinux.DeprecatedLinuxScanResult == null)
                return;

            try
            {
                // If AssetID cannot be converted to an int, the exception goes straight to the
                // catch below, and no section is saved or emptied.
                var myAssetId = Convert.ToInt32(myLinux.AssetID);
                var myScanResult = myLinux.DeprecatedLinuxScanResult;
                // Sections run in this fixed order. Each save method catches its own errors, but
                // an exception that escapes one of them, such as one raised by OpenConn in
                // SaveLinuxSoftware, skips every section after it.
                ExecIfNotNullElseEmpty(myScanResult.GraphicsCards, "tblLinuxGraphicsCards", SaveLinuxGraphicsCards, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.PciCards, "tblLinuxPciCards", SaveLinuxPciCards, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.NetworkDetection, "tblLinuxNetworkDetection", SaveLinuxNetworkDetection, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.OpticalDrives, "tblLinuxOpticalDrives", SaveLinuxOpticalDrives, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.SoundCards, "tblLinuxSoundCards", SaveLinuxSoundCards, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.Volumes, "tblLinuxVolumes", SaveLinuxVolumes, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.Software, "tblLinuxSoftware", SaveLinuxSoftware, myLinux, myAssetId, sqlcon);
                ExecIfNotNullElseEmpty(myScanResult.HardDisks, "tblLinuxHardDisks", SaveHardDisks, myLinux, myAssetId, sqlcon);
                // System is a single object rather than a list, yet it passes the same null test.
                // When it is null, tblLinuxSystem is emptied and tblassets is not updated, because
                // that update happens only inside SaveLinuxSystem.
                ExecIfNotNullElseEmpty(myScanResult.System, "tblLinuxSystem", SaveLinuxSystem, myLinux, myAssetId, sqlcon);

                // Without SMBIOS data, the SMBIOS tables are neither updated nor emptied, so rows
                // from an earlier scan stay in place.
                if (myLinux.DeprecatedLinuxScanResult.SmBiosInfo != null)
                {
                    // Memory modules are matched to stored rows by socket and memory devices by
                    // locator, so a changed module shows up as a change at that slot.
                    SaveLinuxEnumerableItems(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.MemoryModuleInfo, "tblLinuxMemoryModules", sqlcon, new[] { "AssetID", "Socket" });
                    SaveLinuxEnumerableItems(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.MemoryDeviceInfo, "tblLinuxMemoryDevices", sqlcon, new[] { "AssetID", "Locator" });
                    // No key columns are given for processors, so their rows go through
                    // SyncTableRows instead of the keyed comparison.
                    SaveLinuxEnumerableItems(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.ProcessorInfo, "tblLinuxProcessors", sqlcon);
                    // None of these single-item calls passes key columns, so all four tables are
                    // synchronized with SyncTableRows.
                    SaveLinuxSmBiosItem(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.BaseBoardInfo, "tblLinuxBaseBoard", sqlcon);
                    SaveLinuxSmBiosItem(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.BiosBiosInfo, "tblLinuxBios", sqlcon);
                    SaveLinuxSmBiosItem(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.MemoryControllerInfo, "tblLinuxMemoryController", sqlcon);
                    SaveLinuxSmBiosItem(myLinux, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.Enclosure, "tblLinuxEnclosure", sqlcon);
                }
            }
            catch (Exception ex)
            {
                // The asset is passed to the logger so the failure can be tied to the scanned
                // machine.
                Logger.Info(myLinux, ex);
            }
        }

        /// <summary>
        /// Saves at most one row per asset into tblLinuxSystem, then writes memory, processor count
        /// and CPU name onto the asset's tblassets row. Both writes sit in one try, so a failure in
        /// the first skips the second.
        /// </summary>
        private static void SaveLinuxSystem(ScanningAsset myLinux, int myAssetID, IDbConnection sqlcon)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSystem where AssetID = @id", sqlcon);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetID));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                // Clone copies the schema, including the relaxed lastchanged column, so this line
                // has to follow the AllowDBNull change for the new-scan table to accept the same
                // nulls.
                newscan = originalTable.Clone();

                DataRow myRow = newscan.NewRow();
                myRow["AssetID"] = myAssetID;
                // Each uname-style field is cut to its first 150 characters before it is stored.
                myRow["NetworkNodeHostname"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.NetworkNodeHostname, 150);
                myRow["KernelName"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.KernelName, 150);
                myRow["KernelRelease"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.KernelRelease, 150);
                myRow["KernelVersion"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.KernelVersion, 150);
                myRow["MachineHardwareName"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.MachineHardwareName, 150);
                myRow["ProcessorType"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.ProcessorType, 150);
                myRow["HardwarePlatform"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.HardwarePlatform, 150);
                myRow["OperatingSystem"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.OperatingSystem, 150);
                myRow["OSRelease"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.OsRelease, 150);
                myRow["Serial"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.Serial, 150);
                myRow["Manufacturer"] = MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.Manufacturer, 150);

                // The SMBIOS values are applied after the fixed fields. A SMBIOS key that matches
                // one of the columns set above replaces that value, but only when the SMBIOS value
                // is not blank.
                SetSmbiosFields(myLinux, myRow);

                newscan.Rows.Add(myRow);

                // Rows are matched on AssetID plus UUID. None of the fixed fields above sets UUID,
                // so it is filled only when a SMBIOS dictionary carries that key.
                var myCompareDataSetsModel = new CompareDataSetsModel
                {
                    Section = "LINUX",
                    RstOriginal = originalTable,
                    RstNewScan = newscan,
                    Table = "tblLinuxSystem",
                    MyScanningAsset = myLinux,
                    SqlCon = sqlcon,
                    KeyColumns = new[] { "AssetID", "UUID" }
                };
                DatasetSynchronizer.CompareDataSets(myCompareDataSetsModel);

                // The adapter writes originalTable, not newscan, so any change to be stored must
                // have been applied to originalTable by the comparison step.
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXSYSTEM", originalTable, sqlcon, false, null);

                // --- Memory info ---
                string totalMemoryStr = myLinux.DeprecatedLinuxScanResult.System.TotalMemory;
                // The value stays 0 when the scan reports no total memory, and 0 is then written
                // to tblassets.memory.
                long number = 0;

                if (!string.IsNullOrWhiteSpace(totalMemoryStr))
                {
                    totalMemoryStr = totalMemoryStr.Trim();
                    // The text is split at the first space into a number and a unit. For "8 GB",
                    // idx is 1, the suffix is "gb" and the number text is "8". For "2048" there is
                    // no space, idx is -1 and the suffix is empty.
                    int idx = totalMemoryStr.IndexOf(' ');
                    string suffix = idx > 0 ? totalMemoryStr.Substring(idx).ToLowerInvariant().Trim() : string.Empty;
                    if (idx > 0)
                        totalMemoryStr = totalMemoryStr.Remove(idx);
                    // Text that is not an integer, such as "7.5", throws here. The catch then logs
                    // it, and tblassets is not updated even though tblLinuxSystem was already
                    // written.
                    number = Convert.ToInt64(totalMemoryStr);

                    // The result is in megabytes. "2048 MB" stays 2048, "8 GB" becomes 8192, and
                    // every other case is divided by 1024: "16384 kB" becomes 16, and a bare
                    // "16384" also becomes 16.
                    if (suffix != "mb" && suffix != "megabytes")
                    {
                        if (suffix == "gb")
                            number *= 1024;
                        else
                            number /= 1024;
                    }
                }

                // --- Processor info ---
                var processorInfo = myLinux.DeprecatedLinuxScanResult.SmBiosInfo?.ProcessorInfo;
                // SMBIOS processor entries count when they are not marked Unpopulated and have
                // both an ID and a Manufacturer. For example, two sockets with one Unpopulated
                // count as 1. If no entries exist, the count falls back to System.CpuCount. A
                // result of 0 is written as NULL, and a blank CpuName also becomes NULL; otherwise
                // the name is cut to 255 characters.
                var nrOfProcessors = processorInfo?.Any() == true
                    ? processorInfo.Count(on => on["Status"].Value != "Unpopulated" && !string.IsNullOrEmpty(on["ID"].Value) && !string.IsNullOrEmpty(on["Manufacturer"].Value))
                    : myLinux.DeprecatedLinuxScanResult.System.CpuCount;

                // --- Update tblassets ---
                DB.Instance.ExecuteNonQuery(sqlcon,
                    "update tblassets set memory = @memory, NrProcessors = @NrProcessors, Processor = @Processor where assetid = @assetid",
                new IDbDataParameter[]
                {
                    DB.Instance.NewDBParameter("@memory", (double)number),
                    DB.Instance.NewDBParameter("@NrProcessors",nrOfProcessors == 0 ? (int?)null : nrOfProcessors),
                    DB.Instance.NewDBParameter("@Processor",
                        String.IsNullOrWhiteSpace(myLinux.DeprecatedLinuxScanResult.System.CpuName) ? null :
                        MyStrings.Left(myLinux.DeprecatedLinuxScanResult.System.CpuName, 255)),
                    DB.Instance.NewDBParameter("@assetid", myLinux.AssetIdNumeric)
                });
            }
            catch (Exception ex)
            {
                // Both the tblLinuxSystem write and the tblassets update are reported under this
                // single label.
                Logger.Info(myLinux, ex, "Linux save SystemInfo");
            }
            // Disposal sits after the try/catch and runs whether or not the save failed, because
            // the catch does not rethrow.
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        ///     Breaks up the SMBios data into different fields that can be plugged into the System table.
        /// </summary>
        private static void SetSmbiosFields(ScanningAsset myLinux, DataRow myRow)
        {
            // SystemInfo is applied before BootStatus, so a key present in both takes its
            // BootStatus value when that value is not blank.
            if (myLinux.DeprecatedLinuxScanResult.SmBiosInfo != null)
            {
                if (myLinux.DeprecatedLinuxScanResult.SmBiosInfo.SystemInfo != null)
                {
                    AddDictValuesToRow(myRow, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.SystemInfo);
                }
                if (myLinux.DeprecatedLinuxScanResult.SmBiosInfo.BootStatus != null)
                {
                    AddDictValuesToRow(myRow, myLinux.DeprecatedLinuxScanResult.SmBiosInfo.BootStatus);
                }
            }
        }

        /// <summary>
        /// Each dictionary key is used as the column name. A key with no matching column makes the
        /// DataRow indexer throw, which ends the caller's save in its catch. Blank values are
        /// skipped, so those columns keep the new row's default.
        /// </summary>
        private static void AddDictValuesToRow(DataRow myRow, Dictionary<string, SMBiosField> mDict)
        {
            foreach (var key in mDict.Keys)
            {
                var mRow = mDict[key];
                if (!String.IsNullOrWhiteSpace(mRow.Value))
                {
                    // Each value is cut to the MaxLength carried by its own field.
                    myRow[key] = MyStrings.Left(mRow.Value, mRow.MaxLength);
                }
            }

        }
        /// <summary>
        /// Generic save method for any IEnumerable of SMBiosItem
        /// </summary>
        private static void SaveLinuxEnumerableItems(ScanningAsset myLinux, IEnumerable<SMBiosItem> items, string tableName, IDbConnection sqlcon, string[] keyColumns = null)
        {
            // Used for SMBIOS sections that can repeat, such as memory modules, memory devices and
            // processors. It follows the same load, build, synchronize and update sequence as the
            // fixed-schema savers, but fills the columns from each item's keys.
            try
            {
                using (DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter())
                    using (DataTable originalTable = new DataTable())
                {
                    // The table name is placed in the SQL text directly. In this class it comes
                    // only from the constant names in SaveLinuxInfo.
                    myDataAdapter.SelectCommand = DB.Instance.NewDbCommand($"select * from {tableName} where AssetID = @id", sqlcon);
                    myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myLinux.AssetID));
                    myDataAdapter.Fill(originalTable);

                    originalTable.Columns["lastchanged"].AllowDBNull = true;

                    // The clone is disposed when the enclosing using block ends, after UpdateTable
                    // has run.
                    using var newscan = originalTable.Clone();

                    if (items != null)
                    {
                        // Items whose values are all blank are dropped, so an empty SMBIOS slot
                        // creates no row.
                        foreach (var item in items.Where(o => o.Values.Any(on => !String.IsNullOrWhiteSpace(on.Value))))
                        {
                            DataRow myRow = newscan.NewRow();
                            myRow["AssetID"] = myLinux.AssetID;
                            AddDictValuesToRow(myRow, item);
                            newscan.Rows.Add(myRow);
                        }
                    }

                    // A non-empty key set selects the keyed comparison, while a null or empty one
                    // falls back to SyncTableRows.
                    if (!keyColumns.IsNullOrEmpty())
                    {
                        DatasetSynchronizer.CompareDataSets(
                            new CompareDataSetsModel
                            {
                                Section = "LINUX",
                                RstOriginal = originalTable,
                                RstNewScan = newscan,
                                Table = tableName,
                                MyScanningAsset = myLinux,
                                SqlCon = sqlcon,
                                KeyColumns = keyColumns
                            });
                    }
                    else
                    {
                        DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, tableName, myLinux, sqlcon);
                    }

                    // The "LINUX-" prefix plus the table name is the label UpdateTable receives,
                    // in place of the fixed labels the other savers pass.
                    DataTableUpdater.UpdateTable(myDataAdapter, "LINUX-" + tableName, originalTable, sqlcon, false, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux save " + tableName);
            }
        }

        /// <summary>
        /// Shortcut for single item (SMBiosItem)
        /// </summary>
        private void SaveLinuxSmBiosItem(ScanningAsset myLinux, SMBiosItem item, string tableName, IDbConnection sqlcon, string[] keyColumns = null)
        {
            // Same steps as SaveLinuxEnumerableItems for a single item, producing zero or one new
            // row. Unlike that method it is not static, because the BIOS branch below needs
            // _dateTimeService.
            try
            {
                using (DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter())
                    using (DataTable originalTable = new DataTable())
                    {
                        myDataAdapter.SelectCommand = DB.Instance.NewDbCommand($"select * from {tableName} where AssetID = @id", sqlcon);
                        myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myLinux.AssetID));
                        myDataAdapter.Fill(originalTable);

                        originalTable.Columns["lastchanged"].AllowDBNull = true;

                        using var newscan = originalTable.Clone();

                        if (item != null)
                        {
                            // An item whose values are all blank produces no row. That is the same
                            // outcome as a null item, and it leaves the new-scan table empty for
                            // the sync.
                            if (item.Values.Any(on => !string.IsNullOrWhiteSpace(on.Value)))
                            {
                                DataRow myRow = newscan.NewRow();
                                myRow["AssetID"] = myLinux.AssetID;
                                AddDictValuesToRow(myRow, item);
                                newscan.Rows.Add(myRow);
                            }
                        }

                        if (!keyColumns.IsNullOrEmpty())
                        {
                            DatasetSynchronizer.CompareDataSets(
                                new CompareDataSetsModel
                                {
                                    Section = "LINUX",
                                    RstOriginal = originalTable,
                                    RstNewScan = newscan,
                                    Table = tableName,
                                    MyScanningAsset = myLinux,
                                    SqlCon = sqlcon,
                                    KeyColumns = keyColumns
                                });
                        }
                        else
                        {
                            DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, tableName, myLinux, sqlcon);
                        }

                        DataTableUpdater.UpdateTable(myDataAdapter, "LINUX-" + tableName, originalTable, sqlcon, false, null);
                    }

                // --- Special case: Bios release date ---
                if (tableName == "tblLinuxBios" && item != null)
                {
                    // This runs only after UpdateTable, so that the BIOS row written above exists.
                    // A missing or unparseable ReleaseDate gives null, and ReleaseDateUtc is then
                    // set to NULL.
                    var releaseDate = SimpleUtils.ConvertStringToDateTime(item["ReleaseDate"]?.Value);
                    var releaseUtc = releaseDate.HasValue
                        ? (DateTime?)_dateTimeService.DatabaseToUtcDateTime(releaseDate.Value)
                        : null;

                    // If no BIOS row was written because every value was blank, this UPDATE
                    // matches no rows and changes nothing.
                    DB.Instance.ExecuteNonQuery(sqlcon,
                        "UPDATE tblLinuxBios SET ReleaseDateUtc=@ReleaseDateUtc WHERE AssetID=@AssetID",
                        DB.Instance.NewDBParameter("@ReleaseDateUtc", releaseUtc),
                        DB.Instance.NewDBParameter("@AssetID", myLinux.AssetID));
                }
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux save " + tableName);
            }
        }

        /// <summary>
        /// The scan's disk list is never null here, because SaveLinuxInfo empties the table rather
        /// than calling this method when it is null.
        /// </summary>
        private static void SaveHardDisks(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter comp = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                comp.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxHardDisks where AssetID = @id", myConnection);
                comp.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                comp.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                // Values are copied without truncation, so they must fit the column definitions as
                // they are.
                foreach (var diskInfo in myLinux.DeprecatedLinuxScanResult.HardDisks)
                {
                    var myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Filesystem"] = diskInfo.Filesystem;
                    myRow["Size"] = diskInfo.Size;
                    myRow["Used"] = diskInfo.Used;
                    myRow["Available"] = diskInfo.Available;
                    myRow["Percentage"] = diskInfo.Percentage;
                    myRow["MountedOn"] = diskInfo.MountedOn;
                    newscan.Rows.Add(myRow);
                }

                // No key columns are involved; rows are reconciled with SyncTableRows.
                DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, "tblLinuxHardDisks", myLinux, myConnection);
                DataTableUpdater.UpdateTable(comp, "LINUXHARDDISKS", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux Hard Disks");
            }
            originalTable.Dispose();
            newscan.Dispose();
            comp.Dispose();
        }

        /// <summary>
        /// This saver is an instance method only because it needs _softwareUniManager to resolve
        /// SoftwareUniID.
        /// </summary>
        private void SaveLinuxSoftware(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter comp = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            // OpenConn is outside the try. If it fails, the exception leaves this method,
            // SaveLinuxInfo's handler logs it, and the sections after software are skipped.
            DB.Instance.OpenConn(myConnection);
            try
            {
                Logger.LogSection(LogSection.PROCESSING, LogLevel.VERBOSE, myLinux, "Saving " + myLinux.DeprecatedLinuxScanResult.Software.Count + " software infos");
                comp.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSoftware where AssetID = @id", myConnection);
                comp.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                comp.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var mySoftware in myLinux.DeprecatedLinuxScanResult.Software)
                {
                    DataRow myRow = newscan.NewRow();
                    // InstallDate is stored twice: once as the raw string and once parsed into
                    // InstallDateUtc. Text that does not parse becomes DBNull.
                    var date = SimpleUtils.ConvertStringToDateTime(mySoftware.InstallDate);
                    myRow["InstallDateUtc"] = date.HasValue ? date : DBNull.Value;
                    myRow["AssetID"] = myAssetId;
                    myRow["Version"] = mySoftware.Version;
                    myRow["Release"] = mySoftware.Release;
                    myRow["Architecture"] = mySoftware.Architecture;
                    myRow["InstallDate"] = mySoftware.InstallDate;
                    // Every package from this list is stored as the Application type.
                    myRow["Type"] = LinuxSoftwareType.Application;
                    // The package name is not stored in the row; only the ID the manager returns
                    // for the name under the LinuxUnix type is stored.
                    var uniId = _softwareUniManager.GetSoftwareUniId(mySoftware.Name, null, (int)WMISoftwaretype.LinuxUnix, null, null);
                    myRow["SoftwareUniID"] = uniId;
                    newscan.Rows.Add(myRow);
                }

                // Rows are matched on AssetID, SoftwareUniID and Version, so a version change
                // counts as a different row. Release and Architecture are not part of the key.
                DatasetSynchronizer.CompareDataSets(
                    new CompareDataSetsModel
                    {
                        Section = "LINUX",
                        RstOriginal = originalTable,
                        RstNewScan = newscan,
                        Table = "tblLinuxSoftware",
                        MyScanningAsset = myLinux,
                        SqlCon = myConnection,
                        KeyColumns = new[] { "AssetID", "SoftwareUniID", "Version" }
                    });
                DataTableUpdater.UpdateTable(comp, "LINUXSOFTWARE", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux Software");
            }
            originalTable.Dispose();
            newscan.Dispose();
            comp.Dispose();
        }

        /// <summary>
        /// Each volume becomes one row, reconciled with SyncTableRows; volumes have no key columns.
        /// </summary>
        private static void SaveLinuxVolumes(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxVolumes where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var tempVar in myLinux.DeprecatedLinuxScanResult.Volumes)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Type"] = tempVar.Type;
                    myRow["Size"] = tempVar.Size;
                    myRow["Mounted"] = tempVar.Mounted;
                    myRow["Path"] = tempVar.Path;
                    myRow["MountPoint"] = tempVar.MountPoint;
                    myRow["Label"] = tempVar.Label;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, "tblLinuxVolumes", myLinux, myConnection);
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXVOLUMES", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux Volumes");
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// The scan's Name and Manufacturer are stored in the Card and Vendor columns.
        /// </summary>
        private static void SaveLinuxSoundCards(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSoundCards where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var soundCard in myLinux.DeprecatedLinuxScanResult.SoundCards)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Card"] = soundCard.Name;
                    myRow["Vendor"] = soundCard.Manufacturer;
                    myRow["Parent"] = soundCard.Parent;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, "tblLinuxSoundCards", myLinux, myConnection);
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXSOUNDCARDS", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux SoundCards");
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Optical drives are reconciled without key columns, in the same way as volumes and sound
        /// cards.
        /// </summary>
        private static void SaveLinuxOpticalDrives(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxOpticalDrives where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var tempVar in myLinux.DeprecatedLinuxScanResult.OpticalDrives)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Vendor"] = tempVar.Vendor;
                    myRow["Path"] = tempVar.Path;
                    myRow["Product"] = tempVar.Product;
                    myRow["Bus"] = tempVar.Bus;
                    myRow["BusType"] = tempVar.BusType;
                    myRow["Mount"] = tempVar.Mount;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.SyncTableRows("LINUX", originalTable, newscan, "tblLinuxOpticalDrives", myLinux, myConnection);
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXOPTICALDRIVES", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are joined to the label, and the exception
                // itself is passed too.
                Logger.Info(myLinux, ex, "Linux Optical Drives" + ex.Message + " " + ex.StackTrace);
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Interfaces are matched on AssetID plus MAC address, so an interface keeps its identity
        /// across scans even if its name or addresses change.
        /// </summary>
        private static void SaveLinuxNetworkDetection(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxNetworkDetection where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var myNetworkDetection in myLinux.DeprecatedLinuxScanResult.NetworkDetection)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Name"] = myNetworkDetection.Name;
                    myRow["LinkEncap"] = myNetworkDetection.LinkEncap;
                    myRow["Mac"] = myNetworkDetection.Mac;
                    myRow["Ipv4"] = myNetworkDetection.Ip4;
                    myRow["Ipv6"] = myNetworkDetection.Ip6;
                    myRow["Broadcast"] = myNetworkDetection.Broadcast;
                    myRow["Subnetmask"] = myNetworkDetection.Mask;
                    myRow["Scope"] = myNetworkDetection.Scope;
                    myRow["Gateway"] = myNetworkDetection.Gateway;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.CompareDataSets(
                    new CompareDataSetsModel
                    {
                        Section = "LINUX",
                        RstOriginal = originalTable,
                        RstNewScan = newscan,
                        Table = "tblLinuxNetworkDetection",
                        MyScanningAsset = myLinux,
                        SqlCon = myConnection,
                        KeyColumns = new[] { "AssetID", "Mac" }
                    });
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXNETWORKDETECTION", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux Networks");
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Graphics cards use the same columns and the same AssetID plus DeviceID key as PCI cards,
        /// but go to their own table.
        /// </summary>
        private static void SaveLinuxGraphicsCards(ScanningAsset myLinux, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxGraphicsCards where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var myPciCard in myLinux.DeprecatedLinuxScanResult.GraphicsCards)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Name"] = myPciCard.Name;
                    myRow["Manufacturer"] = myPciCard.Manufacturer;
                    myRow["SubsystemName"] = myPciCard.SubsystemName;
                    myRow["SubsystemManufacturer"] = myPciCard.SubsystemManufacturer;
                    myRow["Type"] = myPciCard.Type;
                    myRow["DeviceID"] = myPciCard.DeviceId;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.CompareDataSets(
                    new CompareDataSetsModel
                    {
                        Section = "LINUX",
                        RstOriginal = originalTable,
                        RstNewScan = newscan,
                        Table = "tblLinuxGraphicsCards",
                        MyScanningAsset = myLinux,
                        SqlCon = myConnection,
                        KeyColumns = new[] { "AssetID", "DeviceID" }
                    });
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXGRAPHICSCARDS", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(myLinux, ex, "Linux Graphics Cards");
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Uses the same row layout and DeviceID key as SaveLinuxGraphicsCards, reading from the
        /// PciCards list instead.
        /// </summary>
        private static void SaveLinuxPciCards(ScanningAsset scanningasset, int myAssetId, IDbConnection myConnection)
        {
            DbDataAdapter myDataAdapter = DB.Instance.NewDbDataAdapter();
            DataTable originalTable = new DataTable();
            DataTable newscan = new DataTable();

            try
            {
                myDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxPciCards where AssetID = @id", myConnection);
                myDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", myAssetId));
                myDataAdapter.Fill(originalTable);

                //SOMETIMES THE REMOTED TABLE HAS A WRONG VALUE NULL IN LASTCHANGED COLUMN
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newscan = originalTable.Clone();

                foreach (var myPciCard in scanningasset.DeprecatedLinuxScanResult.PciCards)
                {
                    DataRow myRow = newscan.NewRow();
                    myRow["AssetID"] = myAssetId;
                    myRow["Name"] = myPciCard.Name;
                    myRow["Manufacturer"] = myPciCard.Manufacturer;
                    myRow["SubsystemName"] = myPciCard.SubsystemName;
                    myRow["SubsystemManufacturer"] = myPciCard.SubsystemManufacturer;
                    myRow["Type"] = myPciCard.Type;
                    myRow["DeviceID"] = myPciCard.DeviceId;
                    newscan.Rows.Add(myRow);
                }

                DatasetSynchronizer.CompareDataSets(
                    new CompareDataSetsModel
                    {
                        Section = "LINUX",
                        RstOriginal = originalTable,
                        RstNewScan = newscan,
                        Table = "tblLinuxPciCards",
                        MyScanningAsset = scanningasset,
                        SqlCon = myConnection,
                        KeyColumns = new[] { "AssetID", "DeviceID" }
                    });
                DataTableUpdater.UpdateTable(myDataAdapter, "LINUXPCICARDS", originalTable, myConnection, false, null);
            }
            catch (Exception ex)
            {
                Logger.Info(scanningasset, ex, "Linux Pci Cards");
            }
            originalTable.Dispose();
            newscan.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Deletes all of the asset's rows from the named table; the name is concatenated into the
        /// SQL text. This is how SaveLinuxInfo clears a section the scan did not return.
        /// </summary>
        private static void EmptyLinuxTable(string name, int myAssetId, IDbConnection myConnection)
        {
            try
            {
                DB.Instance.ExecuteNonQuery(myConnection, "Delete from " + name + " where assetID = @assetid",
                    DB.Instance.NewDBParameter("@assetid", myAssetId));
            }
            catch (Exception ex)
            {
                // This log entry carries only the table name, not the scanned asset.
                Logger.Info(ex, "Empty table " + name);
            }
        }
    }
}
