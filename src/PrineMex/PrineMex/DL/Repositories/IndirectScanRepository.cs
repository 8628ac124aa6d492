// [SVC-4] The assets a scan of another asset found (tblIndirectScan: which scan, when), e.g. a Hyper-V host's guests.
using System;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories;

public partial class IndirectScanRepository
{
    public void AddOrUpdateAndSave(int guestAssetId, object hyperV, PrineMex.DL.DatabaseContext databaseContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(databaseContext);
        var scannedBy = Convert.ToInt32(hyperV);
        var updated = db.ExecuteNonQuery(conn, "UPDATE tblIndirectScan SET LastChanged = GETDATE() WHERE AssetId = @AssetId AND ScannedById = @ScannedById",
            db.NewDBParameter("@AssetId", guestAssetId), db.NewDBParameter("@ScannedById", scannedBy));
        if (updated == 0)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblIndirectScan (AssetId, ScannedById, LastChanged) VALUES (@AssetId, @ScannedById, GETDATE())",
                db.NewDBParameter("@AssetId", guestAssetId), db.NewDBParameter("@ScannedById", scannedBy));
        }
    }
}
