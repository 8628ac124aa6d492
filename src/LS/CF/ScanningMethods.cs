// The scanning methods page of a scanning server (Scanning/ScanningMethods/Default.aspx?server=; none: the first registered
// server): the registered servers (tabs), this server's row, its preferred domain controllers, the licence's asset count in use,
// and whether the installation migrates to Network Discovery. The page's blocks load their own lists (targets, exclusions, LDAP
// configurations, scope).
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static class ScanningMethods
    {
        public static void Load(out string scanserver, out DataTable serverDetails, out DataTable ouFilter, out DataTable siteFilter, out DataTable servers,
            out DataTable reportScan, out int licensedAssets, out DataTable domainControllers, out bool migrateToNetworkDiscovery)
        {
            var request = HttpContext.Current.Request;
            servers = DB.ExecuteDataset("SELECT ServerName AS Servername FROM tsysASServers ORDER BY ServerName");
            string asked = request["server"];
            scanserver = servers.Rows.Cast<DataRow>().Select(r => r["Servername"].ToString())
                             .FirstOrDefault(s => string.Equals(s, asked, StringComparison.OrdinalIgnoreCase))
                         ?? (servers.Rows.Count > 0 ? servers.Rows[0]["Servername"].ToString() : "");
            serverDetails = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", scanserver));
            domainControllers = DB.ExecuteDataset("SELECT DomainControllerID, DomainNetbios, DomainControllerDns FROM tsysDomainControllers WHERE ServerName = @server ORDER BY DomainNetbios",
                DB.NewDBParameter("@server", scanserver));
            ouFilter = new DataTable();
            ouFilter.Columns.Add("OU");
            siteFilter = new DataTable();
            siteFilter.Columns.Add("Sitename");
            reportScan = DB.ExecuteDataset("SELECT Reportquery, Reporttitle AS ReportName FROM tsysreports ORDER BY Reporttitle");
            licensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            migrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull);
        }
    }
}
