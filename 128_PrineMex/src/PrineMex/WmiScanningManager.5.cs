/*
 * Maps the properties of WMI management objects onto DataRows for autorun, processor, memory and
 * boot-configuration data, and runs a full scan-and-sync cycle for an asset's services and
 * installed updates. The autorun, memory and boot mappers walk an object's properties in
 * enumeration order and route each one by its shape: arrays become comma-joined text, names
 * containing "date" go through WMI date conversion, selected strings are captured into caller
 * variables instead of columns, and the rest are copied with trimming and per-property error
 * logging. The two sync methods load the asset's stored rows and build one new row per WMI result.
 * They resolve shared identity rows by SHA-1 hash through lock-guarded caches held in scanConfig,
 * then hand both tables to the dataset comparison and table update before recording the scan time.
 */
using Miletra.Scanning.Extensions;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Logging;
using PrineMex.Database;
using PrineMex.Interfaces;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;

namespace PrineMex
{
    /// <summary>
    /// Handles WMI-based scanning operations for various Windows components.
    /// </summary>
    public sealed partial class WmiScanningManager : IWmiScanningManager
    {
        /// <summary>
        /// Extracts and processes autorun information from a WMI management object.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing autorun data.</param>
        /// <param name="row">The data row to populate with autorun information.</param>
        /// <param name="name">The caption value from the WMI object.</param>
        /// <param name="command">The command path from the WMI object.</param>
        /// <param name="location">The location information from the WMI object.</param>
        /// <returns>The updated caption string after processing.</returns>
        private static string MapAutorunRow(ManagementObject innerManagementObject, DataRow row, string name, ref string command, ref string location)
        {
            // Each property takes the first branch that matches, in this order: array, name
            // containing "date", null value, string, any other value. Every branch ends with
            // continue or falls to the end of the loop, so a property is written at most once. No
            // column check is made, so a property without a matching row column throws on the
            // write and is only logged.
            foreach (var prop in innerManagementObject.Properties)
            {
                // Array values are flattened into one string by ConvertArray with "," as the
                // separator. A failure, such as the row having no column of that name, is logged
                // and the property is skipped.
                if (innerManagementObject?[prop.Name] is Array arr)
                {
                    try
                    {
                        row[prop.Name] = SimpleUtils.ConvertArray(arr, ",").Trim();
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error converting array during get wmi autorun");
                    }
                    continue;
                }
                // Any name containing "date" in any letter case, such as InstallDate, is treated
                // as a WMI datetime. This test runs before the null test, so a null date value
                // fails inside SetDateValue and is only logged.
                if (prop.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    SetDateValue(innerManagementObject, row, prop.Name, "wmi autorun");
                    continue;
                }
                // A null non-date value is stored as DBNull, so the column reads as missing rather
                // than as empty text.
                if (innerManagementObject[prop.Name] == null)
                {
                    try
                    {
                        row[prop.Name] = DBNull.Value;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error setting row property during get wmi autorun");
                    }
                    continue;
                }
                try
                {
                    if (innerManagementObject[prop.Name] is string)
                    {
                        // Caption, Command and Location are not written to the row. Caption goes
                        // back through the return value and the other two through ref, so the
                        // caller decides how they are stored. LCase makes the match
                        // case-insensitive.
                        switch (MyStrings.LCase(prop.Name))
                        {
                            case "caption":
                                name = ReadPropertyString(innerManagementObject, prop);
                                break;
                            case "command":
                                command = ReadPropertyTrimmed(innerManagementObject, prop);
                                break;
                            case "location":
                                location = ReadPropertyText(innerManagementObject, prop);
                                break;
                            default:
                                // Any other string is trimmed into its own column. If that fails,
                                // the column gets an error marker, and if even that write fails,
                                // an empty string is tried; a throw from that last write reaches
                                // the outer catch and is logged.
                                try
                                {
                                    row[prop.Name] = innerManagementObject[prop.Name].ToString().Trim();
                                }
                                catch
                                {
                                    try { row[prop.Name] = "Error retrieving value"; } catch { row[prop.Name] = ""; }
                                }
                                break;
                        }
                        continue;
                    }
                    // Non-string scalars such as numbers and booleans are stored as their boxed
                    // values.
                    row[prop.Name] = innerManagementObject[prop.Name] ?? DBNull.Value;
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Error general during get wmi autorun");
                }
            }
            // Returns the caption if the object had one as a string, otherwise the name that was
            // passed in.
            return name;
        }

        /// <summary>
        /// Copies the processor properties of a WMI management object that exist as columns in the template table.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing processor data.</param>
        /// <param name="dataTableTemp">The template data table for column validation.</param>
        /// <param name="dataRow">The data row to populate with processor information.</param>
        /// <param name="value">The value that is updated while copying the properties.</param>
        /// <param name="component">The component name for debugging.</param>
        /// <returns>The updated value after processing.</returns>
        private static string MapProcessorRow(ManagementObject innerManagementObject, DataTable dataTableTemp, DataRow dataRow, string value, string component)
        {
            // The template table's columns are checked first, so a property without a column is
            // only logged and never reaches a row write. The component text appears in that log
            // line only.
            foreach (var prop in innerManagementObject.Properties)
            {
                if (dataTableTemp.Columns.Contains(prop.Name))
                {
                    if (innerManagementObject[prop.Name] is Array)
                    {
                        // Arrays and scalars are copied by separate helpers. Because value is
                        // passed by ref to CopyWmiProperty, whatever it sets there carries into
                        // later properties and is what the method returns.
                        CopyArrayProperty(innerManagementObject, dataRow, prop);
                    }
                    else
                    {
                        CopyWmiProperty(innerManagementObject, dataRow, prop, ref value);
                    }
                }
                else
                {
                    Logger.DBG("Error during wmiprocessor " + component + " " + prop.Name);
                }
            }
            return value;
        }

        /// <summary>
        /// Extracts and processes memory information from a WMI management object.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing memory data.</param>
        /// <param name="dataRow">The data row to populate with memory information.</param>
        /// <param name="dataTableTemp">The template data table for column validation.</param>
        /// <param name="moduleCapacity">The capacity of the previously read memory module.</param>
        /// <param name="component">The component name for debugging.</param>
        /// <param name="totalMemoryCapacity">Reference to the total memory capacity tracker.</param>
        /// <returns>The capacity of the current memory module.</returns>
        private static long MapMemoryRow(ManagementObject innerManagementObject, DataRow dataRow, DataTable dataTableTemp, long moduleCapacity, string component, ref long totalMemoryCapacity)
        {
            foreach (var prop in innerManagementObject.Properties)
            {
                // A positive SMBIOSMemoryType is written into the MemoryType column, not a column
                // of its own name. Zero, negative, null or unparsable values leave the column untouched.
                if (string.Equals(prop.Name, "SMBIOSMemoryType", StringComparison.InvariantCultureIgnoreCase))
                {
                    // For example, "26" sets MemoryType to 26, while "0" or an empty value is
                    // skipped. ReadMemoryCapacity fills MemoryType only when it is still empty or
                    // "0", so a positive SMBIOS value wins whichever of the two properties is
                    // enumerated first.
                    if (int.TryParse(innerManagementObject[prop.Name]?.ToString().Trim(), out var num) && num > 0)
                    {
                        dataRow["MemoryType"] = num;
                    }
                    continue;
                }
                // A property with no matching column in the template table is logged with the
                // component text and skipped before any row write.
                if (!dataTableTemp.Columns.Contains(prop.Name))
                {
                    Logger.DBG("Error getting wmi memory " + component + " " + prop.Name);
                    continue;
                }
                // Arrays are joined with "," and trimmed; a failure is logged and the property is
                // skipped.
                if (innerManagementObject[prop.Name] is Array arr)
                {
                    try
                    {
                        dataRow[prop.Name] = SimpleUtils.ConvertArray(arr, ",").Trim();
                    }
                    catch (Exception ex2)
                    {
                        Logger.DBG(ex2, "Error converting to array during get wmi memory");
                    }
                    continue;
                }
                // Date-like names are converted by SetDateValue, which logs its own failures under
                // the "wmi memory" context.
                if (prop.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    SetDateValue(innerManagementObject, dataRow, prop.Name, "wmi memory");
                    continue;
                }
                try
                {
                    // Strings are trimmed into their column. Every other scalar goes through
                    // ReadMemoryCapacity, which also keeps the capacity running total.
                    if (innerManagementObject[prop.Name] is string)
                    {
                        SetTrimmedStringValue(innerManagementObject, dataRow, prop);
                    }
                    else
                    {
                        // moduleCapacity is reassigned on every call. After a Capacity property it
                        // therefore holds that module's capacity for any MemoryType property that
                        // comes later in the same object.
                        moduleCapacity = ReadMemoryCapacity(innerManagementObject, dataRow, moduleCapacity, ref totalMemoryCapacity, prop);
                    }
                }
                catch (Exception ex3)
                {
                    Logger.DBG(ex3, "Error getting capacity memorytype during get wmi memory");
                }
            }
            // The caller gets the last capacity read; it is the value passed in if the object had
            // no Capacity property.
            return moduleCapacity;
        }

        /// <summary>
        /// Processes non-string memory properties, handling special cases like Capacity and MemoryType.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing memory data.</param>
        /// <param name="dataRow">The data row to populate with memory information.</param>
        /// <param name="moduleCapacity">The capacity of the current memory module.</param>
        /// <param name="totalMemoryCapacity">Reference to the total memory capacity tracker.</param>
        /// <param name="prop">The property data being processed.</param>
        /// <returns>The capacity of the current memory module.</returns>
        private static long ReadMemoryCapacity(ManagementObject innerManagementObject, DataRow dataRow, long moduleCapacity, ref long totalMemoryCapacity, PropertyData prop)
        {
            // Capacity is added to the running total across modules; Convert.ToInt64 turns a null
            // value into 0. Capacity is not MemoryType, so it then also falls into the final else
            // and is written to its own column.
            if (prop.Name == "Capacity")
            {
                moduleCapacity = Convert.ToInt64(innerManagementObject[prop.Name]);
                totalMemoryCapacity += moduleCapacity;
            }
            if (string.Equals(prop.Name, "MemoryType", StringComparison.InvariantCultureIgnoreCase))
            {
                // A DBNull column turns into an empty string, so an unset column counts as empty.
                // A positive value already written from SMBIOSMemoryType is kept, and only then is
                // the WMI MemoryType left unwritten.
                if (string.IsNullOrEmpty(dataRow[prop.Name].ToString()) || dataRow[prop.Name].ToString() == "0")
                {
                    dataRow[prop.Name] = innerManagementObject[prop.Name];
                }
                // A MemoryType of 11 takes the module back out of the total. It uses
                // moduleCapacity as it stands at that moment: the Capacity just read if that
                // property came earlier, otherwise the value passed in. Example: Capacity
                // 8589934592 followed by MemoryType 11 leaves the total where it was.
                if (Convert.ToInt32(innerManagementObject[prop.Name]) == 11)
                {
                    totalMemoryCapacity -= moduleCapacity;
                }
            }
            else
            {
                // Every other non-string property, Capacity included, is copied as is, with null
                // stored as DBNull.
                dataRow[prop.Name] = innerManagementObject[prop.Name] ?? DBNull.Value;
            }
            return moduleCapacity;
        }

        /// <summary>
        /// Processes string-type properties with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing the data.</param>
        /// <param name="dataRow">The data row to populate.</param>
        /// <param name="prop">The property data being processed.</param>
        private static void SetTrimmedStringValue(ManagementObject innerManagementObject, DataRow dataRow, PropertyData prop)
        {
            try
            {
                // A null value throws on ToString, so the column gets the error marker. The
                // empty-string fallback only runs when writing that marker throws too.
                dataRow[prop.Name] = innerManagementObject[prop.Name].ToString().Trim();
            }
            catch (Exception)
            {
                try { dataRow[prop.Name] = "Error retrieving value"; } catch { dataRow[prop.Name] = ""; }
            }
        }

        /// <summary>
        /// Processes WMI date conversion with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing date data.</param>
        /// <param name="dataRow">The data row to populate with date information.</param>
        /// <param name="dateColumn">The property name containing the date.</param>
        /// <param name="logContext">The context for error logging.</param>
        private static void SetDateValue(ManagementObject innerManagementObject, DataRow dataRow, string dateColumn, string logContext)
        {
            try
            {
                // The value is converted from its string form by WmiDateToDate. A null property
                // throws on ToString and, like any conversion failure, is logged with the caller's
                // context text while the column keeps its previous value.
                dataRow[dateColumn] = WmiUtils.WmiDateToDate(innerManagementObject[dateColumn].ToString());
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error converting to date during get " + logContext);
            }
        }

        /// <summary>
        /// Processes temporary directory property value with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing temp directory data.</param>
        /// <param name="tempDirectory">The processed temporary directory string.</param>
        /// <param name="property">The property data being processed.</param>
        private static void ReadTempDirectory(ManagementObject innerManagementObject, out string tempDirectory, PropertyData property)
        {
            try
            {
                // The out parameter is assigned on both paths, so callers always get a string. For
                // example, " C:\Temp " becomes "C:\Temp", and a null property throws on ToString
                // and yields an empty string.
                tempDirectory = innerManagementObject[property.Name].ToString().Trim();
            }
            catch
            {
                tempDirectory = "";
            }
        }

        /// <summary>
        /// Processes boot directory property value with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing boot directory data.</param>
        /// <param name="bootDirectory">The processed boot directory string.</param>
        /// <param name="property">The property data being processed.</param>
        private static void ReadBootDirectory(ManagementObject innerManagementObject, out string bootDirectory, PropertyData property)
        {
            try
            {
                // A null or throwing value yields an empty string, so the out value is always set.
                bootDirectory = innerManagementObject[property.Name].ToString().Trim();
            }
            catch
            {
                bootDirectory = "";
            }
        }

        /// <summary>
        /// Extracts and processes boot configuration information from a WMI management object.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing boot configuration data.</param>
        /// <param name="row">The data row to populate with boot configuration information.</param>
        /// <param name="caption">The caption value from the WMI object.</param>
        /// <param name="bootDirectory">Reference to the boot directory value.</param>
        /// <param name="scratchDirectory">Reference to the scratch directory value.</param>
        /// <param name="tempDirectory">Reference to the temporary directory value.</param>
        /// <param name="configurationPath">Reference to the configuration path value.</param>
        /// <returns>The updated caption string after processing.</returns>
        private static string MapBootConfigurationRow(ManagementObject innerManagementObject, DataRow row, string caption, ref string bootDirectory, ref string scratchDirectory, ref string tempDirectory, ref string configurationPath)
        {
            // The branch order matches the autorun mapper, except that there is no separate null
            // branch: array, name containing "date", string, then everything else.
            foreach (var prop in innerManagementObject.Properties)
            {
                if (innerManagementObject[prop.Name] is Array arr)
                {
                    try
                    {
                        row[prop.Name] = SimpleUtils.ConvertArray(arr, ",").Trim();
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error converting array during get wmi boot configuration");
                    }
                    continue;
                }
                if (prop.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    SetDateValue(innerManagementObject, row, prop.Name, "wmi boot configuration");
                    continue;
                }
                try
                {
                    if (innerManagementObject[prop.Name] is string)
                    {
                        // Caption is returned, and the four path properties are written through
                        // out into the caller's ref variables. Each one replaces what the caller
                        // passed in only when that property arrives as a string.
                        switch (MyStrings.LCase(prop.Name))
                        {
                            case "caption":
                                caption = ReadPropertyString(innerManagementObject, prop);
                                break;
                            case "bootdirectory":
                                ReadBootDirectory(innerManagementObject, out bootDirectory, prop);
                                break;
                            case "scratchdirectory":
                                ReadScratchDirectory(innerManagementObject, out scratchDirectory, prop);
                                break;
                            case "tempdirectory":
                                ReadTempDirectory(innerManagementObject, out tempDirectory, prop);
                                break;
                            case "configurationpath":
                                ReadConfigurationPath(innerManagementObject, out configurationPath, prop);
                                break;
                            default:
                                // Any other string is trimmed into its column, with the error
                                // marker and then an empty string as fallbacks. A throw from the
                                // last fallback is logged by the outer catch.
                                try
                                {
                                    row[prop.Name] = innerManagementObject[prop.Name].ToString().Trim();
                                }
                                catch
                                {
                                    try { row[prop.Name] = "Error retrieving value"; } catch { row[prop.Name] = ""; }
                                }
                                break;
                        }
                        continue;
                    }
                    MyStrings.LCase(prop.Name);
                    // Non-string values, including booleans and numbers, are copied into the
                    // column unchanged.
                    row[prop.Name] = innerManagementObject[prop.Name];
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Error general during get wmi boot configuration");
                }
            }
            // Returns the caption from the object if it had one as a string, otherwise the caption
            // passed in.
            return caption;
        }

        /// <summary>
        /// Processes configuration path property value with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing configuration path data.</param>
        /// <param name="configurationPath">The processed configuration path string.</param>
        /// <param name="property">The property data being processed.</param>
        private static void ReadConfigurationPath(ManagementObject innerManagementObject, out string configurationPath, PropertyData property)
        {
            try
            {
                configurationPath = innerManagementObject[property.Name].ToString().Trim();
            }
            catch
            {
                configurationPath = "";
            }
        }

        /// <summary>
        /// Processes scratch directory property value with error handling.
        /// </summary>
        /// <param name="innerManagementObject">The WMI management object containing scratch directory data.</param>
        /// <param name="scratchDirectory">The processed scratch directory string.</param>
        /// <param name="property">The property data being processed.</param>
        private static void ReadScratchDirectory(ManagementObject innerManagementObject, out string scratchDirectory, PropertyData property)
        {
            try
            {
                scratchDirectory = innerManagementObject[property.Name].ToString().Trim();
            }
            catch
            {
                scratchDirectory = "";
            }
        }

        /// <summary>
        /// Scans the services of an asset through WMI and synchronizes them with the database.
        /// </summary>
        /// <param name="query">The WMI query to run.</param>
        /// <param name="scanningAsset">The asset being scanned.</param>
        /// <param name="section">The scan section name.</param>
        /// <param name="connection">The open database connection.</param>
        private void SyncServices(string query, ScanningAsset scanningAsset, string section, IDbConnection connection)
        {
            // Both tables and the adapter are disposed at the end of the method, after the
            // last-scan update, whether or not the try block succeeded.
            var originalTable = new DataTable();
            var newScanTable = new DataTable();
            DbDataAdapter adapter = database.NewDbDataAdapter();
            // The scan time comes from the database clock and is taken before any work, so it
            // marks the start of this scan.
            DateTime scanTime = dateTimeService.GetDatabaseDateTime();
            // Declared outside the row loop but reassigned for every service before it is used.
            int serviceUniqueId = 0;
            try
            {
                // Loads every stored service row of this asset. The same adapter, with this select
                // command, is handed to UpdateTable at the end.
                adapter.SelectCommand = database.NewDbCommand("select * from tblServices where AssetID = @AssetID", connection, Array.Empty<DbParameter>());
                database.AddParameterWithValue(adapter.SelectCommand, "@AssetID", scanningAsset.AssetIdNumeric);
                adapter.Fill(originalTable);
                // New scan rows never set lastchanged. Allowing null here, before Clone copies the
                // schema, lets Rows.Add accept them.
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                // Clone copies the columns and their settings but no rows, so newScanTable holds
                // only this scan's results.
                newScanTable = originalTable.Clone();
                using (var disposer = new ManagementObjectDisposer())
                {
                    foreach (var managementObject in disposer.Get(query, scanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                    {
                        // AssetID is set first so every row carries the asset, even if no property
                        // maps to it.
                        DataRow row = newScanTable.NewRow();
                        row["AssetID"] = scanningAsset.AssetID;
                        // These four strings form the service identity. They are collected rather
                        // than written to row columns, and they start empty, so a missing property
                        // hashes as an empty field.
                        string caption = "";
                        string name = "";
                        string pathName = "";
                        string startName = "";
                        foreach (var prop in managementObject.Properties)
                        {
                            if (managementObject[prop.Name] is Array arr)
                            {
                                try
                                {
                                    row[prop.Name] = SimpleUtils.ConvertArray(arr, ",").Trim();
                                }
                                catch (Exception ex)
                                {
                                    Logger.DBG(ex, "Error converting array during get wmi services");
                                }
                                continue;
                            }
                            // This is the same "date" name test as in the mappers, written as
                            // InStr on the lowercased name.
                            if (MyStrings.InStr(MyStrings.LCase(prop.Name), "date") != -1)
                            {
                                SetDateValue(managementObject, row, prop.Name, "wmi services");
                                continue;
                            }
                            try
                            {
                                // The value is read once and reused by every branch below.
                                object value = managementObject[prop.Name];
                                if (value is string)
                                {
                                    switch (MyStrings.LCase(prop.Name))
                                    {
                                        case "caption":
                                            try { caption = value.ToString().Trim(); } catch { caption = ""; }
                                            break;
                                        case "name":
                                            try { name = value.ToString().Trim(); } catch { name = ""; }
                                            break;
                                        case "pathname":
                                            try { pathName = value.ToString().Trim(); } catch { pathName = ""; }
                                            break;
                                        case "startname":
                                            try { startName = value.ToString().Trim(); } catch { startName = ""; }
                                            break;
                                        // Started is parsed as a boolean first, then as a number
                                        // where anything above 0 counts as true; anything else
                                        // stores false. Example: "1" gives true and "no" gives
                                        // false.
                                        case "started":
                                            try
                                            {
                                                row["started"] = bool.Parse(value.ToString());
                                            }
                                            catch
                                            {
                                                try { row["started"] = int.Parse(value.ToString()) > 0; } catch { row["started"] = false; }
                                            }
                                            break;
                                        case "state":
                                            // State text is matched case-insensitively to stateid
                                            // 1 to 7; any other text, including an empty string,
                                            // gets 8.
                                            switch (value.ToString().Trim().ToLowerInvariant())
                                            {
                                                case "stopped":
                                                    row["stateid"] = 1;
                                                    break;
                                                case "start pending":
                                                    row["stateid"] = 2;
                                                    break;
                                                case "stop pending":
                                                    row["stateid"] = 3;
                                                    break;
                                                case "running":
                                                    row["stateid"] = 4;
                                                    break;
                                                case "continue pending":
                                                    row["stateid"] = 5;
                                                    break;
                                                case "pause pending":
                                                    row["stateid"] = 6;
                                                    break;
                                                case "paused":
                                                    row["stateid"] = 7;
                                                    break;
                                                default:
                                                    row["stateid"] = 8;
                                                    break;
                                            }
                                            break;
                                        case "startmode":
                                            // StartMode text maps to startid 1 to 5; any unknown
                                            // text gets 6.
                                            switch (value.ToString().Trim().ToLowerInvariant())
                                            {
                                                case "boot":
                                                    row["startid"] = 1;
                                                    break;
                                                case "system":
                                                    row["startid"] = 2;
                                                    break;
                                                case "auto":
                                                    row["startid"] = 3;
                                                    break;
                                                case "manual":
                                                    row["startid"] = 4;
                                                    break;
                                                case "disabled":
                                                    row["startid"] = 5;
                                                    break;
                                                default:
                                                    row["startid"] = 6;
                                                    break;
                                            }
                                            break;
                                        default:
                                            try
                                            {
                                                row[prop.Name] = value.ToString().Trim();
                                            }
                                            catch
                                            {
                                                try { row[prop.Name] = "Error retrieving value"; } catch { row[prop.Name] = ""; }
                                            }
                                            break;
                                    }
                                    continue;
                                }
                                // For non-string values, a null identity field stays empty, and
                                // state and start mode take the same fallback ids, 8 and 6, as
                                // unknown text.
                                switch (MyStrings.LCase(prop.Name))
                                {
                                    case "caption":
                                        if (value == null) caption = "";
                                        break;
                                    case "name":
                                        if (value == null) name = "";
                                        break;
                                    case "pathname":
                                        if (value == null) pathName = "";
                                        break;
                                    case "startname":
                                        if (value == null) startName = "";
                                        break;
                                    case "state":
                                        if (value == null) row["stateid"] = 8;
                                        break;
                                    case "startmode":
                                        if (value == null) row["startid"] = 6;
                                        break;
                                    case "started":
                                        if (value == null)
                                        {
                                            row["started"] = false;
                                            break;
                                        }
                                        // A boxed boolean true gives "True", which bool.TryParse
                                        // reads. A number also works, e.g. 2 gives true and 0
                                        // gives false.
                                        row["started"] = bool.TryParse(value.ToString(), out var started) ? started : int.TryParse(value.ToString(), out var startedNumber) && startedNumber > 0;
                                        break;
                                    default:
                                        // Any other scalar is stored boxed, and null is stored as
                                        // DBNull.
                                        row[prop.Name] = value ?? DBNull.Value;
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure is logged against the asset and only skips this
                                // property.
                                Logger.DBG(scanningAsset, ex, (string)null);
                            }
                        }
                        // If the object had no Started property, the column is still DBNull here,
                        // so it defaults to false.
                        if (row["Started"] == null || row["Started"] == DBNull.Value)
                        {
                            row["Started"] = false;
                        }
                        // Tabs are stripped from every identity field because a tab separates the
                        // fields in the hash input. Without this, caption "A<tab>B" with name "C"
                        // and caption "A" with name "B<tab>C" would produce the same hash input.
                        caption = MyStrings.Trim(MyStrings.Replace(caption, "\t", ""));
                        name = MyStrings.Trim(MyStrings.Replace(name, "\t", ""));
                        // PathName is cut to 1000 characters after trimming, so the hash and the
                        // stored Pathname use the same text.
                        pathName = MyStrings.Left(MyStrings.Trim(MyStrings.Replace(pathName, "\t", "")), 1000);
                        startName = MyStrings.Trim(MyStrings.Replace(startName, "\t", ""));
                        // The lock covers the cache lookup, the database lookup or insert, and the
                        // cache add. Two scans that both take this lock therefore cannot both
                        // insert the same hash or add the same cache key.
                        lock (scanConfig.LockServiceUniTable)
                        {
                            // The identity is lowercased before hashing, so services that differ
                            // only in letter case share one ServiceuniqueID. The fields stored
                            // with the insert keep the spelling of the first scan that created the
                            // entry.
                            string hash = Sha1Hasher.GetSHA1(MyStrings.LCase(caption + "\t" + name + "\t" + pathName + "\t" + startName));
                            // Convert.ToInt32 turns a null lookup result into 0, which is read as
                            // not cached.
                            serviceUniqueId = Convert.ToInt32(scanConfig.ServiceUniTable[hash]);
                            if (serviceUniqueId == 0)
                            {
                                // A hash missing from the cache is resolved in the database.
                                // GetUniqueKey gets a select by hash and an insert with the four
                                // identity fields, and its result becomes the ServiceuniqueID.
                                serviceUniqueId = database.GetUniqueKey(connection, "SELECT ServiceuniqueID FROM tblservicesuni WHERE hash=@hash", "INSERT INTO [tblservicesuni]([hash],[Caption], [Name], [Pathname], [startname]) VALUES  (@hash, @Caption, @Name, @Pathname, @Startname)", new IDbDataParameter[]
                                {
                                    database.NewHashParameter("@hash", hash),
                                    database.NewDBParameter("@Caption", caption),
                                    database.NewDBParameter("@Name", name),
                                    database.NewDBParameter("@Pathname", MyStrings.Left(pathName, 1000)),
                                    database.NewDBParameter("@Startname", startName)
                                });
                                // The key is cached under the hash so later services with the same
                                // identity, in this or another scan, skip the database.
                                scanConfig.ServiceUniTable.Add(hash, serviceUniqueId);
                            }
                        }
                        row["ServiceuniqueID"] = serviceUniqueId;
                        newScanTable.Rows.Add(row);
                    }
                    // Stored and scanned rows are matched on AssetID plus ServiceuniqueID, so one
                    // key stands for each distinct service identity per asset.
                    var compareModel = new CompareDataSetsModel
                    {
                        Section = section,
                        RstNewScan = newScanTable,
                        RstOriginal = originalTable,
                        Table = "tblServices",
                        MyScanningAsset = scanningAsset,
                        SqlCon = connection,
                        KeyColumns = new[] { "AssetID", "ServiceuniqueID" }
                    };
                    DatasetSynchronizer.CompareDataSets(compareModel);
                    // UpdateTable gets originalTable and the adapter that filled it. It runs only
                    // after CompareDataSets has received both tables.
                    DataTableUpdater.UpdateTable(adapter, "WMI" + section, originalTable, connection, false, null);
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading, scanning or syncing goes to HandleConnectionError.
                // Execution then carries on, so the last-scan time is still recorded.
                scanningBase.HandleConnectionError(ex, scanningAsset, section, connection);
            }
            // Runs whether or not the try block threw, using the scan time taken at the start.
            AssetExtensions.UpdateLastScan(scanningAsset, section, scanTime, connection, database);
            originalTable.Dispose();
            newScanTable.Dispose();
            adapter.Dispose();
        }

        /// <summary>
        /// Scans the installed updates of an asset through WMI and synchronizes them with the database.
        /// </summary>
        /// <param name="query">The WMI query to run.</param>
        /// <param name="scanningAsset">The asset being scanned.</param>
        /// <param name="section">The scan section name.</param>
        /// <param name="connection">The open database connection.</param>
        private void SyncQuickFixes(string query, ScanningAsset scanningAsset, string section, IDbConnection connection)
        {
            // Both tables and the adapter are disposed at the end, after the last-scan update, on
            // success and on failure alike.
            var originalTable = new DataTable();
            var newScanTable = new DataTable();
            DbDataAdapter adapter = database.NewDbDataAdapter();
            DateTime scanTime = dateTimeService.GetDatabaseDateTime();
            // Both ids are declared outside the row loop but reassigned for every update before
            // use.
            int qfeId = 0;
            int installedById = 0;
            try
            {
                adapter.SelectCommand = database.NewDbCommand("select * from tblQuickFixEngineering where AssetID = @AssetID", connection, Array.Empty<DbParameter>());
                database.AddParameterWithValue(adapter.SelectCommand, "@AssetID", scanningAsset.AssetIdNumeric);
                adapter.Fill(originalTable);
                // New rows never set lastchanged; allowing null before Clone copies the schema
                // lets Rows.Add accept them.
                originalTable.Columns["lastchanged"].AllowDBNull = true;
                newScanTable = originalTable.Clone();
                using (var disposer = new ManagementObjectDisposer())
                {
                    foreach (var managementObject in disposer.Get(query, scanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                    {
                        DataRow row = newScanTable.NewRow();
                        row["AssetID"] = scanningAsset.AssetID;
                        // These five strings feed two identity lookups: InstalledBy on its own,
                        // and the other four hashed together.
                        string installedBy = "";
                        string description = "";
                        string fixComments = "";
                        string hotFixId = "";
                        string servicePackInEffect = "";
                        foreach (var prop in managementObject.Properties)
                        {
                            if (managementObject[prop.Name] is Array arr)
                            {
                                try
                                {
                                    row[prop.Name] = SimpleUtils.ConvertArray(arr, ",").Trim();
                                }
                                catch (Exception ex)
                                {
                                    Logger.DBG(ex, "Error converting array during get wmi quickfix");
                                }
                                continue;
                            }
                            // Names containing "date" in any letter case go through SetDateValue,
                            // which logs its own failures.
                            if (MyStrings.InStr(MyStrings.LCase(prop.Name), "date") != -1)
                            {
                                SetDateValue(managementObject, row, prop.Name, "wmi quickfix");
                                continue;
                            }
                            // A null non-date property is stored as an empty string here, not as
                            // DBNull as in the autorun mapper.
                            if (managementObject[prop.Name] == null)
                            {
                                try
                                {
                                    row[prop.Name] = "";
                                }
                                catch (Exception ex)
                                {
                                    Logger.DBG(ex, "Error general during get wmi quickfix");
                                }
                                continue;
                            }
                            try
                            {
                                if (managementObject[prop.Name] is string)
                                {
                                    switch (MyStrings.LCase(prop.Name))
                                    {
                                        case "installedby":
                                            try { installedBy = managementObject[prop.Name].ToString().Trim(); } catch { installedBy = ""; }
                                            break;
                                        case "installedon":
                                            // InstalledOn has no "date" in its name, so it reaches
                                            // this branch and is converted by GetDateFromFileTime
                                            // instead of SetDateValue.
                                            row[prop.Name] = GetDateFromFileTime(managementObject[prop.Name].ToString().Trim());
                                            break;
                                        case "description":
                                            try { description = managementObject[prop.Name].ToString().Trim(); } catch { description = ""; }
                                            break;
                                        case "fixcomments":
                                            try { fixComments = managementObject[prop.Name].ToString().Trim(); } catch { fixComments = ""; }
                                            break;
                                        case "hotfixid":
                                            try { hotFixId = managementObject[prop.Name].ToString().Trim(); } catch { hotFixId = ""; }
                                            break;
                                        case "servicepackineffect":
                                            try { servicePackInEffect = managementObject[prop.Name].ToString().Trim(); } catch { servicePackInEffect = ""; }
                                            break;
                                        default:
                                            try { row[prop.Name] = managementObject[prop.Name].ToString().Trim(); } catch { try { row[prop.Name] = "Error retrieving value"; } catch { row[prop.Name] = ""; } }
                                            break;
                                    }
                                    continue;
                                }
                                // Non-string scalars are stored boxed.
                                row[prop.Name] = managementObject[prop.Name] ?? DBNull.Value;
                            }
                            catch { }
                        }
                        // Tabs are stripped because a tab separates the fields in the hash input
                        // below. InstalledBy is cleaned the same way so its lookup key matches the
                        // stored text.
                        installedBy = MyStrings.Trim(MyStrings.Replace(installedBy, "\t", ""));
                        description = MyStrings.Trim(MyStrings.Replace(description, "\t", ""));
                        fixComments = MyStrings.Trim(MyStrings.Replace(fixComments, "\t", ""));
                        hotFixId = MyStrings.Trim(MyStrings.Replace(hotFixId, "\t", ""));
                        servicePackInEffect = MyStrings.Trim(MyStrings.Replace(servicePackInEffect, "\t", ""));
                        // Installers are cached by lowercased name. An empty InstalledBy is looked
                        // up and stored like any other value, so every update gets an
                        // InstalledbyID.
                        lock (scanConfig.LockQFEinstalledByTable)
                        {
                            // Convert.ToInt32 turns a null lookup result into 0, which is read as
                            // not cached.
                            installedById = Convert.ToInt32(scanConfig.QFEinstalledByTable[MyStrings.LCase(installedBy)]);
                            if (installedById == 0)
                            {
                                installedById = database.GetUniqueKey(connection, "SELECT installedbyID FROM tblQuickFixEngineeringInstalledBy WHERE installedby = @installedby", "INSERT INTO tblQuickFixEngineeringInstalledBy(installedby) VALUES (@installedby)", new IDbDataParameter[]
                                {
                                    database.NewDBParameter("@installedby", installedBy)
                                });
                                // The cache key is the lowercased name while the database receives
                                // the name as scanned.
                                scanConfig.QFEinstalledByTable.Add(MyStrings.LCase(installedBy), installedById);
                            }
                        }
                        row["InstalledbyID"] = installedById;
                        // InstalledBy is left out of this hash because it has its own
                        // InstalledbyID column. For example, the same hotfix installed by two
                        // accounts shares one QFEID.
                        string hash = Sha1Hasher.GetSHA1(MyStrings.LCase(description + "\t" + fixComments + "\t" + hotFixId + "\t" + servicePackInEffect));
                        // The lock covers the lookup, the insert and the cache add, so two scans
                        // that both take it cannot both add the same hash.
                        lock (scanConfig.LockQFEtable)
                        {
                            qfeId = Convert.ToInt32(scanConfig.QFEtable[hash]);
                            if (qfeId == 0)
                            {
                                qfeId = database.GetUniqueKey(connection, "SELECT QFEID FROM tblQuickFixEngineeringUni WHERE [hash] = @hash", " INSERT INTO tblQuickFixEngineeringUni([hash], [Description], FixComments, HotFixID, ServicePackInEffect) VALUES (@hash, @Description, @FixComments, @HotFixID, @ServicePackInEffect)", new IDbDataParameter[]
                                {
                                    database.NewHashParameter("@hash", hash),
                                    database.NewDBParameter("@Description", description),
                                    database.NewDBParameter("@FixComments", fixComments),
                                    database.NewDBParameter("@HotFixID", hotFixId),
                                    database.NewDBParameter("@ServicePackInEffect", servicePackInEffect)
                                });
                                scanConfig.QFEtable.Add(hash, qfeId);
                            }
                        }
                        row["QFEID"] = qfeId;
                        newScanTable.Rows.Add(row);
                    }
                    // Stored and scanned rows are matched on AssetID plus QFEID, so each distinct
                    // update identity is one key per asset.
                    var compareModel = new CompareDataSetsModel
                    {
                        Section = section,
                        RstNewScan = newScanTable,
                        RstOriginal = originalTable,
                        Table = "tblQuickFixEngineering",
                        MyScanningAsset = scanningAsset,
                        SqlCon = connection,
                        KeyColumns = new[] { "AssetID", "QFEID" }
                    };
                    DatasetSynchronizer.CompareDataSets(compareModel);
                    DataTableUpdater.UpdateTable(adapter, "WMI" + section, originalTable, connection, false, null);
                }
            }
            catch (Exception ex)
            {
                // Any failure goes to HandleConnectionError, and the method then still records the
                // last-scan time.
                scanningBase.HandleConnectionError(ex, scanningAsset, section, connection);
            }
            AssetExtensions.UpdateLastScan(scanningAsset, section, scanTime, connection, database);
            originalTable.Dispose();
            newScanTable.Dispose();
            adapter.Dispose();
        }
    }
}
