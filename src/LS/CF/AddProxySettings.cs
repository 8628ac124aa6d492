// Firstrun/CloudFirst/AddProxySettings.aspx: the proxy form of the scanning server named (?servername=), from tsysASServers;
// an unknown server keeps the empty form.
using System;
using LS.Models;

namespace LS.CF
{
    public static class AddProxySettings
    {
        public static void Load(ref ScanServerProxySettings settings, string serverName)
        {
            var rows = DB.ExecuteDataset("SELECT EnableProxy, ProxyName, ProxyPort, ProxyTimeout, EnableProxyAuth, ProxyLogin, ProxyPassword, ProxyDomain FROM tsysASServers WHERE ServerName = @server",
                DB.NewDBParameter("@server", serverName ?? "")).Rows;
            if (rows.Count == 0) return;
            var r = rows[0];
            settings = new ScanServerProxySettings
            {
                EnableProxy = !(r["EnableProxy"] is DBNull) && Convert.ToBoolean(r["EnableProxy"]),
                ProxyName = r["ProxyName"] as string ?? "",
                ProxyPort = r["ProxyPort"] is DBNull ? 0 : Convert.ToInt32(r["ProxyPort"]),
                ProxyTimeout = r["ProxyTimeout"] is DBNull ? 100 : Convert.ToInt32(r["ProxyTimeout"]),
                EnableProxyAuth = !(r["EnableProxyAuth"] is DBNull) && Convert.ToBoolean(r["EnableProxyAuth"]),
                ProxyLogin = r["ProxyLogin"] as string ?? "",
                ProxyPassword = r["ProxyPassword"] as string ?? "",
                ProxyDomain = r["ProxyDomain"] as string ?? "",
            };
        }
    }
}
