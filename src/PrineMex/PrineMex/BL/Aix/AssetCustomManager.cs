using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;

namespace PrineMex.BL.Aix;

public partial class AssetCustomManager
{
    /// <summary>The asset's tblAssetCustom row, or null.</summary>
    public object GetAssetCustomByAssetId(object arg0, IDbContext dbContext) => new PrineMex.DL.Repositories.AssetCustomRepository().GetByAssetId(arg0, dbContext);

    /// <summary>Gives one asset, or each of a list of assets, the state (tblState: active, non-active …).</summary>
    public void SetAssetCustomState(object assetIds, object notActive, IDbContext context)
    {
        var ids = assetIds as IEnumerable<int> ?? [System.Convert.ToInt32(assetIds)];
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        foreach (var id in ids.ToList())
            db.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET State = @State WHERE AssetID = @AssetID",
                db.NewDBParameter("@State", (int)(PrineMex.Domain.Enums.AssetCustomStateEnum)notActive), db.NewDBParameter("@AssetID", id));
    }
}
