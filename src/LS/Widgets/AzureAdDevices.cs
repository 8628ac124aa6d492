// The Entra ID devices widget (Widgets/AzureAdDevices.aspx): the scanned Entra ID devices (tblAzureAdDevice) counted in all and
// per type of the asset they are (no asset: "No asset"), with how many of them have an enabled account.
using System;
using System.Data;
using System.Linq;
using LS.Models.ViewModels.AzureAd;

namespace LS.Widgets
{
    public static class AzureAdDevices
    {
        public static AzureAdDevicesViewModel Load(object sender, EventArgs e)
        {
            var rows = DB.ExecuteDataset(
                "SELECT IFNULL(t.AssetType, -1) AS AssetType, IFNULL(t.AssetTypename, 'No asset') AS AssetTypename, IFNULL(t.AssetTypeIcon10, '') AS Icon, " +
                "SUM(CASE WHEN d.AccountEnabled = 1 THEN 1 ELSE 0 END) AS Enabled, COUNT(*) AS Total FROM tblAzureAdDevice d LEFT JOIN tblAssets a ON a.AssetID = d.AssetId " +
                "LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype GROUP BY IFNULL(t.AssetType, -1), IFNULL(t.AssetTypename, 'No asset'), IFNULL(t.AssetTypeIcon10, '') " +
                "ORDER BY AssetTypename").Rows.Cast<DataRow>().Select(r => new AzureAdDeviceTypeAmount
                {
                    AssetType = Convert.ToInt32(r["AssetType"]), AssetTypeName = r["AssetTypename"].ToString(), Icon = r["Icon"].ToString(),
                    Enabled = Convert.ToInt32(r["Enabled"]), Total = Convert.ToInt32(r["Total"]),
                }).ToList();
            return new AzureAdDevicesViewModel { PerAssetType = rows, Total = rows.Sum(r => r.Total), Enabled = rows.Sum(r => r.Enabled) };
        }
    }
}
