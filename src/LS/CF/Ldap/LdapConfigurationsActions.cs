// The LDAP(S) configuration dialogs (Scanning/ScanningMethods/LdapConfigurationsActions.aspx): a GET of editLdapConfig or
// delLdapConfig (&ldapid=) loads the configuration the dialog shows; the posts add, edit, delete and test one and answer
// {"Error","Emsg"}. The form's rules: DNS name (max 150) and NetBIOS name (max 15) required and not taken by another
// configuration, description max 4000, at least one of LDAP/LDAPS on, ports 1-65535, at least one scanning server. A test sets
// the server's status of both protocols back to pending (0); the scanning service tests the configurations that target it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models;
using LS.WS;

namespace LS.CF.Ldap
{
    public static class LdapConfigurationsActions
    {
        public static void Load(ref LdapConfiguration configuration, ref IEnumerable<string> asServerNames)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            User.Current().CheckRoleRedirect(Enums.Permission.Configuration);
            string action = request["action"] ?? "";
            if (string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
            {
                string error;
                switch (action)
                {
                    case "addLdapConfig": case "editLdapConfig": error = Save(request); break;
                    case "delLdapConfig": error = Delete(request); break;
                    case "testLdapConfig": error = Test(request); break;
                    default: return;
                }
                JsonReply.Write(context, error != null, error ?? "");
                context.Response.End();
                return;
            }
            asServerNames = ServerNames();
            if ((action == "editLdapConfig" || action == "delLdapConfig") && int.TryParse(request["ldapid"], out int id))
                configuration = LoadAll().FirstOrDefault(c => c.LdapId == id) ?? configuration;
        }

        public static List<string> ServerNames() =>
            DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>().Select(r => r["ServerName"].ToString()).ToList();

        public static List<LdapConfiguration> LoadAll()
        {
            var servers = DB.ExecuteDataset("SELECT LdapId, ServerName FROM tsysLdapConfigurationServers ORDER BY ServerName").Rows.Cast<DataRow>().ToList();
            return DB.ExecuteDataset("SELECT LdapId, Description, Dns, Netbios, LdapPort, LdapsPort FROM tsysLdapConfigurations").Rows.Cast<DataRow>()
                .Select(r => new LdapConfiguration
                {
                    LdapId = Convert.ToInt32(r["LdapId"]), Description = r["Description"] as string, Dns = r["Dns"] as string, Netbios = r["Netbios"] as string,
                    LdapPort = r["LdapPort"] is DBNull ? (int?)null : Convert.ToInt32(r["LdapPort"]),
                    LdapsPort = r["LdapsPort"] is DBNull ? (int?)null : Convert.ToInt32(r["LdapsPort"]),
                    ServerNames = servers.Where(s => Convert.ToInt32(s["LdapId"]) == Convert.ToInt32(r["LdapId"])).Select(s => s["ServerName"].ToString()).ToList(),
                }).ToList();
        }

        private static string Save(HttpRequest request)
        {
            var form = request.Form;
            LdapConfiguration old = int.TryParse(form["editldapid"], out int id) ? LoadAll().FirstOrDefault(c => c.LdapId == id) : null;
            if (form["editldapid"]?.Length > 0 && old == null) return "The LDAP(S) configuration no longer exists.";
            bool allDomains = old != null && string.IsNullOrEmpty(old.Dns) && string.IsNullOrEmpty(old.Netbios);
            string dns = allDomains ? null : (form["ldapConfigDns"] ?? "").Trim();
            string netbios = allDomains ? null : (form["ldapConfigNetbios"] ?? "").Trim();
            string description = allDomains ? old.Description : form["ldapConfigDescription"] ?? "";
            if (!allDomains)
            {
                if (dns.Length == 0 || netbios.Length == 0) return "The domain DNS name and NetBIOS name are required.";
                if (dns.Length > 150) return "The domain DNS name can have at most 150 characters.";
                if (netbios.Length > 15) return "The domain NetBIOS name can have at most 15 characters.";
                if (description.Length > 4000) return "The description can have at most 4000 characters.";
                if (LoadAll().Any(c => c.LdapId != old?.LdapId && (string.Equals(c.Netbios, netbios, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Dns, dns, StringComparison.OrdinalIgnoreCase))))
                    return "A configuration for this domain already exists.";
            }
            bool ldapOn = Checked(form["ldapConfigLdapEnabled"]), ldapsOn = Checked(form["ldapConfigLdapsEnabled"]);
            if (!ldapOn && !ldapsOn) return "Enable LDAP, LDAPS or both.";
            int ldapPort = 0, ldapsPort = 0;
            if (ldapOn && !Port(form["ldapConfigLdapPort"], out ldapPort) || ldapsOn && !Port(form["ldapConfigLdapsPort"], out ldapsPort))
                return "A port must be a number from 1 to 65535.";
            var chosen = allDomains ? old.ServerNames : ServerNames().Where(s => Checked(form["server" + s])).ToList();
            if (chosen.Count == 0) return "Select at least one scanning server.";

            var values = new[]
            {
                DB.NewDBParameter("@description", description), DB.NewDBParameter("@dns", dns), DB.NewDBParameter("@netbios", netbios),
                DB.NewDBParameter("@ldap", ldapOn ? (object)ldapPort : DBNull.Value), DB.NewDBParameter("@ldaps", ldapsOn ? (object)ldapsPort : DBNull.Value),
            };
            if (old == null)
            {
                DB.ExecuteNonQuery("INSERT INTO tsysLdapConfigurations (Description, Dns, Netbios, LdapPort, LdapsPort) VALUES (@description, @dns, @netbios, @ldap, @ldaps)", values);
                id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(LdapId) FROM tsysLdapConfigurations WHERE Netbios = @netbios", DB.NewDBParameter("@netbios", netbios)));
            }
            else
                DB.ExecuteNonQuery("UPDATE tsysLdapConfigurations SET Description = @description, Dns = @dns, Netbios = @netbios, LdapPort = @ldap, LdapsPort = @ldaps WHERE LdapId = @id",
                    values.Concat(new[] { DB.NewDBParameter("@id", id) }).ToArray());
            // the servers it targets; a changed configuration is tested anew on each
            DB.ExecuteNonQuery("DELETE FROM tsysLdapConfigurationServers WHERE LdapId = @id", DB.NewDBParameter("@id", id));
            foreach (string server in chosen)
                DB.ExecuteNonQuery("INSERT INTO tsysLdapConfigurationServers (LdapId, ServerName) VALUES (@id, @server)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server));
            return null;
        }

        private static string Delete(HttpRequest request)
        {
            var old = int.TryParse(request.Form["delldapid"], out int id) ? LoadAll().FirstOrDefault(c => c.LdapId == id) : null;
            if (old == null) return "The LDAP(S) configuration no longer exists.";
            if (string.IsNullOrEmpty(old.Dns) && string.IsNullOrEmpty(old.Netbios)) return "The All domains configuration can't be deleted.";
            DB.ExecuteNonQuery("DELETE FROM tsysLdapConfigurationServers WHERE LdapId = @id", DB.NewDBParameter("@id", id));
            DB.ExecuteNonQuery("DELETE FROM tsysLdapConfigurations WHERE LdapId = @id", DB.NewDBParameter("@id", id));
            return null;
        }

        private static string Test(HttpRequest request)
        {
            string server = HttpUtility.UrlDecode(request.Form["Server"] ?? "");
            int.TryParse(request.Form["ldapid"], out int id);
            int rows = DB.ExecuteNonQuery("UPDATE tsysLdapConfigurationServers SET LdapStatus = 0, LdapsStatus = 0, LdapError = NULL, LdapsError = NULL WHERE LdapId = @id AND ServerName = @server",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server));
            return rows == 0 ? "This configuration does not target scanning server " + server + "." : null;
        }

        private static bool Port(string value, out int port) => int.TryParse(value, out port) && port >= 1 && port <= 65535;

        private static bool Checked(string value) => value == "on" || value == "true" || value == "1";
    }
}
