using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.Controllers
{
    /// <summary>The asset groups (tblAssetGroups) the scanning pages offer.</summary>
    public class AssetGroupController
    {
        public List<AssetGroup> GetAssetGroups() =>
            DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup").Rows.Cast<DataRow>().Select(Read).ToList();

        /// <summary>The group with id <paramref name="id"/>; null when there is none.</summary>
        public AssetGroup GetAssetGroup(int id) =>
            DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE AssetGroupID = @id", DB.NewDBParameter("@id", id)).Rows.Cast<DataRow>().Select(Read).FirstOrDefault();

        private static AssetGroup Read(DataRow r) => new AssetGroup { AssetGroupId = Convert.ToInt32(r["AssetGroupID"]), Name = r["AssetGroup"] as string ?? "" };
    }
}
