using System;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.Aix;

public partial class AssetManager
{
    /// <summary>The assets with a MAC address that no recognition fingerprint (tblDeviceFingerPrint) holds, by MAC or asset, yet.</summary>
    public System.Collections.Generic.IList<PrineMex.Domain.Asset> GetAssetsNotYetAddedToRecognition(IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT * FROM tblAssets a WHERE IFNULL(a.Mac, '') <> '' " +
                                                 "AND NOT EXISTS (SELECT 1 FROM tblDeviceFingerPrint f WHERE f.MacAddress = a.Mac OR f.AssetId = a.AssetID) ORDER BY a.AssetID");
        var assets = PrineMex.Utilities.Utils.DataTableToList<PrineMex.Domain.Asset>(rows);
        for (var i = 0; i < assets.Count; i++)
            assets[i].Id = Convert.ToInt32(rows.Rows[i]["AssetID"]);
        return assets;
    }

    /// <summary>Deletes the asset's tblAssets row.</summary>
    public void RemoveBy(int key, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssets WHERE AssetID = @Id", db.NewDBParameter("@Id", key));
    }
}

// [SVC-4] The Hyper-V scan's guest assets (HypervScanning): found by id, asset unique or MAC, made and saved with their custom
// data (tblAssetCustom) and MAC rows (tblAssetMacAddress).
public partial class AssetManager
{
    private const string AssetColumns = "a.AssetID, a.AssetName, a.AssetUnique, a.Assettype, a.Mac, a.IPAddress, a.Domain, a.LocationID, a.Memory, a.Scanserver, a.ScannedBy, a.Assetnamelock, a.Lastseen, a.Lasttried, " +
                                        "c.Manufacturer, c.ManufacturerLock, c.Model, c.State, c.Serialnumber";

    public PrineMex.Domain.Asset GetAsset(int assetIdNumeric, IDbContext dbContext) =>
        LoadAsset(dbContext, "a.AssetID = @Key", assetIdNumeric);

    public PrineMex.Domain.Asset GetAssetByAssetUnique(string assetUnique, IDbContext dbContext) =>
        string.IsNullOrEmpty(assetUnique) ? null : LoadAsset(dbContext, "a.AssetUnique = @Key", assetUnique);

    /// <summary>Any asset holding this MAC (its own or one of its MAC rows).</summary>
    public object GetAssetByMacAddress(object hypervGuestNicAddress, IDbContext dbContext) =>
        LoadAsset(dbContext, "(a.Mac = @Key OR a.AssetID IN (SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @Key))", hypervGuestNicAddress);

    /// <summary>An asset that is a Hyper-V host's guest (tblHyperVGuest) and holds this MAC.</summary>
    public dynamic GetHyperVGuestAssetByMac(object hypervGuestNicAddress, IDbContext dbContext) =>
        LoadAsset(dbContext, "a.AssetID IN (SELECT GuestAssetId FROM tblHyperVGuest) AND (a.Mac = @Key OR a.AssetID IN (SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @Key))", hypervGuestNicAddress);

    private static PrineMex.Domain.Asset LoadAsset(IDbContext dbContext, string condition, object key)
    {
        if (key == null) return null;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, $"SELECT TOP 1 {AssetColumns} FROM tblAssets a LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE {condition} ORDER BY a.AssetID",
            db.NewDBParameter("@Key", key));
        if (rows.Rows.Count == 0) return null;
        var asset = ToAsset(rows.Rows[0]);
        using var macs = db.ExecuteDataset(conn, "SELECT Mac FROM tblAssetMacAddress WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", asset.Id));
        foreach (System.Data.DataRow m in macs.Rows)
        {
            asset.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { AssetID = asset.Id, Mac = m["Mac"] as string });
        }
        return asset;
    }

    /// <summary>An asset of a row of AssetColumns, with its custom row when it has one.</summary>
    private static PrineMex.Domain.Asset ToAsset(System.Data.DataRow r)
    {
        var asset = new PrineMex.Domain.Asset
        {
            Id = Convert.ToInt32(r["AssetID"]),
            AssetName = r["AssetName"] as string,
            AssetUnique = r["AssetUnique"] as string,
            Assettype = (PrineMex.Utilities.BaseClasses.AssetTypes)Convert.ToInt32(r["Assettype"]),
            Mac = r["Mac"] as string,
            IPAddress = r["IPAddress"] as string,
            LocationID = PrineMex.Utilities.Utils.FixDbNull<int>(r["LocationID"]),
            Memory = PrineMex.Utilities.Utils.FixDbNull<decimal?>(r["Memory"]),
            Scanserver = r["Scanserver"] as string,
            ScannedBy = (PrineMex.Domain.Enums.ScannedBy)PrineMex.Utilities.Utils.FixDbNull<int>(r["ScannedBy"]),
            AssetNameLock = PrineMex.Utilities.Utils.FixDbNull<bool?>(r["Assetnamelock"]),
            Lastseen = PrineMex.Utilities.Utils.FixDbNull<DateTime?>(r["Lastseen"]),
            Lasttried = PrineMex.Utilities.Utils.FixDbNull<DateTime?>(r["Lasttried"]),
            Domain = r["Domain"] as string,
        };
        // no custom row: the caller decides what the asset gets (null list)
        if (r["State"] != DBNull.Value)
        {
            asset.AssetCustom = [new PrineMex.Domain.AssetCustom { AssetID = asset.Id, Manufacturer = r["Manufacturer"] as string, ManufacturerLock = PrineMex.Utilities.Utils.FixDbNull<bool?>(r["ManufacturerLock"]),
                Model = r["Model"] as string, State = Convert.ToInt32(r["State"]), Serialnumber = r["Serialnumber"] as string }];
        }
        return asset;
    }

    /// <summary>Makes the guest's asset, its custom data (this manufacturer and model, active) and its MAC row; returns it with its id.</summary>
    public PrineMex.Domain.Asset AddAndSaveHyperV(IDbContext transverseDisposable, PrineMex.Domain.Asset assetToAddHyperV, string arg2, string arg3)
    {
        var (db, conn) = AssetMacAddressManager.Open(transverseDisposable);
        var id = 0;
        db.ExecuteInsert(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Mac, LocationID, Memory, Scanserver, ScannedBy, Firstseen, Lastseen, Lasttried) " +
            "VALUES (@AssetUnique, @AssetName, @Assettype, @Mac, @LocationID, @Memory, @Scanserver, @ScannedBy, COALESCE(@Firstseen, GETDATE()), @Lastseen, @Lasttried)", ref id,
            db.NewDBParameter("@AssetUnique", assetToAddHyperV.AssetUnique), db.NewDBParameter("@AssetName", assetToAddHyperV.AssetName ?? string.Empty),
            db.NewDBParameter("@Assettype", (int)assetToAddHyperV.Assettype), db.NewDBParameter("@Mac", assetToAddHyperV.Mac), db.NewDBParameter("@LocationID", assetToAddHyperV.LocationID),
            db.NewDBParameter("@Memory", assetToAddHyperV.Memory), db.NewDBParameter("@Scanserver", assetToAddHyperV.Scanserver), db.NewDBParameter("@ScannedBy", (int)assetToAddHyperV.ScannedBy),
            db.NewDBParameter("@Firstseen", assetToAddHyperV.Firstseen == default ? null : assetToAddHyperV.Firstseen),
            db.NewDBParameter("@Lastseen", assetToAddHyperV.Lastseen), db.NewDBParameter("@Lasttried", assetToAddHyperV.Lasttried));
        assetToAddHyperV.Id = id;
        assetToAddHyperV.AssetCustom = [new PrineMex.Domain.AssetCustom { Manufacturer = arg2, Model = arg3, State = 1 }];
        if (!string.IsNullOrWhiteSpace(assetToAddHyperV.Mac))
        {
            assetToAddHyperV.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { AssetID = id, Mac = assetToAddHyperV.Mac, FoundByLastScanTypeBitmask = assetToAddHyperV.ScannedBy });
        }
        SaveCustomAndMacs(db, conn, assetToAddHyperV);
        return assetToAddHyperV;
    }

    /// <summary>Writes the asset's row (a locked name stays), its custom data and its MAC rows.</summary>
    public void UpdateAndSave(PrineMex.Domain.Asset asset, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = @AssetName, AssetUnique = @AssetUnique, Mac = @Mac, LocationID = @LocationID, Memory = @Memory, " +
            "Scanserver = @Scanserver, ScannedBy = @ScannedBy, Lastseen = @Lastseen, Lasttried = @Lasttried WHERE AssetID = @AssetID",
            db.NewDBParameter("@AssetName", asset.AssetName ?? string.Empty), db.NewDBParameter("@AssetUnique", asset.AssetUnique), db.NewDBParameter("@Mac", asset.Mac),
            db.NewDBParameter("@LocationID", asset.LocationID), db.NewDBParameter("@Memory", asset.Memory), db.NewDBParameter("@Scanserver", asset.Scanserver),
            db.NewDBParameter("@ScannedBy", (int)asset.ScannedBy), db.NewDBParameter("@Lastseen", asset.Lastseen), db.NewDBParameter("@Lasttried", asset.Lasttried),
            db.NewDBParameter("@AssetID", asset.Id));
        SaveCustomAndMacs(db, conn, asset);
    }

    private static void SaveCustomAndMacs(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection conn, PrineMex.Domain.Asset asset)
    {
        var custom = asset.AssetCustom?.FirstOrDefault();
        if (custom != null)
        {
            IDbDataParameter[] values = [db.NewDBParameter("@AssetID", asset.Id), db.NewDBParameter("@Manufacturer", custom.Manufacturer), db.NewDBParameter("@Model", custom.Model), db.NewDBParameter("@State", custom.State)];
            if (db.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET Manufacturer = @Manufacturer, Model = @Model, State = @State, Lastchanged = GETDATE() WHERE AssetID = @AssetID", values) == 0)
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID, Manufacturer, Model, State, Lastchanged) VALUES (@AssetID, @Manufacturer, @Model, @State, GETDATE())", values);
            }
        }
        foreach (var mac in asset.AssetMacAddresses.OfType<PrineMex.Domain.AssetMacAddress>().Where(m => !string.IsNullOrWhiteSpace(m.Mac)))
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetMacAddress (AssetID, Mac) SELECT @AssetID, @Mac WHERE NOT EXISTS (SELECT 1 FROM tblAssetMacAddress WHERE AssetID = @AssetID AND Mac = @Mac)",
                db.NewDBParameter("@AssetID", asset.Id), db.NewDBParameter("@Mac", mac.Mac));
        }
    }
}

// [SVC-6] Whether a section of the Windows scan behind the licence check is due for the asset.
public partial class AssetManager
{
    /// <summary>Whether the section the log section stands for (Hyper-V 85, Hyper-V log 86, Windows cluster log 83: TsysWaittime's codes)
    /// is due: not off (Disabled/None), and never scanned (tsysLastscan) or last scanned its wait days ago or more.</summary>
    public bool IsScanNow(object assetIdNumeric, object waitDays, object mode, PrineMex.Logging.LogSection sECTION_WMIHYPERVLOGS, PrineMex.DL.DatabaseContext _context) =>
        IsSectionDue(assetIdNumeric, sECTION_WMIHYPERVLOGS switch
        {
            PrineMex.Logging.LogSection.SECTION_WMIHYPERVLOGS => 86,
            PrineMex.Logging.LogSection.ASSET_WMI_CLUSTER => 83,
            _ => 85,
        }, waitDays, mode, _context);

    internal static bool IsSectionDue(object assetId, int cfgCode, object waitDays, object mode, IDbContext dbContext)
    {
        if (mode is PrineMex.Domain.Enums.ScanItemMode.Disabled or PrineMex.Domain.Enums.ScanItemMode.None) return false;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        return Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tsysLastscan WHERE AssetID = @AssetID AND CFGcode = @CFGcode AND Lasttime > NOW() - INTERVAL @Days DAY",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@CFGcode", cfgCode), db.NewDBParameter("@Days", Convert.ToInt32(waitDays ?? 0)))) == 0;
    }
}

// [SVC-1] Device discovery (DeviceDiscoveryProcessingJob): the assets the ARP entries of a batch name, by MAC, IP address or asset unique,
// with their custom row and MAC rows; the assets it makes of unknown MACs and the IP address, MAC and vendor it gives known ones, one
// statement per table for the batch.
public partial class AssetManager
{
    /// <summary>The asset of each of these MACs that one holds (as its own MAC before one of its MAC rows; else the first made).</summary>
    public System.Collections.Generic.Dictionary<string, PrineMex.Domain.Asset> GetAssetsByMacAddresses(System.Collections.Generic.List<string> macAddresses, IDbContext ctx)
    {
        var wanted = new System.Collections.Generic.HashSet<string>(macAddresses, StringComparer.OrdinalIgnoreCase);
        var assets = LoadAssets(ctx, macAddresses, keys => $"a.Mac IN ({keys}) OR a.AssetID IN (SELECT AssetID FROM tblAssetMacAddress WHERE Mac IN ({keys}))");
        var byMac = new System.Collections.Generic.Dictionary<string, PrineMex.Domain.Asset>(StringComparer.OrdinalIgnoreCase);
        foreach (var asset in assets.Where(a => a.Mac != null && wanted.Contains(a.Mac)))
            byMac.TryAdd(asset.Mac, asset);
        foreach (var asset in assets)
            foreach (var mac in asset.AssetMacAddresses.OfType<PrineMex.Domain.AssetMacAddress>().Where(m => wanted.Contains((string)m.Mac)))
                byMac.TryAdd((string)mac.Mac, asset);
        return byMac;
    }

    /// <summary>The assets at each of these IP addresses.</summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PrineMex.Domain.Asset>> GetAssetsByIpAddresses(System.Collections.Generic.List<string> ipAddresses, IDbContext ctx) =>
        LoadAssets(ctx, ipAddresses, keys => $"a.IPAddress IN ({keys})").GroupBy(a => a.IPAddress, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.ToList(), StringComparer.OrdinalIgnoreCase);

    /// <summary>The asset that holds each of these asset uniques.</summary>
    public System.Collections.Generic.Dictionary<string, PrineMex.Domain.Asset> GetAssetsByAssetUniques(System.Collections.Generic.List<string> requestedAssetUniques, IDbContext ctx) =>
        LoadAssets(ctx, requestedAssetUniques, keys => $"a.AssetUnique IN ({keys})").GroupBy(a => a.AssetUnique, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

    /// <summary>The assets the condition (over the keys' parameters) selects, ordered by id, each with its custom row and all its MAC rows.</summary>
    private static System.Collections.Generic.List<PrineMex.Domain.Asset> LoadAssets(IDbContext ctx, System.Collections.Generic.IEnumerable<string> keys, Func<string, string> condition)
    {
        var values = (keys ?? []).Where(k => !string.IsNullOrWhiteSpace(k)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        if (values.Count == 0) return [];
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        var where = condition(string.Join(", ", values.Select((_, i) => "@K" + i)));
        IDbDataParameter[] Parameters() => values.Select((v, i) => db.NewDBParameter("@K" + i, v)).ToArray();
        using var rows = db.ExecuteDataset(conn, $"SELECT {AssetColumns} FROM tblAssets a LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE {where} ORDER BY a.AssetID", Parameters());
        var assets = rows.Rows.Cast<DataRow>().Select(ToAsset).ToList();
        var byId = assets.ToDictionary(a => a.Id);
        using var macs = db.ExecuteDataset(conn, $"SELECT AssetID, Mac, IsSvi FROM tblAssetMacAddress WHERE AssetID IN (SELECT a.AssetID FROM tblAssets a WHERE {where})", Parameters());
        foreach (DataRow m in macs.Rows)
        {
            if (byId.TryGetValue(Convert.ToInt32(m["AssetID"]), out var asset))
                asset.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { AssetID = asset.Id, Mac = m["Mac"] as string, IsSvi = Convert.ToBoolean(m["IsSvi"]) });
        }
        return assets;
    }

    /// <summary>Gives the asset's custom row the vendor of the MAC (032's IEEE table, as the IP scan names it) when the row has no
    /// manufacturer and does not lock it, as the agent saves fill one only when the scan gave none; true when it did.</summary>
    public bool ApplyMacVendorToAsset(PrineMex.Domain.Asset asset, object macAddress)
    {
        var custom = asset.AssetCustom?.FirstOrDefault();
        if (custom == null || custom.ManufacturerLock == true || !string.IsNullOrWhiteSpace(custom.Manufacturer)) return false;
        var vendor = PrineMex.Domain.Scanning.DeviceScanHelpers.GetManufacturerFromMAC(macAddress?.ToString(), ServiceStart.ScanConfig);
        if (string.IsNullOrEmpty(vendor)) return false;
        custom.Manufacturer = vendor;
        return true;
    }

    /// <summary>An asset of unknown type for each entry (named by its host name, else its IP address; keyed by its MAC; active, with its
    /// MAC's vendor and its MAC row), on this server; none for an entry whose asset unique another asset holds already.</summary>
    public System.Collections.Generic.List<PrineMex.Domain.Asset> BuildAssetsForBulkInsert(System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ArpTableEntry> entries, IDbContext ctx, PrineMex.Domain.Enums.ScannedBy deviceDiscovery)
    {
        var assets = new System.Collections.Generic.List<PrineMex.Domain.Asset>();
        foreach (var entry in entries)
        {
            var hostName = (entry.HostName as string)?.Trim();
            var asset = new PrineMex.Domain.Asset
            {
                IPAddress = entry.IpAddress, Mac = entry.MacAddress, AssetName = string.IsNullOrEmpty(hostName) ? entry.IpAddress : hostName,
                Assettype = PrineMex.Utilities.BaseClasses.AssetTypes.Unknown, ScannedBy = deviceDiscovery, Scanserver = ServiceStart.ScanConfig.ThisServer,
                LocationID = ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(entry.IpAddress), AssetCustom = [new PrineMex.Domain.AssetCustom { State = 1 }],
            };
            asset.AssetUnique = asset.CreateAssetUnique();
            ApplyMacVendorToAsset(asset, entry.MacAddress);
            asset.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { Mac = entry.MacAddress, FoundByLastScanTypeBitmask = deviceDiscovery });
            assets.Add(asset);
        }
        var taken = GetAssetsByAssetUniques(assets.Select(a => a.AssetUnique).ToList(), ctx);
        return assets.Where(a => !taken.ContainsKey(a.AssetUnique)).ToList();
    }

    /// <summary>Inserts the assets (first and last seen now), then their custom rows and MAC rows; each asset gets its id.</summary>
    public void BulkInsertAssets(System.Collections.Generic.List<PrineMex.Domain.Asset> assetsToCreate, IDbContext ctx)
    {
        if (assetsToCreate.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        var parameters = new System.Collections.Generic.List<IDbDataParameter> { db.NewDBParameter("@Site", ServiceStart.ScanConfig.SiteId), db.NewDBParameter("@CreatedBy", (int)PrineMex.Utilities.IpAddresses.AssetCreatedBy.Scan) };
        var rows = assetsToCreate.Select((a, i) =>
        {
            parameters.AddRange([db.NewDBParameter("@U" + i, a.AssetUnique), db.NewDBParameter("@N" + i, a.AssetName ?? string.Empty), db.NewDBParameter("@T" + i, (int)a.Assettype),
                db.NewDBParameter("@M" + i, a.Mac), db.NewDBParameter("@I" + i, a.IPAddress), db.NewDBParameter("@IN" + i, (object)PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(a.IPAddress) ?? DBNull.Value),
                db.NewDBParameter("@L" + i, a.LocationID), db.NewDBParameter("@S" + i, a.Scanserver), db.NewDBParameter("@B" + i, (int)a.ScannedBy)]);
            return $"(@U{i}, @N{i}, @T{i}, @M{i}, @I{i}, @IN{i}, @L{i}, @S{i}, @B{i}, @Site, @CreatedBy, GETDATE(), GETDATE())";
        }).ToList();
        db.ExecuteNonQuery(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Mac, IPAddress, IPnumeric, LocationID, Scanserver, ScannedBy, siteID, CreatedBy, Firstseen, Lastseen) VALUES "
                                 + string.Join(", ", rows), parameters.ToArray());
        // the ids the rows got (the last made of an asset unique)
        var uniques = assetsToCreate.Select((a, i) => db.NewDBParameter("@U" + i, a.AssetUnique)).ToArray();
        using var ids = db.ExecuteDataset(conn, $"SELECT AssetUnique, MAX(AssetID) AS AssetID FROM tblAssets WHERE AssetUnique IN ({string.Join(", ", uniques.Select(p => p.ParameterName))}) GROUP BY AssetUnique", uniques);
        var idOf = ids.Rows.Cast<DataRow>().ToDictionary(r => (string)r["AssetUnique"], r => Convert.ToInt32(r["AssetID"]), StringComparer.OrdinalIgnoreCase);
        foreach (var asset in assetsToCreate)
        {
            asset.Id = idOf[asset.AssetUnique];
            asset.AssetCustom?.ForEach(c => c.AssetID = asset.Id);
            foreach (var mac in asset.AssetMacAddresses.OfType<PrineMex.Domain.AssetMacAddress>()) mac.AssetID = asset.Id;
        }
        var customs = assetsToCreate.SelectMany(a => a.AssetCustom ?? []).ToList();
        if (customs.Count > 0)
        {
            var values = new System.Collections.Generic.List<IDbDataParameter>();
            var customRows = customs.Select((c, i) =>
            {
                values.AddRange([db.NewDBParameter("@A" + i, c.AssetID), db.NewDBParameter("@Man" + i, c.Manufacturer), db.NewDBParameter("@St" + i, c.State)]);
                return $"(@A{i}, @Man{i}, @St{i}, GETDATE())";
            }).ToList();
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID, Manufacturer, State, Lastchanged) VALUES " + string.Join(", ", customRows), values.ToArray());
        }
        InsertAssetMacAddressesBulk(assetsToCreate.SelectMany(a => a.AssetMacAddresses.OfType<PrineMex.Domain.AssetMacAddress>()).ToList(), ctx);
    }

    /// <summary>Stores the MAC rows; a row the asset has already gets the scan types' bits beside its own and the change time.</summary>
    public void InsertAssetMacAddressesBulk(System.Collections.Generic.List<PrineMex.Domain.AssetMacAddress> enrichedMacs, IDbContext ctx)
    {
        if (enrichedMacs.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        var parameters = new System.Collections.Generic.List<IDbDataParameter>();
        var rows = enrichedMacs.Select((m, i) =>
        {
            parameters.AddRange([db.NewDBParameter("@A" + i, (object)m.AssetID), db.NewDBParameter("@M" + i, (object)m.Mac), db.NewDBParameter("@B" + i, (int)m.FoundByLastScanTypeBitmask),
                db.NewDBParameter("@C" + i, m.LastChanged == default ? DBNull.Value : m.LastChanged)]);
            return $"(@A{i}, @M{i}, @B{i}, COALESCE(@C{i}, GETDATE()))";
        }).ToList();
        db.ExecuteNonQuery(conn, "INSERT INTO tblAssetMacAddress (AssetID, Mac, FoundByLastScanTypeBitmask, LastChanged) VALUES " + string.Join(", ", rows) +
                                 " ON DUPLICATE KEY UPDATE FoundByLastScanTypeBitmask = FoundByLastScanTypeBitmask | VALUES(FoundByLastScanTypeBitmask), LastChanged = VALUES(LastChanged)", parameters.ToArray());
    }

    public void InsertAssetMacAddressesBulk(object enrichedMacs, IDbContext ctx) =>
        InsertAssetMacAddressesBulk(((System.Collections.Generic.IEnumerable<PrineMex.Domain.AssetMacAddress>)enrichedMacs).ToList(), ctx);

    /// <summary>Writes each asset's asset unique, MAC and IP address (with its number and IP location) in one statement; tblAssets keeps
    /// no change time, so the assets' LastChanged is not stored.</summary>
    public void UpdateAndSaveBulk(System.Collections.Generic.List<PrineMex.Domain.Asset> assetsToUpdate, IDbContext ctx)
    {
        if (assetsToUpdate.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        var parameters = new System.Collections.Generic.List<IDbDataParameter>();
        var rows = assetsToUpdate.Select((a, i) =>
        {
            parameters.AddRange([db.NewDBParameter("@Id" + i, a.Id), db.NewDBParameter("@U" + i, a.AssetUnique), db.NewDBParameter("@M" + i, a.Mac), db.NewDBParameter("@I" + i, a.IPAddress),
                db.NewDBParameter("@IN" + i, (object)PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(a.IPAddress) ?? DBNull.Value),
                db.NewDBParameter("@L" + i, ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(a.IPAddress))]);
            return $"SELECT @Id{i} AS AssetID, @U{i} AS AssetUnique, @M{i} AS Mac, @I{i} AS IPAddress, @IN{i} AS IPnumeric, @L{i} AS LocationID";
        }).ToList();
        db.ExecuteNonQuery(conn, $"UPDATE tblAssets a JOIN ({string.Join(" UNION ALL ", rows)}) v ON v.AssetID = a.AssetID " +
                                 "SET a.AssetUnique = v.AssetUnique, a.Mac = v.Mac, a.IPAddress = v.IPAddress, a.IPnumeric = v.IPnumeric, a.LocationID = v.LocationID", parameters.ToArray());
    }

    /// <summary>Writes each custom row's manufacturer (the vendor device discovery gave it) in one statement.</summary>
    public void UpdateAssetCustomsBulk(System.Collections.Generic.List<PrineMex.Domain.AssetCustom> assetCustomsToUpdate, IDbContext ctx)
    {
        if (assetCustomsToUpdate.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        var parameters = new System.Collections.Generic.List<IDbDataParameter>();
        var rows = assetCustomsToUpdate.Select((c, i) =>
        {
            parameters.AddRange([db.NewDBParameter("@A" + i, c.AssetID), db.NewDBParameter("@Man" + i, c.Manufacturer)]);
            return $"SELECT @A{i} AS AssetID, @Man{i} AS Manufacturer";
        }).ToList();
        db.ExecuteNonQuery(conn, $"UPDATE tblAssetCustom c JOIN ({string.Join(" UNION ALL ", rows)}) v ON v.AssetID = c.AssetID SET c.Manufacturer = v.Manufacturer, c.Lastchanged = GETDATE()",
            parameters.ToArray());
    }
}
