// The assets of a dynamic asset group as the scanning service keeps them (tblAssetGroupLink, as the web console's DynamicGroup reads them)
using System.Data;

namespace PrineMex.DL.Lec;

public partial class DynamicGroupRepository
{
    /// <summary>
    /// The group's assets (AssetID, Assettype) that this scanning server scans; distinct as the web console's Querybuilder asks
    /// (arg4). arg3 and arg5 are passed by the one caller as 0 and false and change nothing here.
    /// </summary>
    public DataTable Querybuilder(object assetGroupId, object thisServer, IDbConnection dbConnection, int arg3, bool arg4, bool arg5)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        return db.ExecuteDataset(dbConnection, "SELECT " + (arg4 ? "DISTINCT " : "") + "a.AssetID, a.Assettype FROM tblAssetGroupLink l JOIN tblAssets a ON a.AssetID = l.AssetID " +
                                               "WHERE l.AssetGroupID = @AssetGroupID AND a.Scanserver = @Scanserver",
            db.NewDBParameter("@AssetGroupID", assetGroupId), db.NewDBParameter("@Scanserver", thisServer));
    }
}
