/*
 * Handles the asset-record side of a computer scan. It gathers an asset's MAC addresses over WMI
 * and moves the one found in the local ARP output to the front. It finds or creates the tblAssets
 * row, trying AssetUnique first, then empty shells matched by MAC, then rows loaded by IpScanner.
 * It decides whether the row's IP changes, and works out a primary IP from tblNetwork adapter rows
 * under a guarded update. The ScanningAsset object carries the shared state (AssetID, IpAddress,
 * MacAddresses, WmiInfo, ScanDestination). CheckWMIAccessIP sets up the WMI scope that
 * UpdateMacAddresses queries, and the write methods are keyed on the asset ID once a row has been
 * identified.
 */
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Entities;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Events;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.LECServiceAgent.Interfaces;
using PrineMex.Logging;
using PrineMex.Scanning;
using PrineMex.Scanning.ScanningDataClasses;
using PrineMex.Scanning.ScanningMessages;
using PrineMex.SecurityScanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.EFInfrastructure;
using PrineMex.Syncer.NativeSyncer;
using PrineMex.Utilities.Lansweep;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Domain;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.Common;
using Microsoft.Win32;
using Miletra.Scanning;
using PrineMex.Domain.Wmi;
using PrineMex.Utilities.SceptorClasses;
using CoreScanner;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Unopinionated.Credentials;
using PrineMex.Utilities.Unopinionated.NetworkCommunication;
using System.Data;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Runs its work at most once per asset object: the flag is set in the finally block even when
    /// a step throws. If the WMI scope is missing or disconnected, it reconnects through
    /// CheckWMIAccessIP first. The ARP MAC is looked up in the database only when AssetID is
    /// numeric.
    /// </summary>
    private void UpdateMacAddresses(ScanningAsset scanningAsset, IDbConnection dbConnection)
    {
        // A second call returns here whether the first one succeeded or threw, because the finally
        // block below always sets this flag.
        if (scanningAsset.AlreadyCheckedMacAddresses)
        {
            return;
        }

        // AddWmiMacAddresses queries OmsWMI, so a connected scope is needed. If reconnecting
        // fails, the method returns before the try block, so the flag stays false and a later call
        // tries again.
        if (scanningAsset.WmiInfo.OmsWMI == null || scanningAsset.WmiInfo.OmsWMI.IsConnected == false)
        {
            var checkWmiAccessSucceeded = CheckWMIAccessIP(scanningAsset, IsWmiAccessAllowed);
            if (checkWmiAccessSucceeded == false)
            {
                return;
            }
        }

        Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, scanningAsset, "Getting MAC");

        using (var managementObjectDisposer = new ManagementObjectDisposer())
        {
            try
            {
                string arpMac = null;
                // When AssetID is empty or not an integer, arpMac stays null, so
                // AddWmiMacAddresses puts no WMI MAC at the front.
                if (int.TryParse(scanningAsset.AssetID, out var assetId))
                {
                    using (var dbContext = dbContextFactory.Create(dbConnection, 2202, "GetComputerMacAddress"))
                    {
                        arpMac = assetNetworkManager.GetMacAddress(assetId, scanningAsset.IpAddress, dbContext);
                    }
                }

                // Materialised before any adds, so the duplicate check in AddWmiMacAddresses
                // compares only against the MACs stored before this call.
                var originalMacs = scanningAsset.MacAddresses.ToList();
                AddWmiMacAddresses(scanningAsset, managementObjectDisposer, arpMac, originalMacs);

                // With zero or one MAC there is no order to change, so the ARP output is not read.
                if (scanningAsset.MacAddresses.Count() > 1)
                {
                    PrioritizeArpMacAddress(scanningAsset);
                }
            }
            catch (Exception ex)
            {
                // A failure in the database lookup, the WMI query or the reordering is logged at
                // debug level and swallowed; MACs added before the failure stay in the list.
                Logger.DBG(ex, "Error getting computer mac address");
            }
            finally
            {
                //do this before trying to get WMI again if it doesn't exist (CTE (OTS-579))
                scanningAsset.AlreadyCheckedMacAddresses = true;
            }
        }
    }

    /// <summary>
    /// Adds each non-blank MAC that WMI reports and that was not already stored. The one equal to
    /// arpMac goes first and the others go last. For example, with original [A], WMI returning A,
    /// B, C and arpMac C: A is skipped, B is appended and C is put first, giving [C, A, B].
    /// </summary>
    private static void AddWmiMacAddresses(ScanningAsset scanningAsset, ManagementObjectDisposer managementObjectDisposer, string arpMac,
        List<string> originalMacs)
    {
        foreach (var networkCard in managementObjectDisposer.Get("SELECT MACaddress FROM Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL",
                     scanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings))
        {
            var macAddress = ((ManagementObject)networkCard)["MACaddress"].ToString();

            // Blank values and MACs already on the asset before this call are skipped.
            var macNotAlreadyStored = string.IsNullOrWhiteSpace(macAddress) == false && originalMacs.Contains(macAddress) == false;
            if (macNotAlreadyStored == false)
            {
                continue;
            }

            // Plain string equality is case-sensitive, so the database MAC must match WMI's
            // formatting exactly to be moved to the front.
            if (arpMac != null && macAddress == arpMac)
            {
                // The MAC address is the same as the ARP MAC address, so we need to move
                // it to the front of the list
                scanningAsset.MacAddresses.AddFirst(macAddress);
            }
            else
            {
                scanningAsset.MacAddresses.AddLast(macAddress);
            }
        }
    }

    /// <summary>
    /// Lowercases the local ARP output and walks the MAC list in order. The first MAC found in that
    /// text, in dash form or as stored, is moved to the front. For example, with [AA:01, BB:02] and
    /// ARP text containing "bb-02", BB:02 is removed and re-added first. Later MACs are never
    /// checked.
    /// </summary>
    private static void PrioritizeArpMacAddress(ScanningAsset scanningAsset)
    {
        // Kept outside the try block so the catch can name the MAC being handled when the failure
        // happened.
        var markedMac = string.Empty;
        try
        {
            var arpResult = IPInfo.GetARPResult().ToLowerInvariant();
            foreach (var mac in scanningAsset.MacAddresses)
            {
                markedMac = mac;
                var markedMacLower = markedMac.ToLowerInvariant();
                // ARP output may write MACs with dashes, so colons are replaced before the first
                // check; the second check covers the stored form unchanged.
                if (arpResult.Contains(markedMacLower.Replace(':', '-')) || arpResult.Contains(markedMacLower))
                {
                    // Both branches break at the first match. Because of that, the foreach never
                    // advances after Remove and AddFirst have changed the list it is walking.
                    var isAlreadyFirst = scanningAsset.MacAddresses.GetFirst() == markedMac;
                    if (isAlreadyFirst)
                    {
                        break;
                    }

                    scanningAsset.MacAddresses.Remove(markedMac);
                    scanningAsset.MacAddresses.AddFirst(markedMac);
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, $"Error setting mac address {markedMac} as the first in: {scanningAsset.MacAddresses} for asset {scanningAsset.AssetName}");
        }
    }

    private DataRow FindOrCreateAssetRow(ScanningAsset e, DataTable table, IDbConnection conn, DbDataAdapter adapter, ref bool isNewAsset)
    {
        // OTS-417: Ensures the DbDataAdapter is using the current managed objects reference to the open database connection. Previously, the
        //          DbDataAdapter SelectCommand appeared to hold on to the IDbCommand originally used to instantiate the DbDataAdapter and all
        //          subsequent calls used the reference to this that may not have been the active conn.
        //          
        //          The outcome of this was that the filled data table contained a snapshot of tblAssets, which meant if a mac address
        //          was later changed using the WriteAgentNetworkData method, then the value in the snapshot compared would be incorrect
        //          resulting in an incorrect loop. A fix was needed because the create/merge of an asset resulted in the IP address being
        //          being stripped off the record
        adapter.SelectCommand = database.NewDbCommand("select * from tblAssets where AssetUnique =@AssetUnique", conn);
        // The parameter has to be added to this fresh command; values on an earlier SelectCommand
        // would not carry over.
        database.AddParameterWithValue(adapter.SelectCommand, "@AssetUnique", e.AssetUnique);
        
        // Fill appends to the passed table. The MAC and IpScanner lookups below also fill this
        // same table, so their rows accumulate in it.
        adapter.Fill(table);

        DataRow row;
        if (table.Rows.Count > 0)
        {
            ReuseExistingAsset(e, table, out isNewAsset, out row);
        }
        else
        {
            table.NewRow();
            LoadAssetsByMacAddresses(e, table, conn, adapter);
            IpScanner.LoadExistingAssetRows(e, conn, table, adapter);

            if (table.Rows.Count > 0)
            {
                ReuseEmptyShellAsset(e, table, conn, out isNewAsset, out row);
            }
            else
            {
                Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, e, "Init asset - no existing asset found");
                // When asset creation is stopped, null is returned with no row added and
                // isNewAsset unchanged, so callers must handle a null row.
                if (scanConfig.ShouldStopAssetCreation(conn))
                {
                    return null;
                }

                // The row is added to the table and left in edit mode, like the reused rows, so
                // the caller can keep filling columns.
                row = table.NewRow();
                table.Rows.Add(row);
                row.BeginEdit();
                row["AssetType"] = (int)AssetTypes.UnknownAsset;
                row["Firstseen"] = e.LoggedOn;
                row["ManualMAC"] = false; //by default no manual MAC, else not...
                isNewAsset = true;
            }
        }

        // Only a truly new row gets CreatedBy set to Agent. A reused empty shell counts as not
        // new, so its stored CreatedBy is read back instead.
        if (isNewAsset)
        {
            e.FirstScan = true;
            row["CreatedBy"] = (int)AssetCreatedBy.Agent;
        }
        else
        {
            // An existing asset whose first-seen and last-seen values are equal is treated as
            // being on its first scan.
            e.FirstScan = Utils.FixDbNullNullableDateTime(row["Firstseen"]) == Utils.FixDbNullNullableDateTime(row["Lastseen"]);
            e.CreatedBy = (AssetCreatedBy)Utils.FixDbNullInt(row["CreatedBy"]);
        }
        return row;
    }

    /// <summary>
    /// Fills the table with empty virtual-machine or empty computer shell assets that share a MAC
    /// with this scan, excluding any row that already has this AssetUnique. It returns early on no
    /// MACs, since an empty IN () list would not be valid SQL.
    /// </summary>
    private void LoadAssetsByMacAddresses(ScanningAsset e, DataTable table, IDbConnection conn, DbDataAdapter adapter)
    {
        if (e.MacAddresses.Any() == false)
        {
            return;
        }

        // Created with empty text because the parameter names (@mac0, @mac1, ...) are known only
        // after the loop below.
        adapter.SelectCommand = database.NewDbCommand("", conn);
        var macParameterNames = new List<string>();
        var parameterIndex = 0;
        foreach (var mac in e.MacAddresses)
        {
            var parameterName = "@mac" + parameterIndex++;
            macParameterNames.Add(parameterName);
            database.AddParameterWithValue(adapter.SelectCommand, parameterName, mac);
        }

        // For two MACs this becomes "IN (@mac0,@mac1)". The join returns one row per matching MAC,
        // so a shell that matches on two MACs appears twice.
        adapter.SelectCommand.CommandText = "SELECT tblAssets.* FROM tblAssets " +
                                            "JOIN tblAssetMacAddress ON tblAssets.AssetID = tblAssetMacAddress.AssetID " +
                                            "WHERE tblAssetMacAddress.Mac IN (" + string.Join(",", macParameterNames) + ") AND tblAssets.AssetUnique <> @assetUnique AND " +
                                            "(tblAssets.AssetType = @vassettype OR tblAssets.AssetType=@cassettype)";
        database.AddParameterWithValue(adapter.SelectCommand, "@assetUnique", e.AssetUnique);
        database.AddParameterWithValue(adapter.SelectCommand, "@vassettype", AssetTypes.EmptyVirtualMachineShell);
        database.AddParameterWithValue(adapter.SelectCommand, "@cassettype", AssetTypes.EmptyComputerShell);
        adapter.Fill(table);
    }

    /// <summary>
    /// Takes the first row loaded by the MAC or IpScanner lookups, copies its AssetID onto the
    /// scanned asset and marks its type as unknown in the row. The UPDATE runs at once, rewriting
    /// the stored asset type and setting AssetUnique to the scanned value so later AssetUnique
    /// lookups find this row.
    /// </summary>
    private void ReuseEmptyShellAsset(ScanningAsset e, DataTable table, IDbConnection conn, out bool isNewAsset, out DataRow row)
    {
        Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, e, "Init asset - empty shell exists for MAC address " + e.Mac);

        row = table.Rows[0]; //select the one empty shelled computer
        row.BeginEdit();
        e.AssetID = row["AssetID"].ToString();
        row["assettype"] = (int)AssetTypes.UnknownAsset;

        isNewAsset = false; //old and empty is new

        database.ExecuteNonQuery(conn, "UPDATE tblAssets SET assettype = -1, AssetUnique=@AssetUnique WHERE AssetID=@AssetID",
            database.NewDBParameter("@AssetID", e.AssetID),
            database.NewDBParameter("@AssetUnique", e.AssetUnique));
    }

    /// <summary>
    /// The row came from the AssetUnique query. If the scan brought no IP but the row has one, the
    /// stored IP is copied onto the asset, so a later write of e.IpAddress into the row keeps it
    /// instead of blanking it.
    /// </summary>
    private static void ReuseExistingAsset(ScanningAsset e, DataTable table, out bool isNewAsset, out DataRow row)
    {
        Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, e, "Init asset - asset exists with assetunique " + e.AssetUnique);

        row = table.Rows[0];
        row.BeginEdit();
        e.AssetID = row["AssetID"].ToString();
        isNewAsset = false;

        var existingIp = Utils.FixDbNull<string>(row["Ipaddress"]);
        if (string.IsNullOrWhiteSpace(e.IpAddress) && string.IsNullOrWhiteSpace(existingIp) == false)
        {
            e.IpAddress = existingIp;
        }
    }

    private void UpdateAssetIpInRow(ScanningAsset e, DataRow row)
    {
        var existingIp = Utils.FixDbNull<string>(row["Ipaddress"]);
        // Read on every call; only the exact value "1" turns the override on, and a missing key
        // counts as off.
        var doOverridePublicIp = (ConfigurationManager.AppSettings["OverridePrivateIpWithPublic"] ?? string.Empty) == "1";
        var isOverridePublicIp = doOverridePublicIp &&
                                 string.IsNullOrEmpty(e.IpAddress) == false;

        if (isOverridePublicIp ||
            string.IsNullOrWhiteSpace(existingIp) ||
            IpTools.IsPrivateIp(existingIp) == false ||
            string.IsNullOrWhiteSpace(e.IpAddress) ||
            IpTools.IsPublicIp(e.IpAddress) == false)
        {
            Logger.LogSection(
                LogSection.ScanThread,
                LogLevel.Debug,
                e,
                $"Init asset - IP address will be updated (current: {existingIp}, new: {e.IpAddress})");
            
            row["IpAddress"] = e.IpAddress;
            // The cast to object lets ?? fall back to DBNull.Value when IPtoIPnumeric returns
            // null.
            row["IPnumeric"] = (object)IpTools.IPtoIPnumeric(e.IpAddress) ?? DBNull.Value;
            row["LocationID"] = scanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress);
        }
        else
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Debug, e, $"Init asset - IP address will not be updated (current: {existingIp}, new: {e.IpAddress})");
            // The location is still filled when empty, taken from the new address even though that
            // address is not stored.
            if (row["LocationID"] == null || row["LocationID"] is DBNull)
            {
                row["LocationID"] = scanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress);
            }
        }
    }

    /// <summary>
    /// The scan path trusts the address the WMI connection went over, so it can be stored without
    /// reading the adapter table.
    /// </summary>
    internal void SyncAssetIpFromScan(ScanningAsset e, IDbConnection connection)
        => SyncPrimaryIpFromNetworkTable(e, connection, trustReportedIp: true);

    /// <summary>
    /// Agent network data does not trust the reported address; the primary IP is always chosen from
    /// the adapter rows.
    /// </summary>
    public void SyncAssetIpFromAgentNetworkData(ScanningAsset e, IDbConnection connection)
        => SyncPrimaryIpFromNetworkTable(e, connection, trustReportedIp: false);

    /// <summary>
    /// Works the asset's primary IP out from the adapter rows in tblNetwork and stores it on tblAssets.
    /// <para>
    /// Adapter addresses are ordered by connection metric, then by adapter index; link-local and CGNAT
    /// addresses are skipped and the first remaining address is used.
    /// </para>
    /// </summary>
    /// <param name="e">The scanned asset. Its <see cref="ScanningAsset.AssetIdNumeric"/> identifies the asset row.</param>
    /// <param name="connection">An open database connection.</param>
    /// <param name="trustReportedIp">
    /// <c>true</c> when the address the scan connected over may be stored directly; the adapter table is then
    /// only read when the "NETWORK" section was refreshed by this scan.
    /// </param>
    private void SyncPrimaryIpFromNetworkTable(ScanningAsset e, IDbConnection connection, bool trustReportedIp)
    {
        // No asset row there yet: the rows have nothing to point at.
        if (e.AssetIdNumeric <= 0)
        {
            return;
        }

        // ScanDestination is set by CheckWMIAccessIP on a successful connection. A usable IPv4
        // there is stored directly and the adapter table is not read.
        if (trustReportedIp && IpTools.IsIPv4Address(e.ScanDestination) &&
            IpTools.IsLinkLocal(e.ScanDestination) == false && IpTools.IsCgnat(e.ScanDestination) == false)
        {
            TrySetAssetIp(e, e.ScanDestination, connection, trustReportedIp, "the address the connection succeeded over");
            return;
        }

        // With trustReportedIp false this check is skipped, so agent network data always reaches
        // the adapter query.
        if (trustReportedIp && e.SectionsRefreshedThisScan.Contains("NETWORK") == false)
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, "Primary IP not resolved from the adapter table: those rows were not refreshed by this scan, so the stored address is left alone.");
            return;
        }

        // The SQL order is by Index only; GetAdapterIpsByMetric re-sorts the rows by metric first.
        using var dataTable = database.ExecuteDataset(connection,
            "SELECT IPAddress, IPConnectionMetric, [Index] FROM tblNetwork " +
            "WHERE AssetID = @AssetID AND IPEnabled = 1 AND IPAddress IS NOT NULL AND IPAddress != '' " +
            "ORDER BY [Index]",
            database.NewDBParameter("@AssetID", e.AssetIdNumeric));

        if (dataTable.Rows.Count == 0)
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, "Primary IP not resolved from the adapter table: the asset has no enabled adapter rows with an address.");
            return;
        }

        // One adapter row can yield zero or several addresses, so an empty list is possible even
        // when rows exist.
        var adapterIps = GetAdapterIpsByMetric(dataTable);
        if (adapterIps.Count == 0)
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, $"Primary IP not resolved from the adapter table: none of the {dataTable.Rows.Count} adapter rows yielded an IPv4 address.");
            return;
        }

        var candidates = adapterIps
            .Where(candidateAddress => IpTools.IsLinkLocal(candidateAddress) == false && IpTools.IsCgnat(candidateAddress) == false)
            .ToList();

        if (candidates.Count == 0)
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, $"Primary IP not resolved from the adapter table: every candidate is a link-local or CGNAT address ({string.Join(", ", adapterIps)}).");
            return;
        }

        // On the trusted path, the scanned IP is kept if it matches any candidate, not only the
        // first, rather than being replaced by the top-priority one.
        if (trustReportedIp && string.IsNullOrWhiteSpace(e.IpAddress) == false && candidates.Contains(e.IpAddress))
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, $"Primary IP left as {e.IpAddress}: the scanned address is one of the asset's own adapters (priority: {string.Join(" > ", candidates)}).");
            return;
        }

        Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, "Primary IP selected from the adapter table by priority: " + string.Join(" > ", candidates));
        // candidates[0] is the address with the lowest connection metric, with ties broken by the
        // lowest adapter index.
        TrySetAssetIp(e, candidates[0], connection, trustReportedIp, "scanned network data");
    }

    /// <summary>
    /// Stores the asset's primary IP on the asset row, unless it is left alone for one of the reasons below.
    /// </summary>
    /// <returns>
    /// <c>true</c> when <c>tblAssets.IPAddress</c> is, or has just been made to be, <paramref name="candidateIp"/>;
    /// <c>false</c> when the row was left alone - a private address is not overridden by a public one
    /// without the OverridePrivateIpWithPublic setting - or the update did not go through.
    /// </returns>
    private bool TrySetAssetIp(ScanningAsset e, string candidateIp, IDbConnection connection, bool trustReportedIp, string source)
    {
        // Read fresh from the database rather than from e.IpAddress. A NULL column becomes an
        // empty string, and this value is also passed to StoreAssetIp as the address expected to
        // still be stored.
        var existingIp = database.ExecuteScalar(connection, "SELECT IPAddress FROM tblAssets WHERE AssetID = @AssetID",
            database.NewDBParameter("@AssetID", e.AssetIdNumeric)) as string ?? string.Empty;

        // Nothing is written here. On the untrusted path, the in-memory address is aligned with
        // the stored one; on the trusted path, e.IpAddress is left as scanned.
        if (candidateIp == existingIp)
        {
            if (trustReportedIp == false)
            {
                e.IpAddress = candidateIp;
            }

            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e, $"Sync from {source} - the stored address is already {candidateIp}, nothing to change.");
            return true;
        }

        // The same rule as UpdateAssetIpInRow: a public address is not replacing a private one unless asked to.
        var doOverridePublicIp = (ConfigurationManager.AppSettings["OverridePrivateIpWithPublic"] ?? string.Empty) == "1";
        if (doOverridePublicIp == false &&
            string.IsNullOrWhiteSpace(existingIp) == false &&
            IpTools.IsPrivateIp(existingIp) &&
            IpTools.IsPublicIp(candidateIp))
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e,
                $"Sync from {source} - IP address will not be updated because the stored address is " +
                $"private and the resolved one is public (current: {existingIp}, new: {candidateIp}). " +
                "Set OverridePrivateIpWithPublic to 1 to allow this replacement.");
            return false;
        }

        Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e,
            $"Syncing tblAssets.IPAddress from {source} (was: {existingIp}, now: {candidateIp}, " +
            $"reported address trusted: {trustReportedIp})");

        // Guarded on what was read above: whatever else just changed the address - another scan on the same
        // asset, a merge - wins, and this one does not stomp it (OTS-254).
        var result = AssetIpUpdater.StoreAssetIp(database, connection, e.AssetIdNumeric, existingIp, candidateIp, scanConfig.TsysIPLocations.GetLocationIdForIp(candidateIp));
        // On Superseded or a failed statement, e.IpAddress keeps its old value and false is
        // returned.
        if (result != AssetIpUpdater.IpStoreResult.Updated)
        {
            Logger.LogSection(LogSection.ScanThread, LogLevel.Info, e,
                result == AssetIpUpdater.IpStoreResult.Superseded
                    ? $"Sync from {source} did not store {candidateIp}: something else changed the address from {existingIp} during this scan."
                    : $"Sync from {source} did not store {candidateIp}: the update statement failed. Keeping {existingIp}.");

            return false;
        }

        // The in-memory asset takes the new address only after the database update is confirmed.
        e.IpAddress = candidateIp;

        return true;
    }

    /// <summary>
    /// Sorts the rows by metric and then by index, with database nulls last. For example, rows
    /// (metric 25, index 3), (null, index 1) and (10, index 7) give the order index 7, index 3,
    /// index 1. LINQ OrderBy is stable, so full ties keep the table order.
    /// </summary>
    private static List<string> GetAdapterIpsByMetric(DataTable adaptersData)
        => adaptersData
            .AsEnumerable()
            .OrderBy(row => GetDecimalOrDefault(row, "IPConnectionMetric"))
            .ThenBy(row => GetDecimalOrDefault(row, DbTableColumns.TableNetwork_Index))
            .SelectMany(IpAddressesLoggedOnUtils.GetAdapterIpAddressesInPriorityOrder)
            .ToList();

    private static decimal GetDecimalOrDefault(DataRow row, string columnName)
    {
        var item = row[columnName];
        // decimal.MaxValue puts rows with a NULL value after every real value; Convert.ToDecimal
        // accepts any numeric column type.
        return item is DBNull ? decimal.MaxValue : Convert.ToDecimal(item);
    }
    
    /// <summary>
    /// For a customized remote scan, the row's existing flags are replaced: AssetRadar alone if the
    /// asset reports AssetRadar or Unknown, otherwise the asset's flags plus AssetRadar. For other
    /// scans, AgentScan is added to the asset's flags and then ORed with the row's stored flags, so
    /// flags only accumulate before MergeScannedBy runs.
    /// </summary>
    private void SetScannedByInRow(ScanningAsset e, DataRow row)
    {
        if (e.ScanMethod == ScanMethod.CustomizedRemoteScan)
        {
            row["ScannedBy"] = (e.ScannedBy == ScannedBy.AssetRadar || e.ScannedBy == ScannedBy.Unknown) 
                ? ScannedBy.AssetRadar 
                : e.ScannedBy | ScannedBy.AssetRadar;

            row["LastAssetRadarScan"] = e.LoggedOn;
        }
        else
        {
            var currentScannedBy = Utils.FixDbNullInt(row["ScannedBy"]);

            if ((e.ScannedBy & ScannedBy.AgentScan) != ScannedBy.AgentScan)
            {
                e.ScannedBy |= ScannedBy.AgentScan;
            }
            
            row["ScannedBy"] = (ScannedBy)currentScannedBy | e.ScannedBy;
            MergeScannedBy(e, row);
        }
    }

    /// <summary>
    /// The OR happens in SQL, so flags already stored are kept. The AgentScan value is written into
    /// the text as an integer and only AssetID is a parameter. Errors are logged, not thrown.
    /// </summary>
    public void WriteScannedBy(IScanningAsset e, IDbConnection connection)
    {
        using var command = database.NewDbCommand($"update tblAssets set ScannedBy = ScannedBy | {(int)ScannedBy.AgentScan} where AssetID=@AssetID", connection);
        database.AddParameterWithValue(command, "@AssetID", e.AssetIdNumeric);

        try
        {
            database.OpenConn(connection);
            command.ExecuteNonQuery();
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing scanned by");
        }
    }

    public void WriteLastSeen(IScanningAsset e, IDbConnection connection)
    {
        // Set before the write is attempted, so it stays true even if the update below fails.
        e.ScanSuccessful = true;
        using var command = database.NewDbCommand("update tblAssets set lastseen=@lastseen where AssetID=@AssetID", connection);
        database.AddParameterWithValue(command, "@lastseen", e.LoggedOn);
        database.AddParameterWithValue(command, "@AssetID", e.AssetIdNumeric);

        try
        {
            database.OpenConn(connection);
            command.ExecuteNonQuery();
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing last seen");
        }
    }

    /// <summary>
    /// Uses the scan's LoggedOn time as the performance-scan timestamp; failures are logged at
    /// debug level and swallowed.
    /// </summary>
    public void WriteLastPerformanceScan(IScanningAsset e, IDbConnection connection)
    {
        using var command = database.NewDbCommand("update tblAssets set LastPerformanceScan=@LastPerformanceScan where AssetID=@AssetID", connection);

        database.AddParameterWithValue(command, "@LastPerformanceScan", e.LoggedOn);
        database.AddParameterWithValue(command, "@AssetID", e.AssetIdNumeric);

        try
        {
            database.OpenConn(connection);
            command.ExecuteNonQuery();
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing last performance scan");
        }
    }
   
    public void InsertCompCustomTable(IScanningAsset e, IDbConnection connection)
    {
        // Both inserts are guarded by NOT IN checks, so repeated calls add nothing once rows
        // exist, and nothing is inserted when the asset row is missing.
        database.ExecuteNonQuery(connection,
            "INSERT INTO tblAssetCustom (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblAssetCustom)",
            database.NewDBParameter("@AssetID", e.AssetIdNumeric));

        // The guard looks only for a link to AssetGroupID 0; links to other groups do not stop
        // this insert.
        database.ExecuteNonQuery(connection,
            "INSERT INTO tblassetgrouplink (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblassetgrouplink where AssetGroupID=0)",
            database.NewDBParameter("@AssetID", e.AssetIdNumeric));
    }

    /// <summary>
    /// Returns true only when a row with this AssetUnique exists and its OScode is not NULL.
    /// AssetID is copied onto the asset whenever a row is found, even when false is returned.
    /// DataTable column lookup ignores case, so "assetid" matches AssetID.
    /// </summary>
    public bool IsAssetValidForEventLogOnly(IScanningAsset e, IDbConnection connection)
    {
        using var dataTable = database.ExecuteDataset(connection, "select AssetID, OScode from tblAssets where AssetUnique = @AssetUnique",  database.NewDBParameter("@AssetUnique", e.AssetUnique));
        if (dataTable.Rows.Count <= 0)
        {
            return false;
        }

        e.AssetID = dataTable.Rows[0]["assetid"].ToString();
        return dataTable.Rows[0]["oscode"] != DBNull.Value;
    }

    /// <summary>
    /// Works only for assets already stored. Otherwise a security-scanning error is logged to the
    /// database and false is returned.
    /// </summary>
    public bool GetComputernameForLsTrigger(IScanningAsset e, IDbConnection connection)
    {
        var query = "select AssetID,fqdn from tblAssets where AssetUnique = @AssetUnique";
        
        using var dataTable = database.ExecuteDataset(connection, query, database.NewDBParameter("@AssetUnique", e.AssetUnique));
        if (dataTable.Rows.Count == 0)
        {
            DbLogging.LogToDB(ScanningErrorType.SecurityScanning, e.AssetUnique + ": Lstrigger only works for computers that are already in the database", scanConfig.ThisServer);
            return false;
        }

        e.AssetID = dataTable.Rows[0]["AssetID"].ToString();
        // Only an exact empty string is filled from the stored fqdn; a null FQDN is left as it is.
        if (e.FQDN == string.Empty)
        {
            e.FQDN = dataTable.Rows[0]["fqdn"].ToString();
        }

        return true;
    }

    /// <summary>
    /// Stamps lasttried with the scan's LoggedOn time; failures are logged at debug level and not
    /// rethrown.
    /// </summary>
    public void WriteLastTried(IScanningAsset e, IDbConnection connection)
    {
        try
        {
            database.ExecuteNonQuery(connection, "update tblAssets set lasttried=@lasttried where AssetID = @AssetID", 
                database.NewDBParameter("@AssetID", e.AssetIdNumeric),
                database.NewDBParameter("@lasttried", e.LoggedOn));
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing last tried");
        }
    }

    public void WriteLastTriedForLsTrigger(IScanningAsset e, IDbConnection connection)
    {
        // Only for LS Trigger, since it comes before db is opened and network values are initialized
        try
        {
            // Other scan methods write nothing here. Both columns get the same LoggedOn value.
            if (e.ScanMethod == ScanMethod.LsTrigger)
            {
                database.OpenConn(connection);
                database.ExecuteNonQuery(connection, "update tblAssets set lasttried=@lasttried,Lasttriggered=@lasttriggered where AssetID = @AssetID", 
                    database.NewDBParameter("@AssetID", e.AssetIdNumeric), 
                    database.NewDBParameter("@lasttried", e.LoggedOn),
                    database.NewDBParameter("@lasttriggered", e.LoggedOn));
            }
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error writing last tried for ls trigger");
        }
    }

    /// <summary>
    /// Tries each local credential in order against \\&lt;ip&gt;\root\cimv2. It stops at the first
    /// one that connects and passes evaluationResultDelegate, after a COMException, or when
    /// RecordWmiAccessAttempt moves the index past the last credential. Returns whether the final
    /// attempt succeeded, and sets ScanDestination to the IP on connect.
    /// </summary>
    public bool CheckWMIAccessIP(IScanningAsset e, Func<IScanningAsset, bool> evaluationResultDelegate)
    {
        var evaluationSucceeded = false;
        var hasWmiConnected = false;
        ICredential credential;
        var credentialsUsed = new List<ICredential>();

        var index = 0;
        var noAccess = false;

        try
        {
            var credentials = e.Credentials.Get(CredentialFamily.Local);
            
            // With no local credentials, the problem is logged to the database and false is
            // returned without any connection attempt.
            if (credentials.Count <= 0)
            {
                DbLogging.LogToDB(ScanningErrorType.IpScanning, "ipscanning: No windows Credentials defined for " + e.AssetUnique, scanConfig.ThisServer);
                return hasWmiConnected;
            }

            var wmiInfo = e.WmiInfo;
            var connectionOptions = new ConnectionOptions();
            // One ConnectionOptions object is shared by every attempt; only the username and
            // password are overwritten per credential.
            connectionOptions.Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute();

            wmiInfo.Options = connectionOptions;

            while (evaluationSucceeded == false && credentials.Count != index && noAccess == false)
            {
                credential = credentials[index];
                e.WmiInfo.Options.Username = credential.Username;
                e.WmiInfo.Options.SecurePassword = credential.Password;

                try
                {
                    e.WmiInfo.OmsWMI = new ManagementScope("\\\\" + e.IpAddress + "\\root\\cimv2",
                        e.WmiInfo.Options);
                    e.WmiInfo.OmsWMI.Connect();
                    evaluationSucceeded = true;
                    e.ScanDestination = e.IpAddress;
                }
                catch (COMException exception)
                {
                    // A COM error ends the loop after this attempt. Other errors go to
                    // GetWMIErrorMessageCode, whose result decides whether to stop.
                    noAccess = true;
                    RecordComError(e, exception);
                }
                catch (Exception exception)
                {
                    noAccess = GetWMIErrorMessageCode(e, exception, credentialsUsed, credential, noAccess);
                }

                if (evaluationSucceeded)
                {
                    // A connection the delegate rejects counts as a failed attempt, so the next
                    // credential is tried unless noAccess is set.
                    evaluationSucceeded = evaluationResultDelegate(e);
                }

                if (evaluationSucceeded)
                {
                    FillComputerSystemInfo(e, evaluationResultDelegate);
                }
                else
                {
                    index = RecordWmiAccessAttempt(e, index, credentials, noAccess, credentialsUsed);
                }

                // If FillComputerSystemInfo throws, this line is not reached for that attempt, so
                // the value stays false from earlier attempts.
                hasWmiConnected = evaluationSucceeded;
            }
        }
        catch (AssetDnsMismatchException)
        {
            e.WmiInfo?.Dispose();
            return false;
        }
        catch (Exception exception)
        {
            // Other errors are logged and the method falls through, returning hasWmiConnected as
            // it stood.
            Logger.Info(exception, "Error updating or inserting last scan - CheckWMIAccessIP");
        }

        return hasWmiConnected;
    }
}
