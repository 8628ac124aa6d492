// The credential dialogs (Scanning/Credentials/credentialsactions.aspx): a GET of editcred (&id=) loads the credential the edit
// form shows (its secrets are never read back); Load lists the scanning servers the forms offer. The posts: addcred/editcred
// save a credential (name required, at most 100 characters, not in use by another credential; the type one of CredentialType),
// delcred deletes one with its mappings, DeleteAssignedCred (&type=&id=&CredID=) unassigns one from a mapping, CredDomainPrior orders a
// mapping's credentials; each answers
// {"Error","Emsg","ReturnValues"} (ReturnValues: the form field at fault, which the page marks). A secret (password, second password, SSH key, API key, JSON key, client secret) is stored encrypted with the
// credential key; that encryption is the product's hidden code (the scanning service's PasswordEncoder), so a credential that
// brings a secret is refused and nothing is written.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;

namespace LS.CF
{
    public static class Credentialsactions
    {
        private static readonly string[] SecretFields = { "password", "password2", "passwordsudo", "sshKey", "apikey", "jsonKey", "clientSecret" };

        public static Credential LoadCredential(int id)
        {
            DataRow r = DB.ExecuteDataset("SELECT CredID, Credname, Credtype, Username, SSHKey, CertificateThumbprint FROM tsysCredentials WHERE CredID = @id",
                DB.NewDBParameter("@id", id)).Rows.Cast<DataRow>().FirstOrDefault();
            if (r == null) throw new HttpException(404, "The credential does not exist.");
            var type = (CredentialType)Convert.ToInt32(r["Credtype"]);
            return new Credential
            {
                CredId = Convert.ToInt32(r["CredID"]), CredName = r["Credname"].ToString(), CredType = type, Username = r["Username"] as string,
                CertificateThumbprint = r["CertificateThumbprint"] as string,
                SshSubType = type != CredentialType.Ssh ? SshCredentialSubType.None : r["SSHKey"] is string key && key.Length > 0 ? SshCredentialSubType.SshCertificate : SshCredentialSubType.Ssh,
            };
        }

        public static void Load(object sender, EventArgs e, ref DataTable scanServers, ref List<string> servers64Bit)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
            {
                string error;
                switch ((request["action"] ?? "").ToLowerInvariant())
                {
                    case "addcred": error = Save(request, null); break;
                    case "editcred": error = Save(request, int.TryParse(request["id"], out int id) ? id : (int?)-1); break;
                    case "delcred": error = Delete(request); break;
                    case "deleteassignedcred": error = Unassign(request); break;
                    case "creddomainprior": error = SavePriority(request); break;
                    default: return;
                }
                if (error == null) Controllers.UpdateController.Update(Enums.UpdateItem.Credentials);   // the service reloads credentials and their mappings
                context.Response.ContentType = "text/plain";
                context.Response.Write("{\"Error\":" + (error != null ? "true" : "false") + ",\"Emsg\":\"" + HttpUtility.JavaScriptStringEncode(error ?? "") +
                                       "\",\"ReturnValues\":{" + (error == null ? "" : "\"" + FieldAtFault(error) + "\":\"" + HttpUtility.JavaScriptStringEncode(error) + "\"") + "}}");
                context.Response.End();
                return;
            }
            scanServers = DB.ExecuteDataset("SELECT ServerName AS Servername FROM tsysASServers ORDER BY ServerName");
            servers64Bit = scanServers.Rows.Cast<DataRow>().Select(r => r["Servername"].ToString()).ToList();
        }

        private static string Save(HttpRequest request, int? id)
        {
            var form = request.Form;
            string name = (form["name"] ?? "").Trim();
            if (id == null || name.Length > 0 || form["name"] != null)
            {
                if (name.Length == 0) return "The credential name is required.";
                if (name.Length > 100) return "The allowed max. characters of the name field is 100.";
                if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCredentials WHERE Credname = @name AND CredID <> @id",
                        DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", id ?? 0))) > 0)
                    return "This credential name is already in use.";
            }
            int typeValue = int.TryParse(form["type"] ?? form["credtype"], out int t) ? t : 0;
            if (!Enum.IsDefined(typeof(CredentialType), typeValue)) return "Choose a credential type.";
            if (id != null && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id))) == 0)
                return "The credential no longer exists.";
            if (SecretFields.Any(f => !string.IsNullOrEmpty(form[f]) && form[f] != "*****"))
                return "The credential's secret can't be stored: its encryption is not available in this installation.";
            string login = form["login"] ?? "";
            if (id == null)
                DB.ExecuteNonQuery("INSERT INTO tsysCredentials (Credname, Credtype, Username) VALUES (@name, @type, @login)",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@type", typeValue), DB.NewDBParameter("@login", login));
            else
                DB.ExecuteNonQuery("UPDATE tsysCredentials SET Credname = COALESCE(NULLIF(@name, ''), Credname), Username = @login WHERE CredID = @id",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@login", login), DB.NewDBParameter("@id", id));
            return null;
        }

        private static string FieldAtFault(string error) =>
            error.Contains("name") ? "name" : error.Contains("secret") ? "password" : error.Contains("type") ? "type" : "id";

        // the tables that map a credential to a target (the scanning service reads them)
        private static readonly string[] MappingTables =
        {
            "tsysIPRangeCredentials", "tsysDomainCredentials", "tsysUniqueWindowsCredentials", "tsysUniqueIpCredentials", "tsysO365ScanningTargetCredentials",
            "tsysO365V2ScanningTargetCredentials", "tsysAzureScanningTargetCredentials", "tsysAzureAdScanningTargetCredentials", "tsysIntuneScanningTargetCredentials",
            "tsysIntuneV2ScanningTargetCredentials", "tsysChromeOsScanningTargetCredentials", "tsysSccmScanningTargetCredentials", "tsysAirWatchScanningTargetCredentials",
            "tsysAwsScanningRegionCredentials",
        };

        private static string Delete(HttpRequest request)
        {
            int.TryParse(request["id"], out int id);
            foreach (string table in MappingTables) DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE CredID = @id", DB.NewDBParameter("@id", id));
            return DB.ExecuteNonQuery("DELETE FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id)) == 0 ? "The credential no longer exists." : null;
        }

        private static string Unassign(HttpRequest request)
        {
            int.TryParse(request["CredID"], out int credId);
            if (!MappingTable(request["type"], out string table, out string key)) return "This mapping can't be changed here.";
            int rows = DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE CredID = @cred AND " + key + " = @id",
                DB.NewDBParameter("@cred", credId), DB.NewDBParameter("@id", request["id"] ?? ""));
            return rows == 0 ? "The credential is not assigned there." : null;
        }

        /// <summary>The mapping table and its target column of a mapping type (the list's type: its CredentialMappingType name).</summary>
        private static bool MappingTable(string type, out string table, out string key)
        {
            switch ((type ?? "").ToLowerInvariant())
            {
                case "domain": table = "tsysDomainCredentials"; key = "Domain"; return true;
                case "iprange": table = "tsysIPRangeCredentials"; key = "IprangeID"; return true;
                case "ip": table = "tsysUniqueIpCredentials"; key = "IpAddress"; return true;
                case "windows": table = "tsysUniqueWindowsCredentials"; key = "AssetUnique"; return true;
                default: table = key = null; return false;
            }
        }

        /// <summary>CredDomainPrior (&amp;domain=: the mapping's target, &amp;type=): a mapping's credentials dragged into a new order, posted as
        /// the sortable list serializes its items ("position_CredID" ids: 1[]=CredID&amp;2[]=CredID… in the new order); each gets its place as
        /// its priority.</summary>
        private static string SavePriority(HttpRequest request)
        {
            if (!MappingTable(request["type"], out string table, out string key)) return "This mapping can't be changed here.";
            var order = request.Form.AllKeys.Where(k => k != null && k.EndsWith("[]")).SelectMany(k => request.Form.GetValues(k))
                .Select(v => int.TryParse(v, out int id) ? id : 0).ToList();
            for (int i = 0; i < order.Count; i++)
                DB.ExecuteNonQuery("UPDATE " + table + " SET Priority = @priority WHERE " + key + " = @target AND CredID = @cred",
                    DB.NewDBParameter("@priority", i + 1), DB.NewDBParameter("@target", request["domain"] ?? ""), DB.NewDBParameter("@cred", order[i]));
            return null;
        }
    }
}
