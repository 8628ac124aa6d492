/*
 * Finds the logged-on user's SID through WMI, gathers and orders a computer's MAC addresses, finds
 * or creates its tblAssets row, and writes scan timestamps and flags back to tblAssets.
 * GetComputerMacAddress opens a WMI connection through CheckWMIAccessIP when none is open, and
 * that method stores the connected scope in asset.WmiInfo.OmsWMI, which the SID and MAC queries
 * then use. InitAssetRow looks for a row in three stages: by AssetUnique, then a shell row matched
 * by MAC, then a new row. The MAC stage only runs when asset.MacAddresses already has entries.
 * UpdateAssetIpAddress and SyncIpAddressFromNetwork share one rule: a stored private IP is not
 * replaced by a public one unless the OverridePrivateIpWithPublic setting is "1".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Wmi;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.IpAddresses;
// ReSharper disable InconsistentNaming
// ReSharper disable PrivateFieldCanBeConvertedToLocalVariable
// ReSharper disable once CheckNamespace
namespace PrineMex.Implementation
{
    internal sealed partial class ComputerScanning : PrineMex.Interfaces.IComputerScanning
    {
        /// <summary>
        /// Reads the root key names of hive RegHive.h through the WMI registry EnumKey method and
        /// passes them to FindLoggedOnUserSid as SID candidates.
        /// </summary>
        private static void GetLoggedOnUserSid(PrineMex.Domain.Scanning.ScanningAsset asset)
        {
            // Nothing is done when a SID is already known, when the asset is flagged IsWin2000, or
            // when the user name or domain is missing, because the later match needs both of them.
            if(!string.IsNullOrWhiteSpace(asset.LoggedOnUserSID) || asset.IsWin2000 || string.IsNullOrEmpty(asset.UserName) || string.IsNullOrEmpty(asset.UserDomain))
            {
                
                return;
            }
            
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, "Getting SID of current user", PrineMex.Logging.LoggingType.a);
            string[] subKeyNames = null;
            try
            {
                asset.WmiInfo.MboParamsEnumKey["hDefKey"] = PrineMex.Utilities.RegHive.h;
                // An empty sSubKeyName makes EnumKey list the keys directly under the hive root.
                asset.WmiInfo.MboParamsEnumKey["sSubKeyName"] = string.Empty;
                System.Management.ManagementBaseObject result = asset.WmiInfo.InvokeRegistryMethod("EnumKey", asset.WmiInfo.MboParamsEnumKey, PrineMex.Utilities.ScanUtils.DefaultInvokeOptions());
                try
                {
                    if(result != null)
                    {
                        
                        // sNames is the output array of EnumKey. It stays null when the call
                        // returns no result object.
                        subKeyNames = (string[])result.Properties["sNames"].Value;
                    }
                }
                finally
                {
                    result?.Dispose();
                }
            }
            catch(Exception ex)
            {
                // A failed call is only logged. subKeyNames stays null, so the method returns
                // below without searching.
                PrineMex.Logging.Logger.DBG(asset, ex, "Error invoking enumkeu during get user sid for computer scanning");
            }
            if(subKeyNames == null)
            {
                return;
            }
            FindLoggedOnUserSid(asset, subKeyNames);
        }

        /// <summary>
        /// Binds each candidate name to a Win32_SID instance and stops at the first one whose
        /// account name and referenced domain both match the asset's user, ignoring case. The match
        /// is stored in asset.LoggedOnUserSID.
        /// </summary>
        private static void FindLoggedOnUserSid(PrineMex.Domain.Scanning.ScanningAsset asset, string[] subKeyNames)
        {
            string[] array = subKeyNames;
            foreach(string text in array)
            {
                // Names of 10 characters or fewer are skipped, and so are names whose last 8
                // characters lower to "_classes". For example, "ABCDEFGHIJ_Classes" is skipped,
                // while an 11-character name without that suffix is looked up.
                if(text.Length > 10 && !(text.Substring(text.Length - 8, 8).ToLower() == "_classes"))
                {
                    try
                    {
                        // Win32_SID is keyed by its SID property, and the key name is placed into
                        // the object path exactly as it is.
                        ManagementPath path = new ManagementPath("Win32_SID.SID='" + text + "'");
                        ManagementObject managementObject = new ManagementObject(asset.WmiInfo.OmsWMI, path, null);
                        try
                        {
                            if(managementObject["Accountname"] != null && managementObject["Accountname"].ToString().ToLowerInvariant() == asset.UserName.ToLower() && managementObject["ReferencedDomainName"].ToString().ToLowerInvariant() == asset.UserDomain.ToLower())
                            {
                                asset.LoggedOnUserSID = text;
                                PrineMex.Logging.Logger.DBG(asset, "Set 'LoggedOnUserSID' to : " + text);
                                break;
                            }
                        }
                        finally
                        {
                            // The object is disposed in finally, so it is also released when a
                            // match breaks out of the loop.
                            managementObject.Dispose();
                        }
                    }
                    catch(COMException ex)
                    {
                        // Either of these two COM error codes ends the whole search. Any other COM
                        // error is logged, and the next name is tried.
                        int errorCode = ex.ErrorCode;
                        bool flag;
                        if(errorCode != -2147023838)
                        {
                            flag = errorCode == -2147023174;
                        }
                        else
                        {
                            flag = true;
                        }
                        if(flag)
                        {
                            break;
                        }
                        PrineMex.Logging.Logger.DBG(asset, ex, "COM Error scanning wmi during get user sid");
                    }
                    catch(Exception ex2)
                    {
                        PrineMex.Logging.Logger.DBG(asset, ex2, "Error scanning wmi during get user sid");
                    }
                }
            }
        }

        /// <summary>
        /// Removes the tblAssets rows that carry this MAC and have assettype 0 or 3. Nothing
        /// happens when the asset has no MAC.
        /// </summary>
        public void DeleteUnknownDevice(PrineMex.Domain.Scanning.ScanningAsset asset, IDbConnection connection)
        {
            if(string.IsNullOrWhiteSpace(asset.Mac))
            {
                return;
            }
            fxi.ExecuteNonQuery(connection, "delete from tblAssets where mac=@mac and (assettype=0 or assettype=3)", [fxi.NewDBParameter("@mac", asset.Mac)]);
        }

        /// <summary>
        /// Fills asset.MacAddresses from WMI at most once per asset, because
        /// AlreadyCheckedMacAddresses is set in finally even when the lookup fails. An early return
        /// for a failed WMI connection leaves the flag unset, so a later call can try again.
        /// </summary>
        private void GetComputerMacAddress(PrineMex.Domain.Scanning.ScanningAsset asset, IDbConnection connection)
        {
            if(asset.AlreadyCheckedMacAddresses)
            {
                return;
            }
            if(asset.WmiInfo.OmsWMI == null || !asset.WmiInfo.OmsWMI.IsConnected)
            {
                // CheckWMIInitialAccessOK runs as the access check. It only runs after a
                // connection succeeds with one of the credentials.
                if(!CheckWMIAccessIP(asset, (PrineMex.Domain.Scanning.IScanningAsset db) => this.CheckWMIInitialAccessOK(db)))
                {
                    return;
                }
            }
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, "Getting MAC", PrineMex.Logging.LoggingType.a);
            using(PrineMex.Utilities.ManagementObjectDisposer managementObjectHandler = new PrineMex.Utilities.ManagementObjectDisposer())
            {
                try
                {
                    string text = null;
                    int num;
                    // The database MAC lookup only runs for a numeric AssetID. For a new asset,
                    // text stays null, and no WMI MAC is moved to the front by this step.
                    if(int.TryParse(asset.AssetID, out num))
                    {
                        using(Miletra.EF.Toolkit.IDbContext dbContext = fyv.Create(connection, 2155, "GetComputerMacAddress", "C:\\Users\\circleci\\project\\Service\\ComputerScanning.cs"))
                        {
                            text = fyw.GetMacAddress(num, asset.IpAddress, dbContext);
                        }
                    }
                    // A snapshot of the MACs already known, so that AddWmiMacAddresses does not
                    // add them a second time.
                    List<string> list = asset.MacAddresses.ToList<string>();
                    AddWmiMacAddresses(asset, managementObjectHandler, text, list);
                    // With only one MAC there is nothing to reorder, so the ARP lookup is skipped.
                    if(asset.MacAddresses.Count<string>() > 1)
                    {
                        MoveArpMacAddressFirst(asset);
                    }
                }
                catch(Exception ex)
                {
                    PrineMex.Logging.Logger.DBG(ex, "Error getting computer mac address");
                }
                finally
                {
                    asset.AlreadyCheckedMacAddresses = true;
                }
            }
        }

        /// <summary>
        /// Adds each enabled adapter MAC reported by WMI that is not already listed. The MAC equal
        /// to knownMac goes to the front, and the others are added at the end.
        /// </summary>
        private static void AddWmiMacAddresses(PrineMex.Domain.Scanning.ScanningAsset asset, PrineMex.Utilities.ManagementObjectDisposer managementObjectHandler, string knownMac, List<string> existingMacs)
        {
            string text = "SELECT MACaddress FROM Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL";
            foreach(ManagementBaseObject managementBaseObject in managementObjectHandler.Get(text, asset.WmiInfo.OmsWMI, PrineMex.Utilities.ManagementObjectDisposer.DefaultEnumerationSettings))
            {
                string text2 = ((ManagementObject)managementBaseObject)["MACaddress"].ToString();
                if(!string.IsNullOrWhiteSpace(text2) && !existingMacs.Contains(text2))
                {
                    // The comparison is exact and case-sensitive. "AA:BB:CC:DD:EE:FF" against a
                    // knownMac of "aa:bb:cc:dd:ee:ff" is appended, not put first.
                    if(knownMac != null && text2 == knownMac)
                    {
                        asset.MacAddresses.AddFirst(text2);
                    }
                    else
                    {
                        asset.MacAddresses.AddLast(text2);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the first listed MAC that appears in the local ARP output to the front of
        /// asset.MacAddresses. A failure only logs, and the order stays as it was.
        /// </summary>
        private static void MoveArpMacAddressFirst(PrineMex.Domain.Scanning.ScanningAsset asset)
        {
            string lowerInvariant;
            string text = lowerInvariant = string.Empty;
            try
            {
                string arpresult = IPInfo.GetARPResult();
                string text2 = arpresult.ToLowerInvariant();
                foreach(string text3 in asset.MacAddresses)
                {
                    lowerInvariant = (text = text3);
                    string text4 = text.ToLowerInvariant();
                    // The ARP text is lowered, and each MAC is tried in two forms. For example,
                    // "AA:BB:CC:DD:EE:FF" is looked for both as "aa-bb-cc-dd-ee-ff" and as
                    // "aa:bb:cc:dd:ee:ff".
                    if(text2.Contains(text4.Replace(':', '-')) || text2.Contains(text4))
                    {
                        // When the matched MAC is already first, nothing is moved.
                        if(!(asset.MacAddresses.GetFirst() != text))
                        {
                            break;
                        }
                        // The loop breaks right after Remove and AddFirst, so the collection is
                        // not enumerated any further once it has changed.
                        asset.MacAddresses.Remove(text);
                        asset.MacAddresses.AddFirst(text);
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                // lowerInvariant holds the last MAC examined, and the log message reports it.
                string value = lowerInvariant;
                string arpdata = asset.MacAddresses.ToString();
                string assetName = asset.AssetName;
                PrineMex.Logging.Logger.DBG(ex, $"Error setting mac address {value} as the first in: {arpdata} for asset {assetName}");
            }
        }

        /// <summary>
        /// Returns the tblAssets row to fill for this scan, still in edit mode. isNew reports
        /// whether the row was newly created. The method returns null when no row exists and
        /// ShouldStopAssetCreation is true.
        /// </summary>
        private DataRow InitAssetRow(PrineMex.Domain.Scanning.ScanningAsset asset, DataTable table, IDbConnection connection, DbDataAdapter adapter, ref bool isNew)
        {
            adapter.SelectCommand = fxi.NewDbCommand("select * from tblAssets where AssetUnique =@AssetUnique", connection, Array.Empty<DbParameter>());
            fxi.AddParameterWithValue(adapter.SelectCommand, "@AssetUnique", asset.AssetUnique);
            adapter.Fill(table);
            DataRow dataRow;
            if(table.Rows.Count > 0)
            {
                UseExistingAsset(asset, table, out isNew, out dataRow);
            }
            else
            {
                table.NewRow();
                // Both fills add rows to the same table, so the row count check below sees rows
                // from either query.
                FillShellAssetsByMac(asset, table, connection, adapter);
                ck.atc(asset, connection, table, adapter);
                if(table.Rows.Count > 0)
                {
                    UseShellAsset(asset, table, connection, out isNew, out dataRow);
                }
                else
                {
                    PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, "Init asset - no existing asset found", PrineMex.Logging.LoggingType.a);
                    if(fxh.ShouldStopAssetCreation(connection))
                    {
                        return null;
                    }
                    // A new row starts with AssetType -1, Firstseen set to this scan's LoggedOn,
                    // and ManualMAC false.
                    dataRow = table.NewRow();
                    table.Rows.Add(dataRow);
                    dataRow.BeginEdit();
                    dataRow["AssetType"] = -1;
                    dataRow["Firstseen"] = asset.LoggedOn;
                    dataRow["ManualMAC"] = false;
                    isNew = true;
                }
            }
            if(isNew)
            {
                // A new row is always treated as a first scan, and CreatedBy is set to 1.
                asset.FirstScan = true;
                dataRow["CreatedBy"] = 1;
            }
            else
            {
                PrineMex.Domain.Scanning.ScanningAsset scanningAsset = asset;
                DateTime? dateTime = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(dataRow["Firstseen"]);
                DateTime? dateTime2 = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(dataRow["Lastseen"]);
                // For an existing row, FirstScan is true when Firstseen and Lastseen are both null
                // or are both equal. For example, both equal to T gives true, and Firstseen T with
                // Lastseen null gives false.
                scanningAsset.FirstScan = ((dateTime != null == (dateTime2 != null)) ? (dateTime == null || dateTime.GetValueOrDefault() == dateTime2.GetValueOrDefault()) : false);
                asset.CreatedBy = (AssetCreatedBy)PrineMex.Utilities.Utils.FixDbNullInt(dataRow["CreatedBy"]);
            }
            return dataRow;
        }

        /// <summary>
        /// Searches for shell rows that hold any of the asset's MACs, have a different AssetUnique,
        /// and have AssetType 70 or 72. With no MACs, the table is left unchanged.
        /// </summary>
        private void FillShellAssetsByMac(PrineMex.Domain.Scanning.ScanningAsset asset, DataTable table, IDbConnection connection, DbDataAdapter adapter)
        {
            if(asset.MacAddresses.Any<string>())
            {
                adapter.SelectCommand = fxi.NewDbCommand(string.Empty, connection, Array.Empty<DbParameter>());
                List<string> list = new List<string>();
                int num = 0;
                foreach(string text in asset.MacAddresses)
                {
                    string str = "@mac";
                    int num2 = num;
                    num = num2 + 1;
                    // One parameter is made per MAC. Three MACs give @mac0, @mac1 and @mac2, which
                    // are joined into the IN list below.
                    string text2 = str + num2.ToString();
                    list.Add(text2);
                    fxi.AddParameterWithValue(adapter.SelectCommand, text2, text);
                }
                adapter.SelectCommand.CommandText = "SELECT tblAssets.* FROM tblAssets \r\n                            JOIN tblAssetMacAddress ON tblAssets.AssetID = tblAssetMacAddress.AssetID \r\n                            WHERE tblAssetMacAddress.Mac IN (" + string.Join(",", list) + ") AND tblAssets.AssetUnique <> @assetUnique AND \r\n                            (tblAssets.AssetType = @vassettype OR tblAssets.AssetType=@cassettype)";
                fxi.AddParameterWithValue(adapter.SelectCommand, "@assetUnique", asset.AssetUnique);
                fxi.AddParameterWithValue(adapter.SelectCommand, "@vassettype", 70);
                fxi.AddParameterWithValue(adapter.SelectCommand, "@cassettype", 72);
                adapter.Fill(table);
            }
        }

        /// <summary>
        /// Takes over the first matched shell row. Its type and AssetUnique are written to the
        /// database at once with a direct UPDATE, and row["assettype"] is also set so the in-memory
        /// row matches. Any further matches are ignored.
        /// </summary>
        private void UseShellAsset(PrineMex.Domain.Scanning.ScanningAsset asset, DataTable table, IDbConnection connection, out bool isNew, out DataRow row)
        {
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, "Init asset - empty shell exists for MAC address " + asset.Mac, PrineMex.Logging.LoggingType.a);
            row = table.Rows[0];
            row.BeginEdit();
            asset.AssetID = row["AssetID"].ToString();
            row["assettype"] = -1;
            isNew = false;
            fxi.ExecuteNonQuery(connection, "UPDATE tblAssets SET assettype = -1, AssetUnique=@AssetUnique WHERE AssetID=@AssetID", [fxi.NewDBParameter("@AssetID", asset.AssetID), fxi.NewDBParameter("@AssetUnique", asset.AssetUnique)]);
        }

        /// <summary>
        /// Uses the row found by AssetUnique. When the scan has no IP address, the stored Ipaddress
        /// is copied onto the asset.
        /// </summary>
        private static void UseExistingAsset(PrineMex.Domain.Scanning.ScanningAsset asset, DataTable table, out bool isNew, out DataRow row)
        {
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, "Init asset - asset exists with assetunique " + asset.AssetUnique, PrineMex.Logging.LoggingType.a);
            row = table.Rows[0];
            row.BeginEdit();
            asset.AssetID = row["AssetID"].ToString();
            isNew = false;
            string text = PrineMex.Utilities.Utils.FixDbNull<string>(row["Ipaddress"]);
            if(string.IsNullOrWhiteSpace(asset.IpAddress) && !string.IsNullOrWhiteSpace(text))
            {
                asset.IpAddress = text;
            }
        }

        /// <summary>
        /// Writes the scanned IP address, its numeric form and its location into the row. The
        /// stored IP is kept only when it is private, the new one is public, and the override
        /// setting is not "1".
        /// </summary>
        private void UpdateAssetIpAddress(PrineMex.Domain.Scanning.ScanningAsset asset, DataRow row)
        {
            string text = PrineMex.Utilities.Utils.FixDbNull<string>(row["Ipaddress"]);
            if(((ConfigurationManager.AppSettings["OverridePrivateIpWithPublic"] ?? string.Empty) == "1" && !string.IsNullOrEmpty(asset.IpAddress)) || string.IsNullOrWhiteSpace(text) || !PrineMex.Utilities.IpAddresses.IpTools.IsPrivateIp(text) || string.IsNullOrWhiteSpace(asset.IpAddress) || !PrineMex.Utilities.IpAddresses.IpTools.IsPublicIp(asset.IpAddress))
            {
                PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, $"Init asset - IP address will be updated (current: {text}, new: {asset.IpAddress})", PrineMex.Logging.LoggingType.a);
                row["IpAddress"] = asset.IpAddress;
                // When the address has no numeric form, DBNull is stored in its place.
                row["IPnumeric"] = (object)PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(asset.IpAddress) ?? DBNull.Value;
                row["LocationID"] = fxh.TsysIPLocations.GetLocationIdForIp(asset.IpAddress);
                return;
            }
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, $"Init asset - IP address will not be updated (current: {text}, new: {asset.IpAddress})", PrineMex.Logging.LoggingType.a);
            // Even when the stored IP is kept, an empty LocationID is still filled, computed from
            // the asset's new IP address.
            if(row["LocationID"] == null || row["LocationID"] is DBNull)
            {
                row["LocationID"] = fxh.TsysIPLocations.GetLocationIdForIp(asset.IpAddress);
            }
        }

        /// <summary>
        /// Replaces tblAssets.IPAddress with the first IPv4 address from the asset's enabled
        /// tblNetwork rows when the current address is not among them. Assets without a positive
        /// numeric ID are skipped.
        /// </summary>
        internal void SyncIpAddressFromNetwork(PrineMex.Domain.Scanning.ScanningAsset asset, IDbConnection connection)
        {
            if(asset.AssetIdNumeric <= 0)
            {
                return;
            }
            using(DataTable dataTable = fxi.ExecuteDataset(connection, "SELECT IPAddress FROM tblNetwork WHERE AssetID = @AssetID AND IPEnabled = 1 AND IPAddress IS NOT NULL AND IPAddress != '' ORDER BY [Index]", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric)]))
            {
                if(dataTable.Rows.Count == 0)
                {
                    return;
                }
                List<string> list = (from x in dataTable.AsEnumerable()
                                     from s in (x["IPAddress"] as string ?? string.Empty).Split([
                                     '-',
                                     ','
                                 ]).Select(delegate (string a)
                                 {
                                     return a.Trim();
                                 }).Where(delegate (string v)
                                 {
                                     return IpTools.IsIPv4Address(v);
                                 })
                                     select s).ToList<string>();
                if(list.Count == 0)
                {
                    return;
                }
                // If the asset's current IP is one of the adapter addresses, nothing changes.
                if(!string.IsNullOrWhiteSpace(asset.IpAddress) && list.Contains(asset.IpAddress))
                {
                    return;
                }
                string text = list[0];
                string text2 = (fxi.ExecuteScalar(connection, "SELECT IPAddress FROM tblAssets WHERE AssetID = @AssetID", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric)]) as string) ?? string.Empty;
                // Nothing is written when the first candidate already equals the value stored in
                // tblAssets.
                if(!(text == text2))
                {
                    if(!((ConfigurationManager.AppSettings["OverridePrivateIpWithPublic"] ?? string.Empty) == "1"))
                    {
                        bool num;
                        // The private-versus-public rule of UpdateAssetIpAddress: a non-blank
                        // private stored IP is kept against a public candidate unless the override
                        // setting is "1".
                        if(!string.IsNullOrWhiteSpace(text2) && IpTools.IsPrivateIp(text2))
                        {
                            num = IpTools.IsPublicIp(text);
                        }
                        else
                        {
                            num = false;
                        }
                        if(num)
                        {
                            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, $"Sync from WMI network data - IP address will not be updated (current: {text2}, new: {text})", PrineMex.Logging.LoggingType.a);
                            return;
                        }
                    }
                    PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.c, PrineMex.Logging.LogLevel.i, asset, $"Syncing tblAssets.IPAddress from WMI network data (was: {text2}, now: {text})", PrineMex.Logging.LoggingType.a);
                    // The in-memory asset and the database row are updated together, so later
                    // steps see the same address.
                    asset.IpAddress = text;
                    fxi.ExecuteNonQuery(connection, "UPDATE tblAssets SET IPAddress = @IPAddress, IPnumeric = @IPnumeric, LocationID = @LocationID WHERE AssetID = @AssetID", [fxi.NewDBParameter("@IPAddress", text), fxi.NewDBParameter("@IPnumeric", (object)IpTools.IPtoIPnumeric(text) ?? DBNull.Value), fxi.NewDBParameter("@LocationID", fxh.TsysIPLocations.GetLocationIdForIp(text)), fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric)]);
                }
            }
        }

        private void SetScannedBy(PrineMex.Domain.Scanning.ScanningAsset asset, DataRow row)
        {
            if(asset.ScanMethod == ScanMethod.y)
            {
                row["ScannedBy"] = ((asset.ScannedBy == ScannedBy.AssetRadar || asset.ScannedBy == ScannedBy.@h) ? ScannedBy.AssetRadar : (asset.ScannedBy | ScannedBy.AssetRadar));
                row["LastAssetRadarScan"] = asset.LoggedOn;
                return;
            }
            // For other scan methods, the @g flag is added to the asset, and its flags are ORed
            // with the stored value, so flags set by earlier scans are kept.
            int num = PrineMex.Utilities.Utils.FixDbNullInt(row["ScannedBy"]);
            if(!((asset.ScannedBy & ScannedBy.@g) == ScannedBy.@g))
            {
                asset.ScannedBy |= ScannedBy.@g;
            }
            row["ScannedBy"] = ((ScannedBy)num | asset.ScannedBy);
            gcf(asset, row);
        }

        public void WriteScannedBy(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            // The SQL ORs the value 1 into ScannedBy, keeping the other bits. An error is only
            // logged.
            using(DbCommand dbCommand = fxi.NewDbCommand($"update tblAssets set ScannedBy = ScannedBy | {1} where AssetID=@AssetID", connection, Array.Empty<DbParameter>()))
            {
                fxi.AddParameterWithValue(dbCommand, "@AssetID", asset.AssetIdNumeric);
                try
                {
                    fxi.OpenConn(connection);
                    dbCommand.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    PrineMex.Logging.Logger.DBG(ex, "Error writing scanned by");
                }
            }
        }

        public void WriteLastSeen(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            // ScanSuccessful is set before the update, so it stays true even if the write fails
            // and is only logged.
            asset.ScanSuccessful = true;
            using(DbCommand dbCommand = fxi.NewDbCommand("update tblAssets set lastseen=@lastseen where AssetID=@AssetID", connection, Array.Empty<DbParameter>()))
            {
                fxi.AddParameterWithValue(dbCommand, "@lastseen", asset.LoggedOn);
                fxi.AddParameterWithValue(dbCommand, "@AssetID", asset.AssetIdNumeric);
                try
                {
                    fxi.OpenConn(connection);
                    dbCommand.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    PrineMex.Logging.Logger.DBG(ex, "Error writing last seen");
                }
            }
        }

        public void WriteLastPerformanceScan(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            // Stamps LastPerformanceScan with this scan's LoggedOn. An error is only logged.
            using(DbCommand dbCommand = fxi.NewDbCommand("update tblAssets set LastPerformanceScan=@LastPerformanceScan where AssetID=@AssetID", connection, Array.Empty<DbParameter>()))
            {
                fxi.AddParameterWithValue(dbCommand, "@LastPerformanceScan", asset.LoggedOn);
                fxi.AddParameterWithValue(dbCommand, "@AssetID", asset.AssetIdNumeric);
                try
                {
                    fxi.OpenConn(connection);
                    dbCommand.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    PrineMex.Logging.Logger.DBG(ex, "Error writing last performance scan");
                }
            }
        }

        /// <summary>
        /// Both inserts add a row only when it is missing, so repeated calls do not duplicate rows.
        /// The group-link insert is skipped when a link with AssetGroupID 0 already exists, and it
        /// sets only AssetID.
        /// </summary>
        public void InsertCompCustomTable(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            fxi.ExecuteNonQuery(connection, "INSERT INTO tblAssetCustom (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblAssetCustom)", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric)]);
            fxi.ExecuteNonQuery(connection, "INSERT INTO tblassetgrouplink (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblassetgrouplink where AssetGroupID=0)", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric)]);
        }

        /// <summary>
        /// Returns true only when a row with this AssetUnique exists and has a non-null OScode.
        /// AssetID is copied onto the asset even when OScode is null.
        /// </summary>
        public bool IsAssetValidForEventLogOnly(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            using(DataTable dataTable = fxi.ExecuteDataset(connection, "select AssetID, OScode from tblAssets where AssetUnique = @AssetUnique", [fxi.NewDBParameter("@AssetUnique", asset.AssetUnique)]))
            {
                if(dataTable.Rows.Count <= 0)
                {
                    return false;
                }
                asset.AssetID = dataTable.Rows[0]["assetid"].ToString();
                return dataTable.Rows[0]["oscode"] != DBNull.Value;
            }
        }

        /// <summary>
        /// Returns false and logs to the database when the asset is not yet stored. Otherwise it
        /// copies AssetID, and copies fqdn only when FQDN is exactly an empty string, not null.
        /// </summary>
        public bool GetComputernameForLsTrigger(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            using(DataTable dataTable = fxi.ExecuteDataset(connection, "select AssetID,fqdn from tblAssets where AssetUnique = @AssetUnique", [fxi.NewDBParameter("@AssetUnique", asset.AssetUnique)]))
            {
                if(dataTable.Rows.Count == 0)
                {
                    DbLogging.LogToDB(PrineMex.Domain.ScanningErrorType.w, asset.AssetUnique + ": Lstrigger only works for computers that are already in the database", fxh.ThisServer);
                    return false;
                }
                asset.AssetID = dataTable.Rows[0]["AssetID"].ToString();
                if(asset.FQDN == string.Empty)
                {
                    asset.FQDN = dataTable.Rows[0]["fqdn"].ToString();
                }
                return true;
            }
        }

        public void WriteLastTried(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            try
            {
                // Stamps lasttried with this scan's LoggedOn. An error is only logged.
                fxi.ExecuteNonQuery(connection, "update tblAssets set lasttried=@lasttried where AssetID = @AssetID", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric), fxi.NewDBParameter("@lasttried", asset.LoggedOn)]);
            }
            catch(Exception ex)
            {
                PrineMex.Logging.Logger.DBG(ex, "Error writing last tried");
            }
        }

        public void WriteLastTriedForLsTrigger(PrineMex.Domain.Scanning.IScanningAsset asset, IDbConnection connection)
        {
            try
            {
                // Only ScanMethod.d scans are stamped, and both lasttried and Lasttriggered get
                // this scan's LoggedOn.
                if(asset.ScanMethod == ScanMethod.d)
                {
                    fxi.OpenConn(connection);
                    fxi.ExecuteNonQuery(connection, "update tblAssets set lasttried=@lasttried,Lasttriggered=@lasttriggered where AssetID = @AssetID", [fxi.NewDBParameter("@AssetID", asset.AssetIdNumeric), fxi.NewDBParameter("@lasttried", asset.LoggedOn), fxi.NewDBParameter("@lasttriggered", asset.LoggedOn)]);
                }
            }
            catch(Exception ex)
            {
                PrineMex.Logging.Logger.DBG(ex, "Error writing last tried for ls trigger");
            }
        }

        // 
        // CheckWMIAccessIP tries each Windows credential of the asset to open WMI on its IP address.
        // The passed check runs once a connection succeeds.
        // 
        public bool CheckWMIAccessIP(PrineMex.Domain.Scanning.IScanningAsset asset, Func<PrineMex.Domain.Scanning.IScanningAsset, bool> accessCheck)
        {
            bool result = false;
            bool flag = false;
            PrineMex.Utilities.Credentials.ICredential credential;
            List<ICredential> list = new List<ICredential>();
            int num = 0;
            bool flag2 = false;
            try
            {
                // With no credentials in CredentialFamily.d, the gap is logged to the database and
                // false is returned.
                List<ICredential> list2 = asset.Credentials.Get(CredentialFamily.d);
                if(list2.Count<=0)
                {
                    DbLogging.LogToDB(PrineMex.Domain.ScanningErrorType.y, "ipscanning: No windows Credentials defined for " + asset.AssetUnique, fxh.ThisServer);
                    return result;
                }
                AssetWmiInfo wmiInfo = asset.WmiInfo;
                // A fresh ConnectionOptions with the configured connect timeout is set on every
                // call, and each credential's name and password are written into it in turn.
                ConnectionOptions connectionOptions = new ConnectionOptions();
                connectionOptions.Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute();
                wmiInfo.Options = connectionOptions;
                // The loop ends on a successful connection that passes accessCheck, when num
                // reaches the credential count, or once flag2 is set.
                while(!flag && list2.Count != num && !flag2)
                {
                    credential = list2[num];
                    asset.WmiInfo.Options.Username = credential.Username;
                    asset.WmiInfo.Options.SecurePassword = credential.Password;
                    try
                    {
                        // The scope targets root\cimv2 on the asset's IP address, and a successful
                        // connection records that IP as ScanDestination.
                        asset.WmiInfo.OmsWMI = new ManagementScope("\\\\" + asset.IpAddress + "\\root\\cimv2", asset.WmiInfo.Options);
                        asset.WmiInfo.OmsWMI.Connect();
                        flag = true;
                        asset.ScanDestination = asset.IpAddress;
                    }
                    catch(COMException ex)
                    {
                        // A COM error sets flag2, so no further credential is tried after this
                        // one.
                        flag2 = true;
                        gcj(asset, ex);
                    }
                    catch(Exception ex2)
                    {
                        // For other errors, flag2 takes the value returned by fzg.
                        flag2 = this.fzg(asset, ex2, list, credential, flag2);
                    }
                    if(flag)
                    {
                        // A connection only counts when accessCheck also returns true. Otherwise
                        // the loop moves on with the num returned by gcg.
                        flag = accessCheck(asset);
                    }
                    if(flag)
                    {
                        gch(asset, accessCheck);
                    }
                    else
                    {
                        num = gcg(asset, num, list2, flag2, list);
                    }
                    result = flag;
                }
            }
            catch(PrineMex.Utilities.Exceptions.AssetDnsMismatchException)
            {
                // A DNS mismatch disposes the asset's WMI info and returns false right away.
                var wmiInfo2 = asset.WmiInfo;
                wmiInfo2?.Dispose();
                return false;
            }
            catch(Exception ex3)
            {
                // Other errors are only logged, and result keeps the value from the last loop
                // pass.
                PrineMex.Logging.Logger.Info(ex3, "Error updating or inserting last scan - CheckWMIAccessIP");
            }
            return result;
        }
    }
}
