/*
 * Scans one Windows asset over WMI and writes the results into its database tables: the WinSAT
 * assessment, the MS_SystemInformation SKU, enabled optional features and USB-attached devices.
 * Each scan method first checks the Windows version or product type, then asks OkToScan about its
 * section, and takes the scan date from the database clock before any WMI work. Every method
 * except the WinSAT one calls UpdateLastScan with that date at the end. The feature and USB scans
 * load the asset's stored rows, build an empty clone of that table, fill it from WMI, and hand
 * both tables to the dataset synchronizer before saving through the adapter. Feature ids are
 * cached in the shared scanConfig table under its lock, and the serial helpers turn hex-encoded
 * serial strings into readable text.
 */
using PrineMex.Database;
using PrineMex.Interfaces;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineMex
{
    public sealed partial class WmiScanningManager : IWmiScanningManager
    {
        /// <summary>
        /// The checks run in a fixed order: assets older than Vista are skipped first, then assets
        /// whose WindowsProductType is not 1, and only then is OkToScan asked about the section.
        /// Only the most recent assessment is queried, and AssetID is passed to GetWMI as the key
        /// column for tblWinSAT.
        /// </summary>
        public void GetWmiWinSat(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.IsVistaOrLater)
            {
                return;
            }

            // We only want connect to client machines
            if (myScanningAsset.WindowsProductType != 1)
            {
                return;
            }

            // check the ScanningUtils tables for last scan dates
            if (!(myScanningAsset.OkToScan(section)))
            {
                return;
            }

            GetWMI("select * from win32_winsat where timetaken='MostRecentAssessment'", "tblWinSAT",
              myScanningAsset, section, sqlConnection, false, false, "", new List<string>() { "AssetID" });
        }

        /// <summary>
        /// Turns a date string into the current-culture text of a DateTime. Anything
        /// DateTime.TryParse accepts is used as it is. Otherwise the string is read as a
        /// hexadecimal 64-bit Windows file time (100-nanosecond ticks since 1601 UTC) and converted
        /// to local time. Input that is neither, such as null, non-hex text or a value outside the
        /// file-time range, throws inside the try, and the catch returns an empty string.
        /// </summary>
        public string GetDateFromFileTime(string date)
        {
            try
            {
                if (DateTime.TryParse(date, out var myDate))
                {
                    return myDate.ToString();
                }

                return DateTime.FromFileTime(long.Parse(date, NumberStyles.HexNumber)).ToString();
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Decodes a 40-digit hex serial into text. For decoded values that start with certain
        /// fixed prefixes, it then swaps adjacent characters back into order. Any exception,
        /// including null input or a regex that runs past its 100 ms timeout, leaves serial at
        /// whatever it held when the failure occurred, and that value is returned.
        /// </summary>
        public string FixHexadecimalSerial(string serial)
        {
            // Needed to resolve sqlserver Error 241: Conversion failed when converting date and/or time from character string.
            try
            {
                serial = DecodeHexSerial(serial);
                // The first swap applies to serials of any length. The check below then runs on
                // the result of this step, so a single serial can be swapped twice.
                if (serial!.StartsWith("W -D") || Regex.IsMatch(serial, @"^DW.-", RegexOptions.None, TimeSpan.FromMilliseconds(100.0)))
                {
                    serial = SwapDigitPairs(serial).Trim();
                }

                // This second swap only applies to serials that are exactly eight characters long.
                if (serial!.Length == 8 && Regex.IsMatch(serial, "^2W.A", RegexOptions.None, TimeSpan.FromMilliseconds(100.0)))
                {
                    serial = SwapDigitPairs(serial).Trim();
                }
            }
            catch
            {
                // Do nothing (in case of e.g. null input)
            }

            return serial;
        }

        /// <summary>
        /// Only strings of exactly 40 hex digits, in either case, are decoded; they give 20
        /// characters, and anything else comes back unchanged. Each digit pair becomes one
        /// character. The characters are then swapped in adjacent pairs and trimmed, so the pairs
        /// 41 42 43 44 become ABCD and then BADC.
        /// </summary>
        private static string DecodeHexSerial(string input)
        {
            // Reverse hexadecimal stored as string

            if (input.Length != 40 || !input.All(x => x is >= '0' and <= '9' or >= 'a' and <= 'f' or >= 'A' and <= 'F'))
            {
                return input;
            }

            // When the hex text begins or ends with 0202, its digits are first swapped in pairs,
            // which turns 0202 into 2020, before the pairs are read as character codes.
            if (input.StartsWith("0202") || input.EndsWith("0202"))
            {
                input = SwapDigitPairs(input).Trim();
            }
            var stringBuilder = new StringBuilder();
            // The input is 40 characters long here, so every pair is complete.
            for (var i = 0; i < input.Length - 1; i += 2)
            {
                // Split in pairs
                var splitHex = input.Substring(i, 2);

                // Convert hex to int
                var hexToInt = Convert.ToInt32(splitHex, 16);

                stringBuilder.Append((char)hexToInt);
            }

            // Reverse
            return SwapDigitPairs(stringBuilder.ToString()).Trim();
        }

        /// <summary>
        /// Swaps each adjacent pair of characters and trims the result. An odd trailing character
        /// stays last, so abcde becomes badce, and an empty string stays empty.
        /// </summary>
        private static string SwapDigitPairs(string input)
        {
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < input.Length - 1; i += 2)
            {
                stringBuilder.Append(input[i + 1]);
                stringBuilder.Append(input[i]);
            }
            if (input.Length % 2 == 1)
            {
                stringBuilder.Append(input[^1]);
            }
            return stringBuilder.ToString().Trim();
        }

        /// <summary>
        /// Reads SystemSKU from the root\wmi namespace and stores it both on the asset and in
        /// tblAssetCustom. Once OkToScan has passed, the finally block records the last scan date
        /// on every path: scope errors, an empty result, and exceptions, which are only logged.
        /// </summary>
        public void GetWmiMsSystemInformation(ScanningAsset scanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!(scanningAsset.OkToScan(section)))
            {
                return;
            }

            var scanDate = dateTimeService.GetDatabaseDateTime();

            try
            {
                // The using declaration disposes the scope when the try block exits, which happens
                // before the finally block runs.
                using var wmiScope = new ManagementScopeDisposer(@"root\wmi", scanningAsset.WmiInfo.OmsWMI, scanningAsset.WmiInfo.Options);
                if (wmiScope.Error)
                {
                    return;
                }

                var msSystemInformation = WmiUtils.GetForwardOnlyObjectCollection(
                        @"select SystemSKU from MS_SystemInformation", wmiScope.Scope)
                    .FirstOrDefault();

                if (msSystemInformation is null)
                {
                    return;
                }

                // The as cast gives null for a value that is not a string. Blank text is also
                // turned into null below, so the column holds NULL rather than whitespace.
                var systemSku = msSystemInformation["SystemSKU"] as string;

                if (string.IsNullOrWhiteSpace((systemSku)))
                {
                    systemSku = null;
                }

                scanningAsset.SystemSKU = systemSku;

                // Rows whose LockSystemSKU is nonzero keep their stored SKU, but the in-memory
                // asset value has already been updated either way.
                database.ExecuteNonQuery(sqlConnection,
                    "UPDATE tblAssetCustom SET SystemSKU = @SystemSKU WHERE AssetId = @AssetId " +
                    "AND (LockSystemSKU IS NULL OR LockSystemSKU=0)",
                    database.NewDBParameter("@SystemSKU", scanningAsset.SystemSKU),
                    database.NewDBParameter("@AssetId", scanningAsset.AssetID)
                );
            }
            catch (Exception ex)
            {
                Logger.DBG(scanningAsset, ex);
            }
            finally
            {
                scanningAsset.UpdateLastScan(section, scanDate, sqlConnection, database);
            }
        }

        /// <summary>
        /// Records the asset's enabled Windows optional features in tblFeature. Assets below
        /// version 61 are skipped. Errors while loading, querying or saving go to
        /// HandleConnectionError, and the last scan date is still written afterwards.
        /// </summary>
        public void LSFeature(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // We only want connect windows 7 or newer machines
            if ((int)myScanningAsset.WindowsVersion < 61)
            {
                return;
            }

            // check the ScanningUtils tables for last scan dates
            if (!(myScanningAsset.OkToScan(section)))
            {
                return;
            }

            var scanDate = dateTimeService.GetDatabaseDateTime();

            var myData = new DataTable();
            DbDataAdapter myDataAdapter = database.NewDbDataAdapter();
            try
            {
                myDataAdapter.SelectCommand = database.NewDbCommand("SELECT * FROM tblFeature where AssetID =@AssetID", sqlConnection);
                database.AddParameterWithValue(myDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetID);
                myDataAdapter.Fill(myData);

                // Clone copies only the schema, so myDataNew starts empty but has the same columns
                // as tblFeature.
                DataTable myDataNew = myData.Clone();

                // Each line in this collection represents a feature activated
                var wmiResult = WmiUtils.GetForwardOnlyObjectCollection(@"select caption, name from win32_optionalfeature where installstate = 1", myScanningAsset.WmiInfo.OmsWMI);

                if (wmiResult != null)
                {
                    foreach (var currentHashtable in wmiResult)
                    {
                        // Rows whose feature id could not be resolved to a positive value are
                        // dropped, so a feature whose tblFeatureUni entry cannot be found or
                        // created is left out of this scan.
                        ResolveFeatureUniId(myScanningAsset, sqlConnection, myDataNew, currentHashtable, out var featureUniId, out var drow);

                        if (featureUniId > 0)
                        {
                            drow["featuniid"] = featureUniId;
                            myDataNew.Rows.Add(drow);
                        }
                    }
                }

                // UpdateTable is passed myData, the table loaded from the database, after
                // SyncTableRows has seen both the stored rows and the fresh scan.
                DatasetSynchronizer.SyncTableRows(section, myData, myDataNew, "tblfeature", myScanningAsset, sqlConnection);
                DataTableUpdater.UpdateTable(myDataAdapter, section, myData, sqlConnection, false, null);
            }
            catch (Exception ex)
            {
                scanningBase.HandleConnectionError(ex, myScanningAsset, section, sqlConnection);
            }

            myScanningAsset.UpdateLastScan(section, scanDate, sqlConnection, database);

            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Builds a new row for the asset and finds the id of the feature's name and caption pair.
        /// It looks first in the shared FeatureUniTable cache, then calls GetUniqueKey with a
        /// select and an insert on tblFeatureUni. Tabs are stripped from both name and caption, so
        /// the tab that joins them in the lowercase cache key marks the only boundary between them.
        /// For example, name NetFx3 and caption .NET give the key netfx3, a tab, .net.
        /// </summary>
        private void ResolveFeatureUniId(ScanningAsset scanningAsset, IDbConnection sqlConnection, DataTable myDataNew,
      WmiResultDictionary currentHashtable, out int featureUniId, out DataRow drow)
        {
            drow = myDataNew.NewRow();
            drow["AssetID"] = scanningAsset.AssetID;

            var name = MyStrings.Trim(MyStrings.Replace(currentHashtable["name"].ToString(), "\t", ""));
            var caption = MyStrings.Trim(MyStrings.Replace(currentHashtable["caption"].ToString(), "\t", ""));

            // The lock covers both the lookup and the insert, so parallel scans cannot both add
            // the same key to the shared cache.
            lock (scanConfig.LockFeatureUniTable)
            {
                featureUniId = Convert.ToInt32(scanConfig.FeatureUniTable[MyStrings.LCase(name + "\t" + caption)]);

                // does feature location reference exist ?
                if (featureUniId == 0)
                {
                    featureUniId = database.GetUniqueKey(sqlConnection
                , "SELECT featuniid FROM tblfeatureUni WHERE featureName = @name AND featureCaption = @caption"
           , "INSERT INTO [tblFeatureUni]([featureName], [featureCaption]) VALUES (@name, @caption)"
           , database.NewDBParameter("@name", name)
           , database.NewDBParameter("@caption", caption));

                    // Only positive ids are cached, so a zero result is looked up in the database
                    // again on the next call.
                    if (featureUniId > 0)
                    {
                        scanConfig.FeatureUniTable.Add(MyStrings.LCase(name + "\t" + caption), featureUniId);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the asset's USB-attached devices in tblUSBDevices. A PnP entity counts as one
        /// when some Win32_USBControllerDevice entry names it as its dependent. Assets below
        /// version 60 are skipped. Stored and scanned rows are matched on AssetID and DeviceID by
        /// CompareDataSets.
        /// </summary>
        public void LSUSBDevices(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // We only want connect vista or newer machines (windows 7 = 6.1 -> 61)
            if ((int)myScanningAsset.WindowsVersion < 60)
            {
                return;
            }

            // check the ScanningUtils tables for last scan dates
            if (!(myScanningAsset.OkToScan(section)))
            {
                return;
            }

            var scanDate = dateTimeService.GetDatabaseDateTime();

            var myData = new DataTable();
            DataTable? myDataNew = null;

            DbDataAdapter myDataAdapter = database.NewDbDataAdapter();
            try
            {
                myDataAdapter.SelectCommand = database.NewDbCommand("SELECT * FROM tblUSBDevices where AssetID =@AssetID", sqlConnection);
                database.AddParameterWithValue(myDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetID);
                myDataAdapter.Fill(myData);

                // Current situation
                myDataNew = myData.Clone();

                // getting dependencies between usb controllers and their devices
                var usbControllerDependencies = WmiUtils.GetForwardOnlyObjectCollection(@"Select dependent From Win32_USBControllerDevice", myScanningAsset.WmiInfo.OmsWMI);
                // getting usb devices

                var usbDevices = WmiUtils.GetForwardOnlyObjectCollection(@"Select DeviceID, Name,Manufacturer From Win32_PnPEntity", myScanningAsset.WmiInfo.OmsWMI);

                foreach (var usbDevice in usbDevices)
                {
                    // Each device is compared with every dependency, so the work grows with
                    // devices times dependencies. A device named by more than one dependency adds
                    // one row per match.
                    foreach (var usbController in usbControllerDependencies)
                    {
                        // The dependency is shown with escapings in the results, so we process the string here to get the parent raw device it is  tied to
                        if (usbController["Dependent"].ToString().Split('=')[1].Replace("\"", "").Replace(@"\\", @"\").ToLowerInvariant() ==
                            usbDevice["DeviceID"].ToString().ToLowerInvariant())
                        {
                            // Device is connected to USB controller, thus it is a USB device
                            var row = myDataNew.NewRow();
                            row["AssetID"] = myScanningAsset.AssetID;
                            row["Name"] = (string)usbDevice["Name"];
                            row["Manufacturer"] = (string)usbDevice["Manufacturer"];
                            // Only the third backslash-separated segment is stored, so
                            // USB\VID_1\ABC stores ABC. With fewer than three segments the stored
                            // DeviceID is empty.
                            var deviceId = usbDevice["DeviceID"].ToString()!.Split('\\');
                            if (deviceId.Length > 2)
                            {
                                row["DeviceID"] = deviceId[2];
                            }
                            else
                            {
                                row["DeviceID"] = "";
                            }
                            myDataNew.Rows.Add(row);
                        }
                    }
                }

                var myModel = new CompareDataSetsModel
                {
                    Section = section,
                    RstNewScan = myDataNew,
                    RstOriginal = myData,
                    Table = "tblUSBDevices",
                    MyScanningAsset = myScanningAsset,
                    SqlCon = sqlConnection,
                    KeyColumns = new[] { "AssetID", "DeviceID" },
                };
                DatasetSynchronizer.CompareDataSets(myModel);
                DataTableUpdater.UpdateTable(myDataAdapter, section, myData, sqlConnection, false, null);
            }
            catch (Exception ex)
            {
                scanningBase.HandleConnectionError(ex, myScanningAsset, section, sqlConnection);
            }

            // This runs after a successful scan and after a handled error alike, and the disposal
            // calls below follow it.
            myScanningAsset.UpdateLastScan(section, scanDate, sqlConnection, database);

            myData.Dispose();
            myDataNew?.Dispose();
            myDataAdapter.Dispose();
        }

        /// <summary>
        /// Loads a table's stored rows with a select built from the given names. It returns them
        /// together with a second table of the same schema filled from the WMI results: index 0
        /// holds the stored data, index 1 the new scan. With tblA, field tblA.AssetID, value 5,
        /// from tblB and join AssetID, the query is select tblA.* from tblA join tblB on
        /// tblA.AssetID = tblB.AssetID where tblA.AssetID = 5. A blank from or join drops the join.
        /// </summary>
        private DataTable[] BuildDataTables(IEnumerable<WmiResultDictionary> myWmiCollection, string tableName,
            string field, string dbscanvalues, string from, string join, IDbConnection sqlConnection, DbDataAdapter myDataAdapter)
        {
            var myDataOrig = new DataTable();

            string select;
            // depending on from clause is not null we join with specified table
            if (string.IsNullOrWhiteSpace(from) || string.IsNullOrWhiteSpace(join))
            {
                select = $"select * from {tableName} where {field} = {dbscanvalues}";
            }
            else
            {
                select = $"select {tableName}.* from {tableName} join {from} on {tableName}.{join} = {from}.{join} where {field} = {dbscanvalues}";
            }
            myDataAdapter.SelectCommand = database.NewDbCommand(select, sqlConnection);

            myDataAdapter.Fill(myDataOrig);

            var myDataNow = myDataOrig.Clone();

            // The table must have a lastchanged column; otherwise Columns returns null and this
            // line throws.
            myDataNow.Columns["lastchanged"].AllowDBNull = true; // set to true because addrow allows null value

            foreach (var currentHashtable in myWmiCollection)
            {
                var drow = myDataNow.NewRow();

                // Only WMI keys that match a column name are copied, and all other keys are
                // ignored. A value the column rejects is logged and left unset, but the row is
                // still added.
                var columnNames = currentHashtable.Keys.Where(on => myDataNow.Columns.Contains(on));

                foreach (var item in columnNames)
                {
                    try
                    {
                        drow[item] = currentHashtable[item];
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error setting dictionary to datatable in scanning utils");
                    }
                }
                myDataNow.Rows.Add(drow);
            }

            return new[] { myDataOrig, myDataNow };
        }

        /// <summary>
        /// Returns itemValue unchanged unless MyStrings.Truncate reports that it cut the text to
        /// charCount characters. In that case the shortened value is returned, and a debug entry
        /// naming charName goes to the given log section.
        /// </summary>
        private static string TruncateWithLog(string itemValue, int charCount, string charName, LogSection section)
        {
            var returnValue = itemValue;
            if (MyStrings.Truncate(itemValue, charCount, out var value))
            {
                Logger.LogSection(section, LogLevel.DEBUG, $"{charName} got truncated to {charCount} characters");
                returnValue = value;
            }
            return returnValue;
        }
    }
}
