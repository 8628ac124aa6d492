// The SCCM overview widget (Widgets/SCCMOverview.aspx): the number of assets the SCCM scan reported (tblSccmAsset), per asset
// type, by type name.
using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Widgets
{
    public static class SCCMOverview
    {
        public static void Load(object sender, EventArgs e, ref Dictionary<string, int> assetCounts)
        {
            foreach (DataRow row in DB.ExecuteDataset("SELECT t.AssetTypename, COUNT(*) AS Total FROM tblSccmAsset s JOIN tblAssets a ON a.AssetID = s.AssetID" +
                                                      " JOIN tsysAssetTypes t ON t.AssetType = a.Assettype GROUP BY t.AssetTypename ORDER BY t.AssetTypename").Rows)
                assetCounts[Convert.ToString(row["AssetTypename"])] = Convert.ToInt32(row["Total"]);
        }
    }
}
