// rescan.aspx?AssetID=: the asset joins the rescan queue of its scanning server (tsysscanqueue Type 1, ScanTarget its AssetID, as the
// assets list's "Rescan asset(s)" queues it; the scanning service's AssetRescanService takes it and scanstatus.aspx shows its place).
// Answers {"Error","Emsg"}.
using System;
using System.Web;
using LS.Controllers;
using LS.DAL;

namespace LS.WS
{
    public static class Rescan
    {
        public static void Load(object sender, EventArgs e, AssetController assetController, ScanningTargetRepository scanningTargetRepository)
        {
            var context = HttpContext.Current;
            if (!int.TryParse(context.Request["AssetID"], out var assetId) || assetController.GetAssetName(assetId) == "")
            {
                JsonReply.Write(context, true, Tr.Do("Asset not found"));
                return;
            }
            DB.ExecuteNonQuery("INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) SELECT IFNULL(Scanserver, ''), CAST(AssetID AS CHAR), 1 FROM tblAssets WHERE AssetID = @asset",
                DB.NewDBParameter("@asset", assetId));
            JsonReply.Write(context, false, "");
        }
    }
}
