// [SVC-4] When a scan item last ran on an asset and how long it took (tsysLastscan, by asset and CFGcode).
using System;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain;

namespace PrineMex.DL.Repositories;

public partial class LastScanRepository
{
    public void AddAndSave(LastScan newLastScan, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (@AssetID, @CFGcode, @Lasttime, @Scantime)",
            db.NewDBParameter("@AssetID", newLastScan.AssetID), db.NewDBParameter("@CFGcode", newLastScan.CFGcode),
            db.NewDBParameter("@Lasttime", newLastScan.Lasttime), db.NewDBParameter("@Scantime", newLastScan.Scantime));
    }

    /// <summary>The asset's record of this scan item (its CFGcode), or null.</summary>
    public dynamic GetLastScanByAssetIdAndCode(int assetId, object hypScantime, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT AssetID, CFGcode, Lasttime, Scantime FROM tsysLastscan WHERE AssetID = @AssetID AND CFGcode = @CFGcode",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@CFGcode", Convert.ToInt32(hypScantime)));
        return rows.Rows.Cast<System.Data.DataRow>().Select(r => new LastScan
        {
            AssetID = Convert.ToInt32(r["AssetID"]),
            CFGcode = Convert.ToInt32(r["CFGcode"]),
            Lasttime = r["Lasttime"] == DBNull.Value ? default : Convert.ToDateTime(r["Lasttime"]),
            Scantime = r["Scantime"] == DBNull.Value ? 0 : Convert.ToDecimal(r["Scantime"]),
        }).FirstOrDefault();
    }

    public void RemoveAndSave(object existingLastScan, IDbContext dbContext)
    {
        var lastScan = (LastScan)existingLastScan;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tsysLastscan WHERE AssetID = @AssetID AND CFGcode = @CFGcode",
            db.NewDBParameter("@AssetID", lastScan.AssetID), db.NewDBParameter("@CFGcode", lastScan.CFGcode));
    }
}
