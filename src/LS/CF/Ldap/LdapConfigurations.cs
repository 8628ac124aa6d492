// The LDAP(S) configurations list of the scanning methods page (Scanning/ScanningMethods/LdapConfigurations.aspx?Server=): the
// configurations that target the server (the "All domains" entry first), with that server's last test, filtered by the boxes
// (description, dns, netbios, ldap, ldaps: contained text) and sorted by the column clicked (sort 1..8, order asc/desc).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models;
using LS.Models.ViewModels;

namespace LS.CF.Ldap
{
    public static class LdapConfigurations
    {
        public static LdapConfigurationsViewModel Load()
        {
            var request = HttpContext.Current.Request;
            string server = request["Server"] ?? "";
            var model = new LdapConfigurationsViewModel
            {
                Selected = request["sel"] == "-1" ? "" : request["sel"] ?? "",
                Description = request["description"] ?? "", Dns = request["dns"] ?? "", Netbios = request["netbios"] ?? "",
                Ldap = request["ldap"] ?? "", Ldaps = request["ldaps"] ?? "",
                ServerNames = LdapConfigurationsActions.ServerNames(),
            };
            var all = LdapConfigurationsActions.LoadAll();
            var configurations = all.Where(c => c.ServerNames.Any(s => s.Equals(server, StringComparison.OrdinalIgnoreCase)))
                .Where(c => Has(c.Description, model.Description) && Has(c.GetDns(), model.Dns) && Has(c.GetNetbios(), model.Netbios)
                            && Has(c.GetLdap(), model.Ldap) && Has(c.GetLdaps(), model.Ldaps)).ToList();
            foreach (var c in configurations)
            {
                DataRow status = DB.ExecuteDataset("SELECT LdapStatus, LdapsStatus, LdapError, LdapsError, LastStatusCheck FROM tsysLdapConfigurationServers WHERE LdapId = @id AND ServerName = @server",
                    DB.NewDBParameter("@id", c.LdapId), DB.NewDBParameter("@server", server)).Rows.Cast<DataRow>().FirstOrDefault();
                if (status == null) continue;
                c.LdapStatus = Convert.ToInt32(status["LdapStatus"]);
                c.LdapsStatus = Convert.ToInt32(status["LdapsStatus"]);
                c.LdapError = status["LdapError"] as string;
                c.LdapsError = status["LdapsError"] as string;
                c.LastStatusCheck = status["LastStatusCheck"] as DateTime?;
            }
            int.TryParse(request["sort"], out int sort);
            Func<LdapConfiguration, object> key;
            switch (sort)
            {
                case 2: key = c => c.GetDns(); break;
                case 3: key = c => c.GetNetbios(); break;
                case 4: key = c => c.LdapPort ?? -1; break;
                case 5: key = c => c.LdapStatus; break;
                case 6: key = c => c.LdapsPort ?? -1; break;
                case 7: key = c => c.LdapsStatus; break;
                case 8: key = c => c.LastStatusCheck ?? DateTime.MinValue; break;
                default: key = c => c.Description ?? ""; break;
            }
            bool desc = request["order"] == "desc";
            // the built-in "All domains" entry stays on top
            var builtinFirst = configurations.OrderBy(c => string.IsNullOrEmpty(c.Dns) && string.IsNullOrEmpty(c.Netbios) ? 0 : 1);
            model.Configurations = (desc ? builtinFirst.ThenByDescending(key) : builtinFirst.ThenBy(key)).ToList();
            return model;
        }

        private static bool Has(string value, string filter) =>
            string.IsNullOrEmpty(filter) || (value ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
