// The assets of an asset group (tblAssetGroupLink), which the scanning service keeps for static and dynamic groups alike.
using System.Data;

namespace LS
{
    public static class DynamicGroup
    {
        /// <summary>The AssetIDs of the group with id <paramref name="assetGroupId"/> (none for an id that is no number).</summary>
        public static DataTable Querybuilder(string assetGroupId, bool distinct)
        {
            int.TryParse(assetGroupId, out var id);
            return DB.ExecuteDataset("SELECT " + (distinct ? "DISTINCT " : "") + "AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @id", DB.NewDBParameter("@id", id));
        }
    }
}
