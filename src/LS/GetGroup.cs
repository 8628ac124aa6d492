using System.Data;
using System.Web;

namespace LS
{
    /// <summary>The members of one asset group (configuration/Assetgroups/GetGroupCurrent.aspx?GID=): the group's assets, the assets in
    /// other static groups only (excluded from this one), and the free assets (in the default group 0 only).</summary>
    public static class GetGroup
    {
        private const string Select = "SELECT a.AssetID, IFNULL(t.AssetTypeIcon10, '') AS icon, a.AssetName, a.Domain, a.IPAddress FROM tblAssets a " +
                                      "LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE ";

        public static void Load(ref DataTable result, ref DataTable excluded, ref DataTable freeAssets)
        {
            var id = int.Parse(HttpContext.Current.Request["GID"]);
            const string inGroup = "EXISTS (SELECT 1 FROM tblAssetGroupLink l WHERE l.AssetID = a.AssetID AND l.AssetGroupID = @group)";
            const string inOther = "EXISTS (SELECT 1 FROM tblAssetGroupLink l WHERE l.AssetID = a.AssetID AND l.AssetGroupID NOT IN (0, @group))";
            result = DB.ExecuteDataset(Select + inGroup + " ORDER BY a.AssetName", DB.NewDBParameter("@group", id));
            excluded = DB.ExecuteDataset(Select + "NOT " + inGroup + " AND " + inOther + " ORDER BY a.AssetName", DB.NewDBParameter("@group", id));
            freeAssets = DB.ExecuteDataset(Select + "NOT " + inGroup + " AND NOT " + inOther + " ORDER BY a.AssetName", DB.NewDBParameter("@group", id));
        }
    }
}
