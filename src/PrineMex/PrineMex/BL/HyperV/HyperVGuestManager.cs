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

    // [SVC-4] the Hyper-V scan's guest links
    /// <summary>The asset a guest of this instance id was linked to by an earlier scan (of any host), or null.</summary>
    public int? GetGuestAssetIdByInstanceId(object systemName, IDbContext transverseDisposable)
    {
        var (db, conn) = AssetMacAddressManager.Open(transverseDisposable);
        var id = db.ExecuteScalar(conn, "SELECT TOP 1 GuestAssetId FROM tblHyperVGuest WHERE InstanceID = @InstanceID AND GuestAssetId IS NOT NULL ORDER BY lastchanged DESC",
            db.NewDBParameter("@InstanceID", Convert.ToString(systemName)));
        return id == null || id == DBNull.Value ? null : Convert.ToInt32(id);
    }

    /// <summary>Whether the asset is already the guest of another virtual machine (another instance id).</summary>
    public bool IsGuestAssetLinkedToDifferentInstance(object id, object instanceId, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        return Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tblHyperVGuest WHERE GuestAssetId = @AssetID AND InstanceID IS NOT NULL AND InstanceID <> @InstanceID",
            db.NewDBParameter("@AssetID", id), db.NewDBParameter("@InstanceID", Convert.ToString(instanceId) ?? string.Empty))) > 0;
    }

    /// <summary>After a Windows scan merged its asset into the guest's asset, the guest rows that named the merged asset name the kept one.</summary>
    public void UpdateGuestAssetId(object assetIdNumeric, int assetIdOfGuestWithSameMac, PrineMex.DL.DatabaseContext dbCxt)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbCxt);
        db.ExecuteNonQuery(conn, "UPDATE tblHyperVGuest SET GuestAssetId = @Kept WHERE GuestAssetId = @Merged",
            db.NewDBParameter("@Kept", assetIdOfGuestWithSameMac), db.NewDBParameter("@Merged", assetIdNumeric));
    }
}
