using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.Aix;

public partial class AssetManager
{
    /// <summary>Deletes the asset's tblAssets row.</summary>
    public void RemoveBy(int key, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssets WHERE AssetID = @Id", db.NewDBParameter("@Id", key));
    }
}
