// Firstrun/FirstRunScan.aspx: ?action=getdata answers the wizard's scan poller with the scanning progress as JSON
// (scanning server, its completed scans, scans in progress and queued, the targets being scanned, discovered assets).
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace LS.WS
{
    public static class FirstRunScan
    {
        public static void Load(object sender, EventArgs e, ref bool inprogress, ref int placeinqueue, ref bool serverdown)
        {
            var context = HttpContext.Current;
            int processing = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCurrentScans"));
            placeinqueue = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysscanqueue"));
            inprogress = processing > 0;
            var servers = DB.ExecuteDataset("SELECT ServerName, ServiceLastPolled FROM tsysASServers ORDER BY IsFirstServer DESC, ServerName").Rows;
            serverdown = servers.Count == 0 || servers[0]["ServiceLastPolled"] is DBNull
                         || (DateTime)servers[0]["ServiceLastPolled"] < DateTime.Now.AddMinutes(-5);
            if (context.Request["action"] != "getdata") return;

            object scanserver = null;
            if (servers.Count > 0)
            {
                var name = (string)servers[0]["ServerName"];
                scanserver = new
                {
                    ServerName = name,
                    Computerscanned = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE Scanserver = @server", DB.NewDBParameter("@server", name))),
                };
            }
            var lastScans = new List<object>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT target FROM tsysCurrentScans ORDER BY ScanID").Rows)
                lastScans.Add(new { Target = r["target"] as string ?? "" });

            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new
            {
                IsRunning = !serverdown,
                Scanserver = scanserver,
                LastScans = lastScans,
                TotalScansProcessing = processing,
                TotalScanqueue = placeinqueue,
                DiscoveredAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets")),
            }));
            context.Response.End();
        }
    }
}
