using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using PrineMex.Database;
using PrineMex.Interfaces;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helper;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;

#pragma warning disable CA1062
#pragma warning disable CA1303

/// <summary>
/// This class will hold all the registry scans/
/// </summary>
internal sealed class AssetRegistryScanner : IRegistryScanning
{
    /// <summary>
    /// Source of the configured registry values that LSRegistry reads; no other method in this
    /// class uses it.
    /// </summary>
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    /// <summary>
    /// Receives the exceptions from each table scan's database work through HandleConnectionError,
    /// and also exceptions thrown while finding a configured registry value's type.
    /// </summary>
    private readonly IScanningBase _scanningCore;
    /// <summary>
    /// Supplies the database time that each scan takes before reading and later passes to
    /// UpdateLastScan.
    /// </summary>
    private readonly IDateTimeService _dateTimeService;

    public AssetRegistryScanner(IScanConfig scanConfig, IDB db, IScanningBase scanningCore, IDateTimeService dateTimeService)
    {
        // Every dependency is required; a null argument throws ArgumentNullException naming the
        // parameter, so the fields are never null.
        _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        _db = db ?? throw new ArgumentNullException("db");
        _scanningCore = scanningCore ?? throw new ArgumentNullException("scanningCore");
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
    }

    /// <summary>
    /// Checks the Startup value under the LocalSystem profile's Shell Folders key
    /// (HKEY_USERS\S-1-5-18). It returns true when no value named Startup exists, and also when one
    /// exists and reading it did not yield an empty string. Traces: no Startup value gives true;
    /// Startup = "" gives false; Startup present but the GetStringValue call throws leaves
    /// startupCommand null, and null != "" gives true. Every exception is logged at debug level and
    /// none escapes.
    /// </summary>
    public bool CheckAutorun(ScanningAsset asset)
    {
        bool hasStartupKey;
        string startupCommand;
        // Holds first the EnumValues result and then the GetStringValue result; the finally block
        // disposes whichever object it holds at the end.
        ManagementBaseObject EnumValuesMBO = null;

        hasStartupKey = false;
        startupCommand = null;

        try
        {
            // Key with 'startup' value
            asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HKEY_USERS;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = "S-1-5-18\\Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders";
            asset.WmiInfo.MboParamsString["sValueName"] = "Startup";

            // Enum values for the same key
            asset.WmiInfo.MboParamsEnumValues["hDefKey"] = RegHive.HKEY_USERS;
            asset.WmiInfo.MboParamsEnumValues["sSubKeyName"] = @"S-1-5-18\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
            try
            {
                // EnumValues lists the value names of the key, and CheckHasStartupKey then
                // searches that list.
                EnumValuesMBO = asset.WmiInfo.InvokeRegistryMethod("EnumValues", asset.WmiInfo.MboParamsEnumValues, ScanUtils.DefaultInvokeOptions());
                hasStartupKey = CheckHasStartupKey(asset, EnumValuesMBO);
            }
            catch (Exception ex)
            {
                // A failure here leaves hasStartupKey false, so the value is never read and the
                // method returns true.
                Logger.DBG(asset, ex);
            }

            if (hasStartupKey)
            {
                try
                {
                    asset.WmiInfo.MboParamsString["sValueName"] = "Startup";
                    EnumValuesMBO = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());

                    if (EnumValuesMBO != null)
                    {
                        // A null sValue makes ToString throw; the catch below logs it and
                        // startupCommand stays null.
                        startupCommand = EnumValuesMBO["sValue"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(asset, ex);
        }
        finally
        {
            EnumValuesMBO?.Dispose();
        }

        return !hasStartupKey || startupCommand != string.Empty;
    }

    /// <summary>
    /// Takes the EnumValues result and returns true as soon as any entry of its "snames" array
    /// equals "startup" after MyStrings.LCase, so "Startup" and "STARTUP" both match. A null result
    /// object or a missing "snames" array gives false. An entry that throws, for example a null
    /// entry whose ToString fails, is logged and skipped rather than ending the search.
    /// </summary>
    private static bool CheckHasStartupKey(ScanningAsset asset, ManagementBaseObject inParams)
    {
        if (inParams == null || inParams["snames"] == null)
        {
            return false;
        }

        for (int i = 0; i < ((Array)inParams["snames"]).Length; i++)
        {
            try
            {
                if (MyStrings.LCase(((Array)inParams["snames"]).GetValue(i).ToString()) == "startup")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(asset, ex);
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the tblIEActiveX rows for one asset from the subkeys of the Code Store
    /// Database\Distribution Units key under HKEY_LOCAL_MACHINE, one row per subkey. Returns before
    /// creating the adapter when OkToScan refuses the section. Otherwise UpdateLastScan runs even
    /// when the database work failed and was passed to HandleConnectionError.
    /// </summary>
    public void LSIEActiveX(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        string[] subkeys = null;
        ManagementBaseObject EnumKeyMBO = null;
        CompareDataSetsModel RSInstalledActiveXs;
        DbDataAdapter sqlInstalledActiveXs;
        DateTime dbdate;

        DataTable RSCurrent = new DataTable();
        // Replaced by a schema clone of RSCurrent once the stored rows are loaded; this empty
        // instance keeps the Dispose call in the finally block working if loading fails first.
        DataTable rst = new DataTable();

        if (!asset.OkToScan(section))
        {
            return;
        }

        sqlInstalledActiveXs = _db.NewDbDataAdapter();

        try
        {
            // Receives, by reference, the last WMI result created by the per-key reads so the
            // finally block below can dispose it.
            ManagementBaseObject inParams = null;

            // Taken before any registry or table work, so the last-scan stamp marks the start of
            // this scan.
            dbdate = _dateTimeService.GetDatabaseDateTime();

            try
            {
                sqlInstalledActiveXs.SelectCommand = _db.NewDbCommand("SELECT * FROM tblIEActiveX where AssetID =@AssetID", sqlCon);
                _db.AddParameterWithValue(sqlInstalledActiveXs.SelectCommand, "@AssetID", asset.AssetID);
                sqlInstalledActiveXs.Fill(RSCurrent);
                // DataTable.Clone copies only columns and constraints, so the new-scan table
                // starts empty with the same schema as the stored rows.
                rst = RSCurrent.Clone();

                EnumKeyMBO = null;

                try
                {
                    asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    // hDefKey of the shared string parameters is set once here for every
                    // per-subkey GetStringValue call in LSIEActiveXFromKey, which sets only
                    // sSubKeyName and sValueName.
                    asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    // On 64-bit assets the Wow6432Node branch is listed; LSIEActiveXFromKey makes
                    // the same choice, so the value paths match the enumerated names.
                    if (asset.Is64Bit)
                    {
                        asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units";
                    }
                    else
                    {
                        asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units";
                    }

                    EnumKeyMBO = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());

                    if (EnumKeyMBO != null)
                    {
                        // A null sNames leaves subkeys null, and the per-subkey step then adds no
                        // rows.
                        subkeys = (string[])EnumKeyMBO.Properties["sNames"].Value;
                    }
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
                finally
                {
                    EnumKeyMBO?.Dispose();
                }

                // When enumeration failed or found nothing, rst stays empty and the comparison
                // receives an empty new scan.
                LSIEActiveXFromSubkeys(subkeys, asset, rst, ref inParams);

                RSInstalledActiveXs = new CompareDataSetsModel();
                RSInstalledActiveXs.SqlCon = sqlCon;
                RSInstalledActiveXs.Section = section;
                RSInstalledActiveXs.RstNewScan = rst;
                RSInstalledActiveXs.RstOriginal = RSCurrent;
                RSInstalledActiveXs.Table = "tblIEActiveX";
                RSInstalledActiveXs.MyScanningAsset = asset;
                // Stored and new rows are matched on AssetID plus Control, the subkey name.
                RSInstalledActiveXs.KeyColumns = new[]
                {
                    "AssetID",
                    "Control",
                };

                DatasetSynchronizer.CompareDataSets(RSInstalledActiveXs);

                // Runs after CompareDataSets and hands over RSCurrent, the table this adapter
                // filled, so the adapter writes whatever changes RSCurrent holds at this point.
                DataTableUpdater.UpdateTable(sqlInstalledActiveXs, section, RSCurrent, sqlCon, false, null);
            }
            catch (Exception ex)
            {
                // Any exception from loading, comparing or updating ends up here, and the
                // last-scan stamp below is still written.
                _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
            }
            finally
            {
                inParams?.Dispose();
                RSCurrent.Dispose();
                rst.Dispose();
            }

            // Outside the inner try, so it runs whether the scan succeeded or not; the outer
            // finally still disposes the adapter if it throws.
            asset.UpdateLastScan(section, dbdate, sqlCon, _db);
        }
        finally
        {
            sqlInstalledActiveXs.Dispose();
        }
    }

    /// <summary>
    /// Adds one row to rst for each subkey; a null list adds nothing. Every call shares the same
    /// queryOption slot, so after the loop it refers to the last WMI result created.
    /// </summary>
    private static void LSIEActiveXFromSubkeys(string[] subkeys, ScanningAsset asset, DataTable rst, ref ManagementBaseObject queryOption)
    {
        if (subkeys == null)
        {
            return;
        }

        foreach (string key in subkeys)
        {
            LSIEActiveXFromKey(key, asset, rst, ref queryOption);
        }
    }

    /// <summary>
    /// Builds one tblIEActiveX row for a subkey with its Codebase, INF and OSD string values from
    /// the subkey's Downloadinformation key. Each read is isolated: a failed read stores an empty
    /// string in that column, the next read still runs, and the row is added even if every read
    /// fails. Relies on the caller having set hDefKey to HKEY_LOCAL_MACHINE.
    /// </summary>
    private static void LSIEActiveXFromKey(string key, ScanningAsset asset, DataTable rst, ref ManagementBaseObject queryOption)
    {
        DataRow row = rst.NewRow();

        row["AssetID"] = asset.AssetID;
        row["Control"] = key;

        try
        {
            if (asset.Is64Bit)
            {
                // Example: on a 64-bit asset a subkey "{ABC}" gives
                // SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution
                // Units\{ABC}\Downloadinformation.
                asset.WmiInfo.MboParamsString["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units\" + key + @"\Downloadinformation";
            }
            else
            {
                asset.WmiInfo.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\" + key + @"\Downloadinformation";
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "Codebase";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["Codebase"] = queryOption["sValue"];
            }
            catch
            {
                row["Codebase"] = string.Empty;
            }
            finally
            {
                // Each result is disposed right after its value is copied into the row, but the
                // object stays in the by-reference slot, and the caller disposes that slot again
                // in its own finally.
                queryOption?.Dispose();
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "INF";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["INF"] = queryOption["sValue"];
            }
            catch
            {
                row["INF"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "OSD";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["OSD"] = queryOption["sValue"];
            }
            catch
            {
                row["OSD"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(asset, ex);
        }

        rst.Rows.Add(row);
    }

    /// <summary>
    /// Rebuilds tblIEExtensions from the subkeys of SOFTWARE\Microsoft\Internet Explorer\Extensions
    /// under HKEY_LOCAL_MACHINE, one row per subkey with its Buttontext, CLSID, Exec and Menutext
    /// values. Unlike LSIEActiveX, it creates the adapter and reads the database time before
    /// checking OkToScan, and it reads the same non-Wow6432Node path on every asset.
    /// </summary>
    public void LSIEExtensions(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        string[] subkeys = null;
        ManagementBaseObject EnumKeyMBO = null;

        CompareDataSetsModel RSInstalledExtensions;
        DbDataAdapter sqlInstalledAdd_Ons;
        DateTime dbdate;


        DataTable RSCurrent = new DataTable();
        DataTable rst = new DataTable();

        sqlInstalledAdd_Ons = _db.NewDbDataAdapter();

        dbdate = _dateTimeService.GetDatabaseDateTime();

        // When OkToScan refuses, nothing is read or written, and the tables and adapter are still
        // disposed below.
        if (asset.OkToScan(section))
        {
            try
            {
                sqlInstalledAdd_Ons.SelectCommand = _db.NewDbCommand(
           "SELECT * FROM tblIEExtensions where AssetID =@AssetID", sqlCon);
                _db.AddParameterWithValue(sqlInstalledAdd_Ons.SelectCommand, "@AssetID", asset.AssetID);
                sqlInstalledAdd_Ons.Fill(RSCurrent);

                rst = RSCurrent.Clone();

                EnumKeyMBO = null;

                try
                {
                    asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    // hDefKey of the shared string parameters is set here for the reads in
                    // LSIEExtensionsFromKey, which set only the subkey and value name.
                    asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Extensions";
                    EnumKeyMBO = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());

                    if (EnumKeyMBO != null)
                    {
                        subkeys = (string[])EnumKeyMBO.Properties["sNames"].Value;
                    }
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
                finally
                {
                    EnumKeyMBO?.Dispose();
                }

                if (subkeys != null)
                {
                    // ToList copies the array so that ForEach can run one LSIEExtensionsFromKey
                    // call per subkey name, each adding one row.
                    subkeys.ToList().ForEach(key => LSIEExtensionsFromKey(asset, rst, key));
                }

                RSInstalledExtensions = new CompareDataSetsModel();
                RSInstalledExtensions.SqlCon = sqlCon;
                RSInstalledExtensions.Section = section;
                RSInstalledExtensions.RstNewScan = rst;
                RSInstalledExtensions.RstOriginal = RSCurrent;
                RSInstalledExtensions.Table = "tblIEExtensions";
                RSInstalledExtensions.MyScanningAsset = asset;
                // Matched on AssetID and Control, the subkey name, as in the ActiveX table.
                RSInstalledExtensions.KeyColumns = new[]
                {
                    "AssetID",
                    "Control",
                };

                DatasetSynchronizer.CompareDataSets(RSInstalledExtensions);

                DataTableUpdater.UpdateTable(sqlInstalledAdd_Ons, section, RSCurrent, sqlCon, false, null);
            }

            catch (Exception ex)
            {
                _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
            }

            // Stamped even when the database work failed and went to HandleConnectionError.
            asset.UpdateLastScan(section, dbdate, sqlCon, _db);
        }

        RSCurrent.Dispose();
        rst.Dispose();
        sqlInstalledAdd_Ons.Dispose();
    }

    /// <summary>
    /// Builds one tblIEExtensions row for a subkey by reading Buttontext, CLSID, Exec and Menutext
    /// with GetStringValue. Each read has its own try, so a missing or unreadable value stores an
    /// empty string and the remaining reads continue, and the row is always added. The outer
    /// finally disposes whatever result queryOption last held.
    /// </summary>
    private static void LSIEExtensionsFromKey(ScanningAsset asset, DataTable rst, string key)
    {
        DataRow row = rst.NewRow();

        row["AssetID"] = asset.AssetID;
        row["Control"] = key;

        ManagementBaseObject queryOption = null;

        try
        {
            // Example: subkey "{X}" gives SOFTWARE\Microsoft\Internet Explorer\Extensions\{X}; the
            // caller supplies hDefKey.
            asset.WmiInfo.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Extensions\" + key;

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "Buttontext";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["Buttontext"] = queryOption["sValue"];
            }
            catch
            {
                row["Buttontext"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "CLSID";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["CLSID"] = queryOption["sValue"];
            }
            catch
            {
                row["CLSID"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "Exec";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["Exec"] = queryOption["sValue"];
            }
            catch
            {
                row["Exec"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }

            try
            {
                asset.WmiInfo.MboParamsString["sValueName"] = "Menutext";
                queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
                row["Menutext"] = queryOption["sValue"];
            }
            catch
            {
                row["Menutext"] = string.Empty;
            }
            finally
            {
                queryOption?.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(asset, ex);
        }
        finally
        {
            queryOption?.Dispose();
        }

        rst.Rows.Add(row);
    }

    /// <summary>
    /// Rebuilds tblIEBars from the subkey names of SOFTWARE\Microsoft\Internet Explorer\Explorer
    /// Bars under HKEY_LOCAL_MACHINE, storing only AssetID and Control, so no per-key value reads
    /// are needed. The adapter lives in a using block, and the rows go through
    /// DatasetSynchronizer.SyncTableRows instead of CompareDataSets.
    /// </summary>
    public void LSIEBars(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        ManagementBaseObject EnumKeyMBO;
        DateTime dbdate;

        DataTable RSCurrent = new DataTable();
        DataTable rst = new DataTable();

        using (DbDataAdapter sqlInstalledAddOns = _db.NewDbDataAdapter())
        {
            dbdate = _dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(section))
            {
                try
                {
                    sqlInstalledAddOns.SelectCommand = _db.NewDbCommand(
                                 "SELECT * FROM tblIEBars where AssetID =@AssetID", sqlCon);
                    _db.AddParameterWithValue(sqlInstalledAddOns.SelectCommand, "@AssetID", asset.AssetID);
                    sqlInstalledAddOns.Fill(RSCurrent);

                    rst = RSCurrent.Clone();

                    EnumKeyMBO = null;
                    string[] subkeys = null;

                    try
                    {
                        asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                        // Only the enumeration parameters are set; MboParamsString stays as the
                        // previous call left it, because nothing here reads a value.
                        asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Explorer Bars";
                        EnumKeyMBO = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());

                        if (EnumKeyMBO != null)
                        {
                            subkeys = (string[])EnumKeyMBO.Properties["sNames"].Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(asset, ex);
                    }
                    finally
                    {
                        EnumKeyMBO?.Dispose();
                    }

                    if (subkeys != null)
                    {
                        // Each subkey name becomes one row; with a null list the new-scan table
                        // stays empty.
                        foreach (string subkey in subkeys)
                        {
                            DataRow rstRow = rst.NewRow();
                            rstRow["AssetID"] = asset.AssetID;
                            rstRow["Control"] = subkey;
                            rst.Rows.Add(rstRow);
                        }
                    }

                    // Receives the stored rows, the new rows and the table name; UpdateTable then
                    // writes RSCurrent through the adapter that filled it.
                    DatasetSynchronizer.SyncTableRows(section, RSCurrent, rst, "tblIEBars", asset, sqlCon);

                    DataTableUpdater.UpdateTable(sqlInstalledAddOns, section, RSCurrent, sqlCon, false, null);
                }

                catch (Exception ex)
                {
                    _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
                }

                asset.UpdateLastScan(section, dbdate, sqlCon, _db);
            }

            RSCurrent.Dispose();
            rst.Dispose();
        }
    }

    /// <summary>
    /// Follows the same path as LSIEBars for tblIEBHO, listing the Browser Helper Objects subkeys
    /// under HKEY_LOCAL_MACHINE, from the Wow6432Node branch on 64-bit assets. Each subkey name
    /// becomes one row of AssetID and Control, reconciled with SyncTableRows, and the adapter is
    /// disposed in the outer finally.
    /// </summary>
    public void LSIEBHO(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        ManagementBaseObject EnumKeyMBO;
        DateTime dbdate;

        DataTable RSCurrent = new DataTable();
        DataTable rst = new DataTable();

        DbDataAdapter sqlInstalledAddOns = _db.NewDbDataAdapter();

        try
        {
            dbdate = _dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(section))
            {
                try
                {
                    sqlInstalledAddOns.SelectCommand = _db.NewDbCommand(
                                 "SELECT * FROM tblIEBHO where AssetID =@AssetID", sqlCon);
                    _db.AddParameterWithValue(sqlInstalledAddOns.SelectCommand, "@AssetID", asset.AssetID);
                    sqlInstalledAddOns.Fill(RSCurrent);

                    rst = RSCurrent.Clone();

                    EnumKeyMBO = null;
                    string[] subkeys = null;

                    try
                    {
                        asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                        if (asset.Is64Bit)
                        {
                            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
                        }
                        else
                        {
                            asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
                        }

                        EnumKeyMBO = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());

                        if (EnumKeyMBO != null)
                        {
                            subkeys = (string[])EnumKeyMBO.Properties["sNames"].Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(asset, ex);
                    }
                    finally
                    {
                        EnumKeyMBO?.Dispose();
                    }

                    if (subkeys != null)
                    {
                        foreach (string subkey in subkeys)
                        {
                            DataRow rstRow = rst.NewRow();
                            rstRow["AssetID"] = asset.AssetID;
                            rstRow["Control"] = subkey;
                            rst.Rows.Add(rstRow);
                        }
                    }

                    DatasetSynchronizer.SyncTableRows(section, RSCurrent, rst, "tblIEBHO", asset, sqlCon);

                    DataTableUpdater.UpdateTable(sqlInstalledAddOns, section, RSCurrent, sqlCon, false, null);
                }

                catch (Exception ex)
                {
                    _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
                }

                asset.UpdateLastScan(section, dbdate, sqlCon, _db);
            }

            RSCurrent.Dispose();
            rst.Dispose();
        }
        finally
        {
            sqlInstalledAddOns.Dispose();
        }
    }

    /// <summary>
    /// Rebuilds tblmappeddrives from the Network key in the logged-on user's hive,
    /// HKEY_USERS\&lt;LoggedOnUserSID&gt;\Network, whose subkeys are drive letters. Each subkey
    /// yields a row with the drive letter, the asset's user and the RemotePath value, and rows are
    /// matched on AssetID and Driveletter.
    /// </summary>
    public void LSMappeddrives(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        CompareDataSetsModel compareSettings;
        DateTime dbdate;

        DataTable RSCurrent = new DataTable();
        DataTable rst = new DataTable();

        DbDataAdapter resultSet = _db.NewDbDataAdapter();

        try
        {
            // Built before the OkToScan check; example: SID <SID> gives <SID>\Network, read under
            // HKEY_USERS.
            string keyPath = asset.LoggedOnUserSID + "\\Network";

            dbdate = _dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(section))
            {
                try
                {
                    resultSet.SelectCommand = _db.NewDbCommand(
                                                        "SELECT * FROM tblmappeddrives where AssetID =@AssetID", sqlCon);
                    _db.AddParameterWithValue(resultSet.SelectCommand, "@AssetID", asset.AssetID);
                    resultSet.Fill(RSCurrent);
                    rst = RSCurrent.Clone();

                    ManagementBaseObject EnumKeyMBO = null;
                    string[] subkeys = null;

                    try
                    {
                        asset.WmiInfo.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_USERS;
                        asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = keyPath;
                        EnumKeyMBO = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, ScanUtils.DefaultInvokeOptions());

                        if (EnumKeyMBO != null)
                        {
                            subkeys = (string[])EnumKeyMBO.Properties["sNames"].Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(asset, ex);
                    }
                    finally
                    {
                        EnumKeyMBO?.Dispose();
                    }

                    if (subkeys != null)
                    {
                        // keyPath is passed along so that each per-drive read targets
                        // keyPath\<letter>.
                        subkeys.ToList().ForEach(key => LsMappedDrivesFromKey(asset, rst, keyPath, key));
                    }

                    compareSettings = new CompareDataSetsModel();
                    compareSettings.Section = section;
                    compareSettings.RstOriginal = RSCurrent;
                    compareSettings.RstNewScan = rst;
                    compareSettings.Table = "tblmappeddrives";
                    compareSettings.MyScanningAsset = asset;
                    compareSettings.SqlCon = sqlCon;
                    // Driveletter already carries the colon added per row, so stored rows must use
                    // the same "Z:" form to match.
                    compareSettings.KeyColumns = new[]
                    {
                        "AssetID",
                        "Driveletter"
                    };

                    DatasetSynchronizer.CompareDataSets(compareSettings);
                    DataTableUpdater.UpdateTable(resultSet, section, RSCurrent, sqlCon, false, null);
                }
                catch (Exception ex)
                {
                    _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
                }

                // Stamped whether or not the database work succeeded.
                asset.UpdateLastScan(section, dbdate, sqlCon, _db);
            }

            RSCurrent.Dispose();
            rst.Dispose();
        }
        finally
        {
            resultSet.Dispose();
        }
    }

    private static void LsMappedDrivesFromKey(ScanningAsset asset, DataTable rst, string keyPath, string key)
    {
        DataRow row = rst.NewRow();

        row["AssetID"] = asset.AssetID;
        row["Driveletter"] = key + ":";
        row["Username"] = asset.UserDomain + "\\" + asset.UserName;

        ManagementBaseObject queryOption = null;

        asset.WmiInfo.MboParamsString["hDefKey"] = RegHive.HKEY_USERS;
        asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath + "\\" + key;
        asset.WmiInfo.MboParamsString["sValueName"] = "RemotePath";
        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            row["RemotePath"] = queryOption["sValue"].ToString();
        }
        catch (Exception ex)
        {
            Logger.DBG(asset, ex);
        }
        finally
        {
            queryOption?.Dispose();
        }

        rst.Rows.Add(row);
    }

    /// <summary>Gets a variable from the registry of the given asset and returns it using WMI.</summary>
    public string GetRemoteVariable(ScanningAsset asset, RegHive defKey, string keyPath, string valueName)
    {
        // Callers get "NOT FOUND" when the WMI call throws or the result has no sValue; an
        // existing empty value comes back as an empty string.
        string result = "NOT FOUND";
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = defKey;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath;
            asset.WmiInfo.MboParamsString["sValueName"] = valueName;
            // Overwrites all three fields of the shared string parameters, so any later user of
            // MboParamsString must set them again.
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            result = queryOption["sValue"]?.ToString() ?? result;
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Reads a DWORD through GetDWORDValue and returns the decimal text of uValue, for example 1
    /// becomes "1". Any failure or a null uValue returns an empty string, unlike the "NOT FOUND" of
    /// GetRemoteVariable. defKey is a raw uint hive number rather than a RegHive, and the shared
    /// string parameters are overwritten.
    /// </summary>
    public string GetRemoteVariableDWORD(ScanningAsset asset, uint defKey, string keyPath, string valueName)
    {
        string result = string.Empty;
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = defKey;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath;
            asset.WmiInfo.MboParamsString["sValueName"] = valueName;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetDWORDValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            result = queryOption["uValue"]?.ToString() ?? string.Empty;
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Works like the DWORD reader but calls GetQwordValue, so 64-bit values come back as decimal
    /// text; failures give an empty string. It also overwrites the shared string parameters.
    /// </summary>
    public string GetRemoteVariableQWORD(ScanningAsset asset, uint defKey, string keyPath, string valueName)
    {
        string result = string.Empty;
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = defKey;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath;
            asset.WmiInfo.MboParamsString["sValueName"] = valueName;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetQwordValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            result = queryOption["uValue"]?.ToString() ?? string.Empty;
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Reads every registry value configured in _scanConfig.TsysRegistry for the asset and
    /// reconciles them with tblregistry, matching rows on AssetID, Regkey and Valuename. With no
    /// configured values it touches neither the table nor WMI, yet still stamps the last scan.
    /// </summary>
    public void LSRegistry(ScanningAsset asset, string section, IDbConnection sqlCon)
    {
        CompareDataSetsModel compareSettings;
        DateTime dbdate;


        DataTable RSCurrent = new DataTable();
        DataTable rst = new DataTable();

        DbDataAdapter resultSet = _db.NewDbDataAdapter();

        try
        {
            dbdate = _dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(section))
            {
                try
                {
                    // new List copies the cached rows, so the loop below works on its own list.
                    List<TsysRegistryCachedRow> tsysRegistryValues = new List<TsysRegistryCachedRow>(_scanConfig.TsysRegistry.GetData());

                    if (tsysRegistryValues.Any())
                    {
                        resultSet.SelectCommand = _db.NewDbCommand("SELECT * FROM tblregistry WHERE AssetID=@AssetID", sqlCon);
                        _db.AddParameterWithValue(resultSet.SelectCommand, "@AssetID", asset.AssetID);
                        resultSet.Fill(RSCurrent);

                        rst = RSCurrent.Clone();


                        // Fills rst with one row for each configured value whose type could be
                        // found and read.
                        LSRegistryFromValues(asset, section, sqlCon, tsysRegistryValues, rst);

                        compareSettings = new CompareDataSetsModel();
                        compareSettings.Section = section;
                        compareSettings.RstOriginal = RSCurrent;
                        compareSettings.RstNewScan = rst;
                        compareSettings.Table = "tblregistry";
                        compareSettings.MyScanningAsset = asset;
                        compareSettings.SqlCon = sqlCon;
                        compareSettings.KeyColumns = new[]
                        {
                            "AssetID",
                            "Regkey",
                            "Valuename",
                        };

                        DatasetSynchronizer.CompareDataSets(compareSettings);

                        DataTableUpdater.UpdateTable(resultSet, section, RSCurrent, sqlCon, false, null);
                    }
                }
                catch (Exception ex)
                {
                    _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
                }
                finally
                {
                    // Disposed here, before the last-scan stamp, and even when no values were
                    // configured.
                    RSCurrent.Dispose();
                    rst.Dispose();
                }

                asset.UpdateLastScan(section, dbdate, sqlCon, _db);
            }
        }
        finally
        {
            resultSet.Dispose();
        }
    }

    /// <summary>
    /// For each configured value, picks the hive, finds the value's type and then reads the value
    /// with the type-specific WMI method into a new row. A value whose type stays 0 gets no row: it
    /// was not found, the key was unreadable, or it is HKEY_CURRENT_USER with an empty SID. Errors
    /// while finding the type go to HandleConnectionError and errors while reading go to the debug
    /// log; neither stops the loop.
    /// </summary>
    private void LSRegistryFromValues(ScanningAsset asset, string section, IDbConnection sqlCon, List<TsysRegistryCachedRow> tsysRegistryValues, DataTable rst)
    {
        ManagementBaseObject queryOption = null;

        foreach (TsysRegistryCachedRow regSetting in tsysRegistryValues)
        {
            int valueType = 0;
            string keyPath = string.Empty;
            // Regconvertor maps the configured root name to a hive; the HKEY_CURRENT_USER case
            // below may replace it.
            RegHive rootKeyId = Regconvertor.ConvertRoot(regSetting.RootKey);

            // HKEY_CURRENT_USER is redirected to the logged-on user's hive under HKEY_USERS.
            // Example: RootKey HKEY_CURRENT_USER, Path Software\App and SID <SID> are read at
            // HKEY_USERS\<SID>\Software\App, while the stored Regkey keeps
            // HKEY_CURRENT_USER\Software\App.
            if (regSetting.RootKey == "HKEY_CURRENT_USER" && !string.IsNullOrEmpty(asset.LoggedOnUserSID))
            {
                rootKeyId = RegHive.HKEY_USERS;
                keyPath = asset.LoggedOnUserSID + "\\";
            }

            try
            {
                // queryOption goes in and comes back; on the early return it is the same object,
                // and either way the finally disposes it.
                queryOption = LSRegistryGetValue(asset, regSetting, rootKeyId, keyPath, queryOption, ref valueType);
            }
            catch (Exception ex)
            {
                _scanningCore.HandleConnectionError(ex, asset, section, sqlCon);
            }
            finally
            {
                queryOption?.Dispose();
            }

            if (valueType != 0)
            {
                try
                {
                    DataRow row = rst.NewRow();
                    row["AssetID"] = asset.AssetID;
                    // Regkey is built from the configured root and path, not from the redirected
                    // path used for reading.
                    row["regkey"] = regSetting.RootKey + "\\" + regSetting.Path;
                    row["Valuename"] = regSetting.Value;
                    // The type-specific reader writes Value into the row and returns its WMI
                    // result, which the finally below disposes.
                    queryOption = LSRegistryByType(asset, valueType, rootKeyId, keyPath, regSetting, row);

                    if (row["Value"] != null)
                    {
                        rst.Rows.Add(row);
                    }
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
                finally
                {
                    queryOption?.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Finds the registry type code of regSetting.Value, returns it through valueType and returns
    /// the EnumValues result for the caller to dispose. When EnumValues lists names, the name that
    /// matches the setting after MyStrings.LCase takes its code from the parallel "types" array at
    /// the same index. When no names come back and the setting's value name is null or empty, the
    /// default value is probed by trying each getter in turn. Returns at once, with valueType
    /// unchanged, for HKEY_CURRENT_USER when LoggedOnUserSID is exactly the empty string.
    /// </summary>
    private static ManagementBaseObject LSRegistryGetValue(ScanningAsset asset, TsysRegistryCachedRow regSetting, RegHive rootKeyId, string keyPath, ManagementBaseObject queryOption, ref int valueType)
    {
        if (regSetting.RootKey == "HKEY_CURRENT_USER" && asset.LoggedOnUserSID == string.Empty)
        {
            return queryOption;
        }

        //Check the type of the key
        asset.WmiInfo.MboParamsEnumValues["hDefKey"] = rootKeyId;
        // Example: keyPath "<SID>\" and Path "Software\App" give "<SID>\Software\App"; for other
        // hives keyPath is empty and the path is used as configured.
        asset.WmiInfo.MboParamsEnumValues["sSubKeyName"] = keyPath + regSetting.Path;
        queryOption = asset.WmiInfo.InvokeRegistryMethod("EnumValues", asset.WmiInfo.MboParamsEnumValues, ScanUtils.DefaultInvokeOptions());

        if (queryOption?["snames"] != null)
        {
            for (int n = 0; n <= ((Array)queryOption["snames"]).Length - 1; n++)
            {
                try
                {
                    if (MyStrings.LCase(((Array)queryOption["snames"]).GetValue(n).ToString()) == MyStrings.LCase(regSetting.Value))
                    {
                        // Example: with snames {"A","B"} and types {1,4}, a setting value "b"
                        // matches index 1 and yields 4; the first match ends the search.
                        valueType = Convert.ToInt32(((Array)queryOption["types"]).GetValue(n));
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
            }
        }
        else
        {
            //Loop through all
            if (string.IsNullOrEmpty(regSetting.Value))
            {
                valueType = 0;  //Default value

                // The probes below all use these string parameters, so they are set once before
                // any probe runs.
                asset.WmiInfo.MboParamsString["hDefKey"] = rootKeyId;
                asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath + regSetting.Path;
                asset.WmiInfo.MboParamsString["sValueName"] = regSetting.Value;

                // Each probe returns its own code when its getter yields a non-null sValue and
                // otherwise passes the previous code through, so the last succeeding probe in this
                // order wins. Example: if only the string probe succeeds the result is 1; if the
                // string and binary probes both succeed it is 3.
                valueType = ReadStringValue(asset, valueType);
                valueType = ReadDWordValue(asset, valueType);
                valueType = ReadQWordValue(asset, valueType);
                valueType = ReadExpandedStringValue(asset, valueType);
                valueType = ReadMultiStringValue(asset, valueType);
                valueType = ReadBinaryValue(asset, valueType);
            }
        }
        return queryOption;
    }

    /// <summary>
    /// Dispatches on the Windows registry type codes: 1 REG_SZ, 2 REG_EXPAND_SZ, 3 REG_BINARY, 4
    /// REG_DWORD, 7 REG_MULTI_SZ, 11 REG_QWORD. Any other code, such as 0, reads nothing, leaves
    /// Value unset and returns null.
    /// </summary>
    private static ManagementBaseObject LSRegistryByType(ScanningAsset asset, int valueType, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;
        switch (valueType)
        {
            case 1:
                queryOption = ReadStringValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
            case 2:
                queryOption = ReadExpandedStringValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
            case 3:
                queryOption = ReadBinaryValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
            case 4:
                queryOption = ReadDWordValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
            case 11:
                queryOption = ReadQWordValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
            case 7:
                queryOption = ReadMultiStringValue(asset, rootKeyId, keyPath, regSetting, row);
                break;
        }

        return queryOption;
    }

    /// <summary>
    /// Reads a multi-string value through its own MboParamsMulti object, joins the strings with
    /// CRLF and stores the result cut by MyStrings.Left to 4000. Example: {"a","b"} becomes
    /// "a\r\nb". Failures are swallowed and leave Value unset, and the result object is returned
    /// undisposed for the caller.
    /// </summary>
    private static ManagementBaseObject ReadMultiStringValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsMulti["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsMulti["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsMulti["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetMultiStringValue", asset.WmiInfo.MboParamsMulti, ScanUtils.DefaultInvokeOptions());
            string[] messages = (string[])queryOption["sValue"];

            // Maximum characters in reports
            row["Value"] = MyStrings.Left(string.Join("\r\n", messages), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }

    /// <summary>
    /// Reads a DWORD through MboParamsDword and stores uValue as text, for example 255 becomes
    /// "255", cut to 4000 characters. Errors leave Value unset, and the caller disposes the
    /// returned object.
    /// </summary>
    private static ManagementBaseObject ReadDWordValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsDword["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsDword["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsDword["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetDWORDValue", asset.WmiInfo.MboParamsDword, ScanUtils.DefaultInvokeOptions());

            // Maximum characters in reports
            row["Value"] = MyStrings.Left(queryOption["uValue"].ToString(), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }

    /// <summary>
    /// The QWORD counterpart uses MboParamsQword and GetQWORDValue and stores the 64-bit number as
    /// decimal text; errors leave Value unset.
    /// </summary>
    private static ManagementBaseObject ReadQWordValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsQword["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsQword["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsQword["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetQWORDValue", asset.WmiInfo.MboParamsQword, ScanUtils.DefaultInvokeOptions());

            // Maximum characters in reports
            row["Value"] = MyStrings.Left(queryOption["uValue"].ToString(), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }

    /// <summary>
    /// Reads a binary value with GetBinaryValue through the MboParamsDword parameter object and
    /// stores the bytes of uValue as BitConverter text, for example {0x01, 0xAB} becomes "01-AB",
    /// cut to 4000 characters. A failed call or cast leaves Value unset, and the caller disposes
    /// the result.
    /// </summary>
    private static ManagementBaseObject ReadBinaryValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsDword["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsDword["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsDword["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetBinaryValue", asset.WmiInfo.MboParamsDword, ScanUtils.DefaultInvokeOptions());

            // Maximum characters in reports
            row["Value"] = MyStrings.Left((BitConverter.ToString((byte[])queryOption["uValue"])), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }

    /// <summary>
    /// Probe for the default-value path: calls GetBinaryValue with the string parameters already
    /// set by LSRegistryGetValue and returns 3 when sValue is non-null, otherwise the incoming
    /// code. It disposes its result and swallows any exception, so the next probe still runs.
    /// </summary>
    private static int ReadBinaryValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetBinaryValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 3;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// Multi-string probe: returns 7 when sValue is non-null, otherwise the incoming code, and
    /// relies on the string parameters being set beforehand.
    /// </summary>
    private static int ReadMultiStringValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetMultiStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 7;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// Expanded-string probe: returns 2 when sValue is non-null, otherwise it passes the incoming
    /// code through unchanged.
    /// </summary>
    private static int ReadExpandedStringValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetExpandedStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 2;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// QWORD probe: returns 11 when sValue is non-null, otherwise the incoming code; any exception
    /// is swallowed.
    /// </summary>
    private static int ReadQWordValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetQWORDValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 11;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// DWORD probe: returns 4 when sValue is non-null, otherwise the incoming code; the result is
    /// disposed before returning.
    /// </summary>
    private static int ReadDWordValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetDWORDValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 4;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// String probe, run first in the sequence: returns 1 when sValue is non-null, otherwise the
    /// incoming code.
    /// </summary>
    private static int ReadStringValue(ScanningAsset asset, int valueType)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());
            if (queryOption["sValue"] != null)
            {
                return 1;
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            queryOption?.Dispose();
        }

        return valueType;
    }

    /// <summary>
    /// Reads an expandable string through MboParamsExpanded with GetExpandedStringValue and stores
    /// sValue as text, cut to 4000 characters. Errors, including a null sValue, leave Value unset,
    /// and the caller disposes the returned object.
    /// </summary>
    private static ManagementBaseObject ReadExpandedStringValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsExpanded["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsExpanded["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsExpanded["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetExpandedStringValue", asset.WmiInfo.MboParamsExpanded, ScanUtils.DefaultInvokeOptions());

            // Maximum characters in reports
            row["Value"] = MyStrings.Left(queryOption["sValue"].ToString(), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }

    /// <summary>
    /// Reads a string value with GetStringValue and stores sValue, cut to 4000 characters. It
    /// overwrites all three fields of the shared MboParamsString, the same object used by the
    /// probes and the other scans. A null sValue makes ToString throw, which is swallowed and
    /// leaves Value unset.
    /// </summary>
    private static ManagementBaseObject ReadStringValue(ScanningAsset asset, RegHive rootKeyId, string keyPath, TsysRegistryCachedRow regSetting, DataRow row)
    {
        ManagementBaseObject queryOption = null;

        try
        {
            asset.WmiInfo.MboParamsString["hDefKey"] = rootKeyId;
            asset.WmiInfo.MboParamsString["sSubKeyName"] = keyPath + regSetting.Path;
            asset.WmiInfo.MboParamsString["sValueName"] = regSetting.Value;
            queryOption = asset.WmiInfo.InvokeRegistryMethod("GetStringValue", asset.WmiInfo.MboParamsString, ScanUtils.DefaultInvokeOptions());

            // Maximum characters in reports
            row["Value"] = MyStrings.Left(queryOption["sValue"].ToString(), 4000);
        }
        catch
        {
            // ignored
        }

        return queryOption;
    }
}
