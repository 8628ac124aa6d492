// The assets related to a user (tblAssetUserRelations, the user page's relations).
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.DL;

namespace PrineMex.BL.Aix;

public partial class AssetUserRelationManager : IAssetUserRelationManager
{
    /// <summary>The relations of the user (by account name and domain) go.</summary>
    public void RemoveBy(string key, string adDomainName, DatabaseContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssetUserRelations WHERE Username = @Username AND Userdomain = @Userdomain",
            db.NewDBParameter("@Username", key), db.NewDBParameter("@Userdomain", adDomainName));
    }
}
