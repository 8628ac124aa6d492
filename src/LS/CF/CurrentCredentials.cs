// The credentials list of the credentials page (Scanning/Credentials/CurrentCredentials.aspx?page=&credentialssort=&credentialsorder=):
// 100 stored credentials a page with their type, login and whether a mapping uses them; hasherror when a stored secret was
// encrypted with another key than the scanning service's (KeyHashValid 0); amount: all credentials.
using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;

namespace LS.CF
{
    public static class CurrentCredentials
    {
        public static void Load(object sender, EventArgs e, ref DataTable credentials, ref DataTable globalcredentials, ref bool hasherror, ref int amount)
        {
            var request = HttpContext.Current.Request;
            User.Current().CheckRoleRedirect(Permission.Manage_Scanning);
            int page = Math.Max(0, int.TryParse(request["page"], out int p) ? p : 0);
            string order = request["credentialsorder"] == "desc" ? "DESC" : "ASC";
            string sortColumn;
            switch (request["credentialssort"])
            {
                case "1": sortColumn = "Credtype"; break;
                case "3": sortColumn = "Username"; break;
                default: sortColumn = "Credname"; break;
            }
            string inUse = string.Join(" OR ", new[] { "tsysIPRangeCredentials", "tsysDomainCredentials", "tsysUniqueWindowsCredentials", "tsysUniqueIpCredentials" }
                .Select(t => "EXISTS (SELECT 1 FROM " + t + " m WHERE m.CredID = c.CredID)"));
            credentials = DB.ExecuteDataset("SELECT c.CredID, c.Credname, c.Credtype, COALESCE(c.Username, '') AS Username, c.KeyHashValid, CASE WHEN " + inUse + " THEN 1 ELSE 0 END AS InUse " +
                                            "FROM tsysCredentials c ORDER BY " + sortColumn + " " + order + ", c.CredID LIMIT 100 OFFSET @offset", DB.NewDBParameter("@offset", page * 100));
            credentials.Columns.Add("Type");
            foreach (DataRow r in credentials.Rows)
                r["Type"] = Extensions.EnumExtension.GetDescription((CredentialType)Convert.ToInt32(r["Credtype"]));
            globalcredentials = credentials.Clone();
            hasherror = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCredentials WHERE KeyHashValid = 0")) > 0;
            amount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCredentials"));
        }
    }
}
