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
    private const string AssetColumns = "a.AssetID, a.AssetName, a.AssetUnique, a.Assettype, a.Mac, a.IPAddress, a.LocationID, a.Memory, a.Scanserver, a.ScannedBy, a.Assetnamelock, a.Lastseen, a.Lasttried";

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
        using var rows = db.ExecuteDataset(conn, $"SELECT TOP 1 {AssetColumns}, c.Manufacturer, c.Model, c.State, c.Serialnumber FROM tblAssets a LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE {condition} ORDER BY a.AssetID",
            db.NewDBParameter("@Key", key));
        if (rows.Rows.Count == 0) return null;
        var r = rows.Rows[0];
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
        };
        // no custom row: the caller decides what the asset gets (null list)
        if (r["State"] != DBNull.Value)
        {
            asset.AssetCustom = [new PrineMex.Domain.AssetCustom { Manufacturer = r["Manufacturer"] as string, Model = r["Model"] as string, State = Convert.ToInt32(r["State"]), Serialnumber = r["Serialnumber"] as string }];
        }
        using var macs = db.ExecuteDataset(conn, "SELECT Mac FROM tblAssetMacAddress WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", asset.Id));
        foreach (System.Data.DataRow m in macs.Rows)
        {
            asset.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { AssetID = asset.Id, Mac = m["Mac"] as string });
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
