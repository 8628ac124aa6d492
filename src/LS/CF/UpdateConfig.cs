using System;
using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>configuration/updateConfig.aspx, posted by the licence overview's "Automatically check for updates once a week" box
    /// (action=update, description = the box's text, value = true/false): stores the weekly update check (tsysconfig.updatecheck).
    /// The page's fields get the registered scanning servers (tsysASServers) and whether there is more than one.</summary>
    public static class UpdateConfig
    {
        public static void Load(ref DataTable scanservers, ref bool multipleServers, ref bool customReports)
        {
            var request = HttpContext.Current.Request;
            scanservers = DB.ExecuteDataset("SELECT servername, version FROM tsysASServers ORDER BY servername");
            multipleServers = scanservers.Rows.Count > 1;
            if (request["action"] != "update") return;
            if (request["description"] == "Automatically check for updates once a week" && bool.TryParse(request["value"], out var value))
                DB.ExecuteNonQuery("UPDATE tsysconfig SET updatecheck = @value", DB.NewDBParameter("@value", value));
        }
    }
}
