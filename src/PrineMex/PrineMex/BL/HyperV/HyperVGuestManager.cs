using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain.AzureAd;

namespace PrineMex.BL.HyperV;

/// <summary>tblHyperVGuest: the virtual machines of a Hyper-V host (AssetID) and the asset each guest was found to be (GuestAssetId).</summary>
public partial class HyperVGuestManager
{
    public IEnumerable<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext dbContext)
    {
        if (assetIds.Count == 0) return new List<HyperVGuest>();
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT HyperVGuestID, GuestAssetId FROM tblHyperVGuest WHERE GuestAssetId IN (" + string.Join(",", assetIds.Select((_, i) => "@Id" + i)) + ")",
            assetIds.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
        return rows.Rows.Cast<DataRow>().Select(r => new HyperVGuest { Id = Convert.ToInt32(r["HyperVGuestID"]), GuestAssetId = Convert.ToInt32(r["GuestAssetId"]) }).ToList();
    }

    public void RemoveByHyperVGuestId(int value, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblHyperVGuest WHERE HyperVGuestID = @Id", db.NewDBParameter("@Id", value));
    }
}
