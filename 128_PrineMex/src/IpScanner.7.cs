/*
 * Writes an asset's network scan results to database tables: generic per-asset rows, SNMP
 * interface and connected-device rows, printer toners, vCenter or ESXi data and MAC addresses. It
 * also queues addresses it finds for later scanning. For each SNMP interface, SaveInterfaceRows
 * adds an interface row and may queue the interface's subnet. It then chooses a
 * ConnectedDeviceKind with GetConnectedDeviceKind and hands it to DispatchConnectedDeviceSave,
 * which adds online rows, copies stored rows as offline, or only logs the stored rows it leaves
 * out. RemoveMovedConnectedDevices separately drops offline rows for a MAC that is online on
 * another interface. Most save errors are logged rather than rethrown, and a shared lookup
 * dictionary plus per-host locks serialize access to state shared between scans.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using System.Net;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using InterfaceInfo = PrineMex.Utilities.BaseClasses.InterfaceInfo;
using Miletra.FeatureToggles;
using PrineMex.Jobs;
using PrineMex.DeviceDiscovery;

internal sealed partial class IpScanner : IIpScan
{
    /// <summary>
    /// How the connected devices of an interface are saved.
    /// </summary>
    internal enum ConnectedDeviceKind
    {
        /// <summary>
        /// No stored row of the interface is copied into the new connected-device table, so none
        /// are carried over.
        /// </summary>
        VacateExisting = 0,
        /// <summary>
        /// Online rows are built from the MACs found on the interface in this scan.
        /// </summary>
        HandleNew = 1,
        /// <summary>
        /// The interface's stored rows are copied into the new table and marked offline.
        /// </summary>
        PreserveTrailing = 2
    }

    /// <summary>
    /// The kind of virtualization host data collected for an asset.
    /// </summary>
    internal enum VirtualizationHostKind
    {
        /// <summary>
        /// Neither a vCenter nor an ESXi object is set on the asset, so nothing is saved.
        /// </summary>
        None = 0,
        /// <summary>
        /// Chosen when VCenter is set, even if Esxi is also set.
        /// </summary>
        VCenter = 1,
        Esxi = 2
    }

    /// <summary>
    /// Synchronizes one per-asset table with the supplied items. It reads the asset's stored rows
    /// and builds a changes table with the same schema, one row per item, filled by
    /// rowSetterAction. With no stored rows it bulk-inserts; otherwise it upserts keyed by
    /// extraFields and writes back under the name "Save" plus the table name. Columns set by
    /// rowSetterAction must exist in the table. Errors are logged at Info and not rethrown.
    /// </summary>
    private static void SaveAssetRows<T>(ScanningAsset scanningAsset, IDbConnection dbCon, DateTime scanningAssetLocalTime, IList<T>? suppliedList,
        string sqlTablename,
        string[] extraFields, Action<T, DataRow> rowSetterAction)
    {
        // A null list leaves the table untouched, but an empty non-null list still goes on to the
        // insert or upsert step.
        if (suppliedList == null)
            return;
        try
        {
            using var dataAdapter = DB.Instance.NewDbDataAdapter();
            using var dcSelect = DB.Instance.NewDbCommand("SELECT * FROM " + sqlTablename + " WHERE AssetID=@AssetID", dbCon);
            dataAdapter.SelectCommand = dcSelect;
            DB.Instance.AddParameterWithValue(dataAdapter.SelectCommand, "@AssetID", scanningAsset.AssetIdNumeric);
            using var dt = new DataTable();
            dataAdapter.Fill(dt);
            // Clone copies only the schema, so the changes table starts empty but has the stored
            // column layout.
            using var changesDataTable = dt.Clone();
            foreach (var interfaceInfo in suppliedList)
            {
                var dbRow = changesDataTable.NewRow();
                dbRow["AssetID"] = scanningAsset.AssetIdNumeric;
                rowSetterAction(interfaceInfo, dbRow);
                // Lastchanged is set after rowSetterAction runs, so the setter cannot override it.
                dbRow["Lastchanged"] = scanningAssetLocalTime;
                changesDataTable.Rows.Add(dbRow);
            }
            // An asset with no stored rows needs no comparison, so every new row is inserted
            // directly.
            if (dt.Rows.Count == 0) {
                DB.Instance.BulkInsert(dbCon, changesDataTable, sqlTablename);
            }
            else
            {
                DatasetSynchronizer.UpsertRows(dt, changesDataTable, extraFields, null);
                DataTableUpdater.UpdateTable(dataAdapter, "Save" + sqlTablename, dt, dbCon, false, null);
            }
        }
        catch (Exception oException)
        {
            Logger.Info(scanningAsset, oException, "Error saving " + sqlTablename + " data");
        }
    }

    /// <summary>
    /// Queues Cisco wireless client IP addresses discovered on this asset for ARP lookup.
    /// </summary>
    private static void QueueCiscoWirelessClients(ScanningAsset scan)
    {
        // Nothing is queued unless connected-device discovery is enabled.
        if (!FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
            return;

        if (scan.CiscoWirelessClients == null || scan.CiscoWirelessClients.Count == 0)
            return;

        // Clients without an IP address are dropped. The MAC is normalized and the access point
        // name is used as the interface name.
        var entries = scan.CiscoWirelessClients
            .Where(o => !string.IsNullOrWhiteSpace(o.IpAddress))
            .Select(o => new ArpTableEntry
            {
                IpAddress = o.IpAddress,
                MacAddress = ConnectedDeviceHelper.NormalizeMacAddress(o.ClientMacAddress),
                InterfaceName = o.ApName,
                Source = DeviceDiscoverySource.WirelessController
            })
            .ToList();

        // Every client lacked an IP address, so there is nothing to queue.
        if (entries.Count == 0)
            return;

        Logger.LogSection(LogSection.Default, LogLevel.Debug, scan,
            $"Queueing {entries.Count} Cisco wireless client IPs for ARP processing");
        DeviceDiscoveryProcessingJob.QueueEntries(entries);
    }

    /// <summary>
    /// Removes offline connected-device rows (Online=0) for a MAC that is online on
    /// another interface in this gather, because the device has moved there.
    /// </summary>
    internal static void RemoveMovedConnectedDevices(ScanningAsset scan, DataTable connectedDevicesData)
    {
        // Groups rows by asset id and the upper-cased normalized MAC. Rows whose MAC normalizes to
        // blank are left out of the grouping, so they are never removed here.
        var structurallyReturned = connectedDevicesData.Rows
            .Cast<DataRow>()
            .Select(row => (Row: row,
                Mac: ConnectedDeviceHelper.NormalizeMacAddress(row["AssetMacaddress"].ToString())))
            .Where(x => !string.IsNullOrWhiteSpace(x.Mac))
            .ToLookup(x => (AssetId: MyConvert.ToInt(x.Row["Assetid"]), Mac: x.Mac.ToUpperInvariant()), x => x.Row);

        var toRemove = new List<DataRow>();
        var removedDistinctMacs = 0;
        foreach (var macOnPortGroup in structurallyReturned)
        {
            // Collects the IfIndex values where this MAC is online in the current data.
            var returnedOnlyHere = macOnPortGroup
                .Where(o => Utils.FixDbNull<bool>(o["Online"]))
                .Select(o => MyConvert.ToInt(o["IfIndex"]))
                .ToHashSet();
            // A MAC with no online row has not moved, so all of its offline rows stay.
            if (returnedOnlyHere.Count == 0)
                continue;

            // Only offline rows on other interfaces go. For example, if a MAC is online on IfIndex
            // 5 and has offline rows on 3 and 5, only the row on 3 is removed.
            var toRemoveGroup = macOnPortGroup
                .Where(o => !Utils.FixDbNull<bool>(o["Online"]) && !returnedOnlyHere.Contains(Utils.FixDbNull<int>(o["IfIndex"])))
                .ToList();
            if (toRemoveGroup.Count == 0)
                continue;

            // Counts MACs rather than rows, for the log message.
            removedDistinctMacs++;
            toRemove.AddRange(toRemoveGroup);
        }

        if (toRemove.Count > 0)
        {
            Logger.LogSection(LogSection.Default, LogLevel.Warning, scan,
                $"Removing {toRemove.Count} connected-device row(s) due to movement across {removedDistinctMacs} distinct MAC(s)");
        }

        // Rows are removed only after every group has been examined.
        foreach (DataRow row in toRemove)
            connectedDevicesData.Rows.Remove(row);
    }

    /// <summary>
    /// Builds the interface and connected-device rows for an SNMP-scanned device.
    /// </summary>
    internal static void SaveInterfaceRows(ScanningAsset scan, IDateTimeService dateTimeService, AsServer asServer,
        DataTable ipInterfacesData, DataTable connectedDevicesData, DataTable ipInterfaceIpsData, IDbConnection dbCon,
        IDbContext dbContext)
    {
        // Learn which MACs are only indirectly connected before the interfaces are classified.
        try
        {
            // Failures here are logged and the interfaces are still saved, only without
            // suppression.
            GetSnmpInterfaceManager().SuppressIndirectlyConnectedDevices(scan.SnmpInterfaceInfo, asServer, dbContext);
        }
        catch (Exception suppressionException)
        {
            Logger.LogSection(LogSection.Default, LogLevel.Warning, scan, $"Failed to resolve indirectly-connected devices; continuing without suppression: {suppressionException}");
        }

        foreach (var interfaceInfo in scan.SnmpInterfaceInfo)
        {
            var dbInterfaceRow = ipInterfacesData.NewRow();
            dbInterfaceRow["Assetid"] = scan.AssetID;
            dbInterfaceRow["IfIndex"] = ToDbValue(interfaceInfo.Index);

            // The uplink flag is computed once and used both for the stored column and for
            // choosing the connected-device kind.
            var uplink = GetSnmpInterfaceManager().IsUplink(interfaceInfo, asServer);
            dbInterfaceRow["Uplink"] = uplink;
            dbInterfaceRow["IfDescription"] = MyStrings.Left(interfaceInfo.Descr, 255);
            dbInterfaceRow["IfType"] = ToDbValue(interfaceInfo.Type);
            dbInterfaceRow["IfMTU"] = ToDbValue(interfaceInfo.MTU);
            var theSpeed = interfaceInfo.Speed;
            // IF-MIB ifHighSpeed is in Mbps, so appending six zeros gives bits per second as text;
            // for example "1000" becomes "1000000000". A blank or "0" HighSpeed keeps Speed.
            if (!string.IsNullOrWhiteSpace(interfaceInfo.HighSpeed) && interfaceInfo.HighSpeed != "0")
                theSpeed = interfaceInfo.HighSpeed + "000000";

            dbInterfaceRow["IfSpeed"] = ToDbValue(theSpeed);
            dbInterfaceRow["IfIPAddress"] = MyStrings.Left(interfaceInfo.IpAddress, 100);
            dbInterfaceRow["IfMask"] = MyStrings.Left(interfaceInfo.Mask, 100);
            dbInterfaceRow["IfName"] = MyStrings.Left(interfaceInfo.Name, 255);
            dbInterfaceRow["IfAlias"] = MyStrings.Left(interfaceInfo.Alias, 255);
            dbInterfaceRow["Vlan"] = MyStrings.Left(string.Join(";", interfaceInfo.vlans), 2048);
            dbInterfaceRow["DefaultGateway"] = MyStrings.Left(interfaceInfo.DefaultGateway, 50);
            // Truncation happens before spaces in the physical address are turned into colons.
            dbInterfaceRow["IfMacaddress"] = MyStrings.Left(interfaceInfo.PhysAddress, 50).Replace(' ', ':');
            dbInterfaceRow["IfAdminstatus"] = ToDbValue(interfaceInfo.AdminStatus);
            dbInterfaceRow["IfOperstatus"] = ToDbValue(interfaceInfo.OperStatus);
            ipInterfacesData.Rows.Add(dbInterfaceRow);

            if (interfaceInfo.Type != "24") // Loopback
                AddSwitchRangeToScanQueue(scan, interfaceInfo.IpAddress, interfaceInfo.Mask, dbCon);

            // This must come after the interface row is added; the chosen kind decides what
            // happens to the interface's connected devices.
            var connectedDeviceKind = GetConnectedDeviceKind(interfaceInfo, uplink);
            DispatchConnectedDeviceSave(connectedDeviceKind, scan, dateTimeService, connectedDevicesData, ipInterfaceIpsData,
                interfaceInfo, dbCon);
        }
    }

    /// <summary>
    /// Dispatches the resolved <see cref="ConnectedDeviceKind"/> to the matching method.
    /// </summary>
    internal static void DispatchConnectedDeviceSave(ConnectedDeviceKind disposition, ScanningAsset scan, IDateTimeService dateTimeService,
        DataTable connectedDevicesData, DataTable ipInterfaceIpsData, InterfaceInfo interfaceInfo, IDbConnection dbCon)
    {
        // A value with no matching case adds and logs nothing.
        switch (disposition)
        {
            case ConnectedDeviceKind.HandleNew:
                SaveConnectedDeviceRows(scan, dateTimeService, connectedDevicesData, interfaceInfo, dbCon);
                break;
            case ConnectedDeviceKind.VacateExisting:
                LogDeletedConnectedDeviceRows(ipInterfaceIpsData, interfaceInfo, scan);
                break;
            case ConnectedDeviceKind.PreserveTrailing:
                PreserveIndirectlyConnectedRows(connectedDevicesData, ipInterfaceIpsData, interfaceInfo);
                break;
        }
    }

    /// <summary>
    /// Logs how many stored connected-device rows of the interface are not carried over
    /// and will therefore be removed.
    /// </summary>
    private static void LogDeletedConnectedDeviceRows(DataTable? ipInterfaceIpsData,
        InterfaceInfo interfaceInfo, ScanningAsset? scan)
    {
        // Nothing is logged unless the interface's connected devices were filtered. Either way,
        // stored rows of the interface are not copied into the new table.
        if (!interfaceInfo.ConnectedDevicesFiltered || ipInterfaceIpsData == null)
            return;

        var deletedRows = 0;
        foreach (DataRow row in ipInterfaceIpsData.Rows)
        {
            // IfIndex is compared as text with the interface's Index string.
            if (row["IfIndex"].ToString() == interfaceInfo.Index)
                deletedRows += 1;
        }

        if (deletedRows == 0)
            return;

        Logger.LogSection(LogSection.Default, LogLevel.Warning,
            $"Deleting {deletedRows} stored connected-device row(s) for asset {scan?.AssetID} interface {interfaceInfo.Index} ('{interfaceInfo.Name}'): the ARP table proved every MAC on it was routed, not connected");
    }

    /// <summary>
    /// Resolves the <see cref="ConnectedDeviceKind"/> for one SNMP interface. Uplinks
    /// take precedence over everything and never keep connected devices.
    /// </summary>
    internal static ConnectedDeviceKind GetConnectedDeviceKind(InterfaceInfo interfaceInfo, bool uplink)
    {
        // An uplink gets VacateExisting even when MACs were found on it.
        if (uplink)
            return ConnectedDeviceKind.VacateExisting;

        // A null MAC list counts as zero.
        var macCount = interfaceInfo.connectedDevices?.Count ?? 0;
        if (macCount > 0)
            return ConnectedDeviceKind.HandleNew;

        // With no MACs and no filtering, the stored rows are kept as offline. With no MACs but
        // with filtering, they are dropped.
        if (!interfaceInfo.ConnectedDevicesFiltered)
            return ConnectedDeviceKind.PreserveTrailing;

        return ConnectedDeviceKind.VacateExisting;
    }

    /// <summary>
    /// Copies the interface's stored connected-device rows into the new rows with
    /// Online = 0, so they are kept as offline devices.
    /// </summary>
    private static void PreserveIndirectlyConnectedRows(DataTable connectedDevicesData, DataTable ipInterfaceIpsData,
        InterfaceInfo interfaceInfo)
    {
        var preservedIndirectRows = 0;
        foreach (DataRow row in ipInterfaceIpsData.Rows)
        {
            if (row["IfIndex"].ToString() != interfaceInfo.Index)
                continue;

            var preservedRow = connectedDevicesData.NewRow();
            // Values are assigned by position, so the stored table and the new table are expected
            // to share their column order.
            preservedRow.ItemArray = row.ItemArray;
            // Online is overwritten after the copy, so every preserved row is offline whatever it
            // stored.
            preservedRow["Online"] = 0;
            connectedDevicesData.Rows.Add(preservedRow);
            var indirect = preservedRow["IndirectlyConnected"];
            // DBNull or any non-bool value is not counted as indirect.
            if (indirect is bool && (bool)indirect)
                preservedIndirectRows += 1;
        }

        if (preservedIndirectRows > 0)
        {
            Logger.LogSection(LogSection.Default, LogLevel.Debug,
                $"Preserved {preservedIndirectRows} indirectly-connected stored row(s) as offline for asset " +
                $"interface {interfaceInfo.Index} ('{interfaceInfo.Name}')");
        }
    }

    /// <summary>
    /// Adds an online row for every connected device MAC and optionally queues the
    /// connected device's IP address for scanning.
    /// </summary>
    private static void SaveConnectedDeviceRows(ScanningAsset scanningAsset, IDateTimeService dateTimeService,
        DataTable connectedDevicesDataTable, InterfaceInfo interfaceInfo, IDbConnection dbCon)
    {
        // The list is non-null here because HandleNew is only chosen when it holds at least one
        // MAC.
        foreach (var macAddress in interfaceInfo.connectedDevices!)
        {
            if (string.IsNullOrWhiteSpace(macAddress))
                continue;

            var dbRow = connectedDevicesDataTable.NewRow();
            dbRow["Assetid"] = scanningAsset.AssetID;
            dbRow["IfIndex"] = ToDbValue(interfaceInfo.Index);
            // Spaces in the MAC are stored as colons, but the suppression check below uses the
            // unmodified string.
            dbRow["AssetMacaddress"] = macAddress.Replace(' ', ':');
            dbRow["Online"] = 1;
            // LastSeen comes from the date-time service's database time.
            dbRow["LastSeen"] = dateTimeService.GetDatabaseDateTime();
            dbRow["IndirectlyConnected"] = interfaceInfo.SuppressedConnectedDevices.Contains(macAddress);
            connectedDevicesDataTable.Rows.Add(dbRow);

            // With the default of 1 the queueing step is skipped; another value must be configured
            // to enable it.
            if (ConfigurationReader.GetIntSetting("DoNotAddSwitchInterfaceIps", 1) == 1)
                continue;

            // Adding the ip address of the connected device to the scanqueue so other service does a full scan later on
            try
            {
                var mac = dbRow["AssetMacaddress"].ToString();
                // The IP is looked up from the MAC; without a match this MAC is skipped.
                var ipAddress = IPInfo.GetIpAddress(mac);
                if (string.IsNullOrEmpty(ipAddress))
                    continue;

                // A new context is created for each MAC that reaches this point.
                using var dbContext = dbContextFactory.Create(dbCon);
                // A range from the address to itself checks whether any asset already has this IP;
                // only unknown addresses are queued.
                if (!assetRepository.GetIpAddressOfAssetsWithinIpRange(ipAddress, ipAddress, dbContext).Any())
                {
                    systemScanQueueRepository.AddAndSave(new SystemScanQueue
                    {
                        Type = ScanQueueType.ScanIp,
                        ScanTarget = ipAddress,
                        ServerName = ServiceStart.ScanConfig.ThisServer
                    }, dbContext);
                }
            }
            catch (Exception oException)
            {
                // An error for one MAC is logged and the remaining MACs are still processed.
                Logger.Info(scanningAsset, oException);
            }
        }
    }

    /// <summary>
    /// Queues every address of the interface's subnet that is not yet known or queued.
    /// </summary>
    private static void AddSwitchRangeToScanQueue(ScanningAsset scan, string ipAddress, string mask, IDbConnection dbCon)
    {
        // With the default of 1, subnets are never queued; another value must be configured to
        // enable it.
        if (ConfigurationReader.GetIntSetting("DoNotAddSwitchRanges", 1) == 1)
            return;

        if (string.IsNullOrEmpty(ipAddress) || string.IsNullOrEmpty(mask))
            return;

        // Addresses starting with "127" are skipped by a text prefix check.
        if (ipAddress.StartsWith("127", StringComparison.CurrentCultureIgnoreCase))
            return;

        if (!IPAddress.TryParse(ipAddress, out var address) || !IPAddress.TryParse(mask, out var subnetMask))
            return;

        try
        {
            var networkAddress = IPAddressExtensions.GetNetworkAddress(address, subnetMask);
            var broadcastAddress = IPAddressExtensions.GetBroadcastAddress(address, subnetMask);
            using var dbContext = dbContextFactory.Create(dbCon);
            // Addresses already belonging to assets in the range are collected and passed into the
            // range listing.
            var knownIpAddresses = assetRepository.GetIpAddressOfAssetsWithinIpRange(networkAddress, broadcastAddress, dbContext).ToHashSet();
            var rangeIpAddresses = IPAddressExtensions.GetAllIpAddressesInRange(networkAddress, broadcastAddress, 255, knownIpAddresses);
            // Targets already in the scan queue or in the scanning status are skipped, compared
            // case-insensitively.
            var queuedTargets = systemScanQueueRepository.GetAllAsNoTracking(dbContext)
                .Select(queueItem => queueItem.ScanTarget)
                .ToHashSet(StringComparer.CurrentCultureIgnoreCase);
            var scanningQueueTargets = scanningQueueStatusRepository.GetAllAsNoTracking(dbContext)
                .Select(record => record.Target)
                .ToHashSet(StringComparer.CurrentCultureIgnoreCase);
            queuedTargets.UnionWith(scanningQueueTargets);
            // The scanned asset's own address is never queued again.
            queuedTargets.Add(scan.IpAddress);

            var newQueueItems = new List<SystemScanQueue>();
            foreach (var rangeIpAddress in rangeIpAddresses)
                QueueSwitchRangeIfDue(rangeIpAddress, queuedTargets, newQueueItems);

            // All new items are saved in one call, and only if there are any.
            if (newQueueItems.Any())
                systemScanQueueRepository.AddRangeAndSave(newQueueItems, dbContext);
        }
        catch (Exception oException)
        {
            Logger.Info(scan, oException);
        }
    }

    /// <summary>
    /// Adds a scan queue item for the address unless it is skipped or was looked up in the last 15 minutes.
    /// </summary>
    private static void QueueSwitchRangeIfDue(string ipAddress, IReadOnlySet<string> skippedTargets, ICollection<SystemScanQueue> queueItems)
    {
        // Skipped targets return before the lock is taken.
        if (skippedTargets.Contains(ipAddress))
            return;

        // The lookup dictionary is shared between scans, so reads and writes happen under this
        // lock.
        lock (ServiceStart.ScanConfig.LockSwitchRangeLookups)
        {
            if (ServiceStart.ScanConfig.SwitchRangeLookups.TryGetValue(ipAddress, out var lastLookup))
            {
                // For example, with a lookup at 10:00, a request at 10:10 returns; one at 10:16
                // refreshes the time and queues the address. Local DateTime.Now is used.
                if (lastLookup.AddMinutes(15) > DateTime.Now)
                    return;

                ServiceStart.ScanConfig.SwitchRangeLookups[ipAddress] = DateTime.Now;
            }
            else
            {
                ServiceStart.ScanConfig.SwitchRangeLookups.Add(ipAddress, DateTime.Now);
            }
        }

        queueItems.Add(new SystemScanQueue
        {
            Type = ScanQueueType.ScanIp,
            ScanTarget = ipAddress,
            ServerName = ServiceStart.ScanConfig.ThisServer
        });
    }

    internal static VirtualizationHostKind GetVirtualizationHostKind(IScanningAsset scanningAsset)
    {
        if (scanningAsset.VCenter != null)
            return VirtualizationHostKind.VCenter;

        if (scanningAsset.Esxi != null)
            return VirtualizationHostKind.Esxi;

        return VirtualizationHostKind.None;
    }

    private static void SaveVirtualizationData(ScanningAsset scanningAsset, IDbConnection dbCon)
    {
        // The callback chooses the saver by kind: the vCenter saver for VCenter and the ESXi saver
        // otherwise.
        SaveVirtualizationData(scanningAsset, kind => kind == VirtualizationHostKind.VCenter
            ? SaveVCenterInfo(scanningAsset, dbCon)
            : SaveEsxiInfo(scanningAsset, dbCon));
    }

    /// <summary>
    /// Saves the collected vCenter or ESXi data of the asset and reports when it could not be saved.
    /// </summary>
    internal static void SaveVirtualizationData(ScanningAsset scanningAsset, Func<VirtualizationHostKind, int> save)
    {
        var kind = GetVirtualizationHostKind(scanningAsset);
        if (kind == VirtualizationHostKind.None)
            return;

        // A non-numeric or non-positive AssetID is reported as an asset error instead of being
        // saved.
        if (!int.TryParse(scanningAsset.AssetID, out var assetId) || assetId <= 0)
        {
            ReportVirtualizationSaveError(scanningAsset, "the asset has no id yet");
            return;
        }

        int savedId;
        try
        {
            // The parsed asset id is copied into the host object before saving so the saved data
            // links to the asset.
            if (kind == VirtualizationHostKind.VCenter)
                scanningAsset.VCenter.AssetId = assetId;
            else
                scanningAsset.Esxi.AssetId = assetId;

            savedId = save(kind);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception oException)
        {
            Logger.LogSection(LogSection.VMware, LogLevel.Error, scanningAsset, oException);
            ReportVirtualizationSaveError(scanningAsset, "the save failed with an error");
            return;
        }

        // A returned id of 0 is treated as a failed save.
        if (savedId == 0)
            ReportVirtualizationSaveError(scanningAsset, "the save returned no id");
    }

    private static void ReportVirtualizationSaveError(ScanningAsset scanningAsset, string reason)
    {
        Logger.LogSection(LogSection.VMware, LogLevel.Warning, scanningAsset,
            $"VMware data was collected for {scanningAsset.IpAddress} but could not be saved ({reason}).");
        // Besides the log, the failure is added to the asset's error list.
        scanningAsset.AssetErrors.Add(new AssetError
        {
            Errortype = AssetErrorType.VMware,
            ErrorText = "VMware data was collected but could not be saved; see scan log."
        });
    }

    private static int SaveVCenterInfo(IScanningAsset scanningAsset, IDbConnection dbCon)
    {
        // Each saver holds its own static lock, so saves of the same host kind run one at a time.
        lock (scanLock)
        {
            using var dbContext = dbContextFactory.Create(dbCon);
            return vCenterManager.SaveOrUpdateData(scanningAsset.VCenter, dbContext);
        }
    }

    private static int SaveEsxiInfo(IScanningAsset scanningAsset, IDbConnection dbCon)
    {
        lock (esxiLock)
        {
            using var dbContext = dbContextFactory.Create(dbCon);
            return esxiManager.SaveOrUpdateData(scanningAsset.Esxi, dbContext);
        }
    }

    /// <summary>
    /// Null becomes DBNull; anything else is stored as its string form.
    /// </summary>
    private static object ToDbValue(object? value)
    {
        if (value == null)
            return DBNull.Value;

        return value.ToString()!;
    }

    private static void SavePrinterToners(IScanningAsset scanningAsset, IDbConnection dbCon)
    {
        // Without toners, no database call is made and stored toner rows are left as they are.
        if (scanningAsset.MyPrinterInfo.Toners.Count == 0)
            return;

        var existingData = new DataTable();
        DataTable? changesData = null;
        var dataAdapter = DB.Instance.NewDbDataAdapter();
        try
        {
            dataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblcustdevPrinter where AssetID=@AssetId", dbCon);
            DB.Instance.AddParameterWithValue(dataAdapter.SelectCommand, "@AssetId", scanningAsset.AssetIdNumeric);
            dataAdapter.Fill(existingData);
            changesData = existingData.Clone();
            changesData.Clear();
            foreach (var toner in scanningAsset.MyPrinterInfo.Toners)
            {
                var dbRow = changesData.NewRow();
                dbRow["AssetID"] = scanningAsset.AssetIdNumeric;
                dbRow["Tonernr"] = toner.Number;
                dbRow["Tonername"] = toner.Name;
                // A toner without a color is saved as Black with color number "1".
                if (toner.Color != null)
                {
                    dbRow["TonerColorName"] = toner.Color;
                    dbRow["TonerColorNr"] = toner.ColorNr;
                }
                else
                {
                    dbRow["TonerColorName"] = "Black";
                    dbRow["TonerColorNr"] = "1";
                }
                dbRow["TonerMaximum"] = toner.MaximumTonerLevel;
                dbRow["TonerRemaining"] = toner.RemainingTonerLevel;
                changesData.Rows.Add(dbRow);
            }
            // Rows are matched on AssetID and Tonernr, so a toner number appears once per asset.
            DatasetSynchronizer.UpsertRows(existingData, changesData, new[] { "AssetID", "Tonernr" }, null);
            DataTableUpdater.UpdateTable(dataAdapter, "SaveToners", existingData, dbCon, false, null);
        }
        catch (Exception oException)
        {
            Logger.Info(scanningAsset, oException);
        }

        // Disposal follows the catch, so these objects are also released after a logged failure.
        changesData?.Dispose();
        existingData.Dispose();
        dataAdapter.Dispose();
    }

    public static void SaveAssetNetworkData(IScanningAsset scanningAsset, IDbConnection dbCon, IScanConfig scanConfig)
    {
        // Clearing runs before the MAC check, so it happens even when no MAC was found.
        ClearRemainingMacAddressesIfNeeded(scanningAsset, dbCon);
        if (scanningAsset.MacAddresses.Any())
        {
            // An unknown scanner is recorded as an IP scan.
            SaveAssetMacAddresses(scanningAsset,
                scanningAsset.ScannedBy == ScannedBy.Unknown ? ScannedBy.IpScan : scanningAsset.ScannedBy,
                dbCon, scanConfig);
        }
    }

    private static void ClearRemainingMacAddressesIfNeeded(IScanningAsset scanningAsset, IDbConnection dbCon)
    {
        // Clearing happens only on the first scan of an asset created by import or API; any other
        // case returns.
        if (!scanningAsset.FirstScan ||
            scanningAsset.CreatedBy != AssetCreatedBy.Import && scanningAsset.CreatedBy != AssetCreatedBy.Api)
            return;

        try
        {
            using var dbContext = dbContextFactory.Create(dbCon);
            assetMacAddressManager.RemoveMacAddressesForAssetId(scanningAsset.AssetIdNumeric, dbContext);
        }
        catch (Exception oException)
        {
            // A failed clear is logged and the MAC save still goes ahead.
            Logger.Info(scanningAsset, oException, "Error while clearing remaining MAC addresses.");
        }
    }
}
