// The scanning scope block of the scanning methods page (Scanning/ScanningMethods/ScanningScope.aspx?Server=): the server's
// directory scanning options from its tsysASServers row; ?action=saveoptions (posted by the page on each change: Server and a
// 1/0 per box) saves them and answers {"Error","Emsg"}. While the installation migrates to Network Discovery nothing is saved.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.ActiveDirectory;
using LS.WS;

namespace LS.CF
{
    public static class ScanningScope
    {
        // the page's box ids and the tsysASServers columns they save to
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            ["ScanDisabledComputers"] = "SADDCOMP", ["ScanDisabledUsers"] = "SADDUSER", ["ScanLastLogon"] = "ScanLastLogon",
            ["RefreshComputerDetails"] = "REFRADCOMP", ["RefreshUserDetails"] = "REFRADUSERS", ["SkipCrossDomainADRelations"] = "SkipCrossDomainADRelations",
            ["SkipUnknownDomainADRelations"] = "SkipUnknownDomainADRelations", ["IgnoreNonWindowsForComputerPaths"] = "IgnoreNonWindowsForComputerPaths",
            ["ScanSecurityGroups"] = "ScanSecurityGroups", ["ScanDisabledAzureAdUsers"] = "ScanDisabledAzureAdUsers", ["RefreshAzureAdUserDetails"] = "RefreshAzureAdUserDetails",
        };

        public static void Load(ref AdScanningOptions scanningOptions, ref bool migrateToNetworkDiscovery)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            User.Current().CheckRoleRedirect(Enums.Permission.Configuration);
            migrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull);
            string server = HttpUtility.UrlDecode(request["Server"] ?? "");
            if (string.Equals(request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase))
            {
                string error = migrateToNetworkDiscovery ? "Scanning settings can't be changed while migrating to Network Discovery." : Save(request, server);
                JsonReply.Write(context, error != null, error ?? "");
                context.Response.End();
                return;
            }
            DataRow row = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", server)).Rows.Cast<DataRow>().FirstOrDefault();
            bool Flag(string column) => row != null && row[column] is object v && !(v is DBNull) && Convert.ToBoolean(v);
            scanningOptions = new AdScanningOptions
            {
                ScanDisabledComputers = Flag("SADDCOMP"), RemoveDisabledComputers = Flag("RMDICOMP"), ScanDisabledUsers = Flag("SADDUSER"), RemoveDisabledUsers = Flag("RMDIUSER"),
                ScanLastLogon = Flag("ScanLastLogon"), RefreshComputerDetails = Flag("REFRADCOMP"), RefreshUserDetails = Flag("REFRADUSERS"),
                SkipCrossDomainADRelations = Flag("SkipCrossDomainADRelations"), SkipUnknownDomainADRelations = Flag("SkipUnknownDomainADRelations"),
                IgnoreNonWindowsForComputerPaths = Flag("IgnoreNonWindowsForComputerPaths"), ScanSecurityGroups = Flag("ScanSecurityGroups"),
                ScanDisabledAzureAdUsers = Flag("ScanDisabledAzureAdUsers"), RemoveDisabledAzureAdUsers = Flag("RemoveDisabledAzureAdUsers"),
                RefreshAzureAdUserDetails = Flag("RefreshAzureAdUserDetails"),
            };
        }

        private static string Save(HttpRequest request, string server)
        {
            var given = Columns.Where(c => request.Form[c.Key] == "1" || request.Form[c.Key] == "0").ToList();
            if (given.Count == 0) return "No scanning option was sent.";
            var parameters = given.Select(c => DB.NewDBParameter("@" + c.Value, request.Form[c.Key] == "1")).ToList();
            parameters.Add(DB.NewDBParameter("@server", server));
            int rows = DB.ExecuteNonQuery("UPDATE tsysASServers SET " + string.Join(", ", given.Select(c => c.Value + " = @" + c.Value)) + " WHERE ServerName = @server", parameters.ToArray());
            return rows == 0 ? "Scanning server " + server + " was not found." : null;
        }
    }
}
