// scanstatus.aspx?AssetID=: the asset's rescan state. In progress while a scanning server scans it (tsysCurrentScans
// target = its name or IP address); else its place in the rescan queue (tsysscanqueue, asset rescans: Type 1 and 2,
// ScanTarget its AssetID, in the order queued; 0 when not queued); the scanning server is down when none is registered.
using System;
using System.Web;

namespace LS.WS
{
    public static class Scanstatus
    {
        public static void Load(object sender, EventArgs e, out bool inprogress, out int placeinqueue, out bool serverdown)
        {
            inprogress = false;
            placeinqueue = 0;
            serverdown = !General.ScanServerAvailable();
            if (serverdown || !int.TryParse(HttpContext.Current.Request["AssetID"], out var assetId)) return;
            inprogress = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCurrentScans JOIN tblAssets ON tblAssets.AssetID = @id " +
                                                          "AND (tsysCurrentScans.target = tblAssets.AssetName OR tsysCurrentScans.target = tblAssets.IPAddress OR tsysCurrentScans.IPAddress = tblAssets.IPAddress)",
                                                          DB.NewDBParameter("@id", assetId))) > 0;
            if (inprogress) return;
            var queued = DB.ExecuteScalar("SELECT MIN(ScanQueueID) FROM tsysscanqueue WHERE Type IN (1, 2) AND ScanTarget = @target", DB.NewDBParameter("@target", assetId.ToString()));
            if (queued == null || queued == DBNull.Value) return;
            placeinqueue = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysscanqueue WHERE Type IN (1, 2) AND ScanQueueID <= @queued", DB.NewDBParameter("@queued", queued)));
        }
    }
}
