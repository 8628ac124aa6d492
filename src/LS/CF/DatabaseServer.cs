using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.Warranty;

namespace LS.CF
{
    /// <summary>The server options page (Configuration/ServerOptions/Default.aspx?server=): one scanning server's settings (tsysASServers).
    /// Its boxes and fields carry the names of the server's columns (the few that differ are in <see cref="Columns"/>): a GET shows
    /// the stored values, the page's post (the whole form) stores them. Boxes and fields with no column are shown and not stored, and a
    /// new proxy password is refused: it is kept encrypted with the server's credential key, which is the product's hidden code.</summary>
    public static class DatabaseServer
    {
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["DELSCCMCOMPDAYS"] = "DelSccmDataDays", ["chkscanevwarning"] = "EVwarning", ["chkscanevinformation"] = "EVinfo", ["chkscanevsuccess"] = "EVsuccess",
            ["chkscanevfailure"] = "EVfailure", ["fallbackScanning"] = "DoFallbackScanning"
        };

        public static void Load(ref string ServerName, ref List<ScanServer> Servers, ref bool ServerDown, ref bool HasCloudConfiguration,
            ref bool MigrateToNetworkDiscovery, ref Enums.BlockInOnPrem BlockInOnPrem, ref List<WarrantyApiKey> WarrantyApiKeys,
            ref List<InvalidWarrantySerial> InvalidWarrantySerials)
        {
            var context = HttpContext.Current;
            var servers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY ServerName");
            Servers = servers.Rows.Cast<DataRow>().Select(r => new ScanServer
            {
                ServerName = (string)r["ServerName"], IomtCleanup = Convert.ToBoolean(r["IomtCleanup"]),
                EnableAssetRecognition = r["EnableAssetRecognition"] is DBNull ? (bool?)null : Convert.ToBoolean(r["EnableAssetRecognition"]),
                EnableWarrantyScanning = Convert.ToBoolean(r["EnableWarrantyScanning"]),
            }).ToList();
            var requested = context.Request["server"];
            var row = servers.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals((string)r["ServerName"], requested, StringComparison.OrdinalIgnoreCase))
                      ?? servers.Rows.Cast<DataRow>().FirstOrDefault();
            ServerName = row == null ? "" : (string)row["ServerName"];
            ServerDown = row == null;
            HasCloudConfiguration = new CloudConfigurationController(new CloudConfigurationRepository()).GetHasCloudConfiguration();
            MigrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig") is DBNull);
            BlockInOnPrem = Enums.BlockInOnPrem.None;
            WarrantyApiKeys = Controllers.Warranty.WarrantyApiKeyController.GetAll();
            InvalidWarrantySerials = DB.ExecuteDataset("SELECT s.InvalidWarrantySerialId, s.Serialnumber, s.Message, s.Added, MIN(a.AssetID) AS AssetID, MIN(a.AssetName) AS AssetName " +
                "FROM tsysInvalidWarrantySerial s LEFT JOIN tblAssetCustom c ON c.Serialnumber = s.Serialnumber LEFT JOIN tblAssets a ON a.AssetID = c.AssetID " +
                "GROUP BY s.InvalidWarrantySerialId, s.Serialnumber, s.Message, s.Added ORDER BY s.Serialnumber").Rows.Cast<DataRow>().Select(r => new InvalidWarrantySerial
            {
                InvalidWarrantySerialId = Convert.ToInt32(r["InvalidWarrantySerialId"]), Serialnumber = (string)r["Serialnumber"], Message = r["Message"] as string,
                Added = Convert.ToDateTime(r["Added"]), AssetId = r["AssetID"] is DBNull ? (int?)null : Convert.ToInt32(r["AssetID"]), AssetName = r["AssetName"] as string,
            }).ToList();
            if (row == null || !(context.Handler is Page page)) return;

            var fields = Controls(page).Where(c => (c is CheckBox || c is TextBox) && c.ID != null)
                .Select(c => (control: c, column: Columns.TryGetValue(c.ID, out var name) ? name : c.ID))
                .Where(f => servers.Columns.Contains(f.column)).ToList();
            if (context.Request.HttpMethod != "POST")
            {
                foreach (var (control, column) in fields)
                    if (control is CheckBox box) box.Checked = !(row[column] is DBNull) && Convert.ToBoolean(row[column]);
                    else if (string.Equals(column, "ProxyPassword", StringComparison.OrdinalIgnoreCase)) ((TextBox)control).Text = "";
                    else ((TextBox)control).Text = Convert.ToString(row[column]);
                return;
            }
            var form = context.Request.Form;
            var sets = new List<string>();
            var parameters = new List<IDbDataParameter>();
            foreach (var (control, column) in fields)
            {
                var posted = form[control.UniqueID];
                object value;
                if (control is CheckBox) value = posted != null && posted != "false";
                else if (string.Equals(column, "ProxyPassword", StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(posted) || posted == "*****") continue;
                    Refuse(context, "The proxy password can't be stored: its encryption is not available in this installation.");
                    return;
                }
                else if (posted == null) continue;
                else if (servers.Columns[column].DataType == typeof(string)) value = posted;
                else if (long.TryParse(posted.Trim(), out var number)) value = number;
                else if (posted.Trim().Length == 0 && servers.Columns[column].AllowDBNull) value = DBNull.Value;
                else { Refuse(context, Tr.Do("Not a number") + ": " + control.ID); return; }
                sets.Add("`" + servers.Columns[column].ColumnName + "` = @p" + sets.Count);
                parameters.Add(DB.NewDBParameter("@p" + (sets.Count - 1), value));
            }
            if (sets.Count > 0)
            {
                parameters.Add(DB.NewDBParameter("@server", ServerName));
                DB.ExecuteNonQuery("UPDATE tsysASServers SET " + string.Join(", ", sets) + " WHERE ServerName = @server", parameters.ToArray());
            }
            context.Response.Clear();
            context.Response.End();
        }

        private static void Refuse(HttpContext context, string message)
        {
            context.Response.Clear();
            context.Response.StatusCode = 400;
            context.Response.Write(HttpUtility.HtmlEncode(message));
            context.Response.End();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandchild in Controls(child)) yield return grandchild;
            }
        }
    }
}
