using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.CF
{
    /// <summary>The helpdesk e-mail page's actions (configuration/HelpdeskEmail/HelpdeskEmailActions.aspx); the dialogs (GET) are the page's own.
    /// Posted: editsetting (field, type: 1 text or choice, 2 checkbox "on"/"", 3 choice; value: JSON {field: value}, the footer (field=footer)
    /// URI-encoded text; answers the stored text), addfilter (type 1 subject, 2 attachment, 3 content, 4 sender; answers the new id),
    /// editfilter (id; filter: JSON {filter}), deletefilter (id), deleteemailaccount (accountid), changedefaultaccount (accountid),
    /// testEmailSettings (asks the scanning service that handles mail to test every account: TestRequested). testemailaccounts (GET)
    /// answers per account [id, state: 2 testing, 1 an error, 0 fine; -, -, incoming error ('' fine, -1 not used), outgoing error, last tried].</summary>
    public static class HelpdeskEmailActions
    {
        /// <summary>Settings of htblsettings the helpdesk pages may change (the e-mail page's and the knowledge base options').</summary>
        private static readonly HashSet<string> SettingFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "emailprefix", "footer", "footertype", "disablenoteemails", "rejectunknownid", "addnewclient", "cannotaddclient", "cannotaddclienttext",
            "accepteddomains", "threshold", "timeout", "kbenabled", "kbagentonly", "kbsort", "kbattachmentstop", "maxkbarticles", "showkbembeddedimages",
        };

        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            string answer;
            switch (request["action"])
            {
                case "editsetting" when request.HttpMethod == "POST":
                    answer = EditSetting(request);
                    break;
                case "addfilter" when request.HttpMethod == "POST":
                    if (!int.TryParse(request["type"], out var type) || type < 1 || type > 4) { answer = Error("Unknown filter type."); break; }
                    answer = Rows(new object[] { DB.ExecuteScalar("INSERT INTO htblemailfilters (type, filter) VALUES (@type, ''); SELECT LAST_INSERT_ID()", DB.NewDBParameter("@type", type)).ToString() });
                    break;
                case "editfilter" when request.HttpMethod == "POST":
                    var filter = JObject.Parse(request.Form["filter"] ?? "{}")["filter"]?.ToString();
                    answer = filter == null ? Error("No filter was sent.") :
                        Changed(DB.ExecuteNonQuery("UPDATE htblemailfilters SET filter = @filter WHERE filterid = @id", DB.NewDBParameter("@filter", filter), DB.NewDBParameter("@id", Id(request["id"]))), "This filter does not exist.");
                    break;
                case "deletefilter" when request.HttpMethod == "POST":
                    answer = Changed(DB.ExecuteNonQuery("DELETE FROM htblemailfilters WHERE filterid = @id", DB.NewDBParameter("@id", Id(request["id"]))), "This filter does not exist.");
                    break;
                case "deleteemailaccount" when request.HttpMethod == "POST":
                    var account = Id(request["accountid"]);
                    DB.ExecuteNonQuery("DELETE FROM htblemailaccountaliases WHERE accountid = @id", DB.NewDBParameter("@id", account));
                    answer = DB.ExecuteNonQuery("DELETE FROM htblemailaccounts WHERE accountid = @id", DB.NewDBParameter("@id", account)) == 0
                        ? Error("This e-mail account does not exist.")
                        : JsonConvert.SerializeObject(new { Error = false, action = "deleteemailaccount", accountid = account });
                    break;
                case "changedefaultaccount" when request.HttpMethod == "POST":
                    var chosen = Id(request["accountid"]);
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblemailaccounts WHERE accountid = @id", DB.NewDBParameter("@id", chosen))) == 0) { answer = Error("This e-mail account does not exist."); break; }
                    DB.ExecuteNonQuery("UPDATE htblemailaccounts SET `default` = CASE WHEN accountid = @id THEN 1 ELSE 0 END", DB.NewDBParameter("@id", chosen));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "testEmailSettings" when request.HttpMethod == "POST":
                    DB.ExecuteNonQuery("UPDATE htblemailaccounts SET TestRequested = 1");
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "testemailaccounts":
                    answer = Rows(DB.ExecuteDataset("SELECT accountid, noincoming, nooutgoing, TestRequested, IncomingStatus, OutgoingStatus, IncomingError, OutgoingError, LastTried FROM htblemailaccounts ORDER BY accountid")
                        .Rows.Cast<DataRow>().Select(TestRow).ToArray<object>());
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(answer);
            context.Response.End();
        }

        /// <summary>Stores one helpdesk setting (editsetting, also posted by the knowledge base options to the helpdesk setup actions).</summary>
        public static string EditSetting(HttpRequest request)
        {
            var field = request["field"] ?? "";
            if (!SettingFields.Contains(field)) return Error("This setting cannot be changed here.");
            var posted = request.Form["value"] ?? "";
            string value;
            if (field == "footer") value = Uri.UnescapeDataString(posted);
            else
            {
                try { value = JObject.Parse(posted)[field]?.ToString(); }
                catch (JsonReaderException) { value = null; }
                if (value == null) return Error("No value was sent.");
                if (request["type"] == "2") value = value == "on" ? "1" : "0";
            }
            try { DB.ExecuteNonQuery("UPDATE htblsettings SET " + field + " = @value", DB.NewDBParameter("@value", value)); }
            catch (System.Data.Common.DbException) { return Error("This value does not fit the setting."); }
            return Rows(new object[] { new object[] { value } });
        }

        private static object[] TestRow(DataRow r)
        {
            string Side(bool unused, object status, object error) => unused ? "-1" : status is DBNull || Convert.ToInt32(status) == 0 ? "" : error as string ?? "";
            var incoming = Side(Convert.ToBoolean(r["noincoming"]), r["IncomingStatus"], r["IncomingError"]);
            var outgoing = Side(Convert.ToBoolean(r["nooutgoing"]), r["OutgoingStatus"], r["OutgoingError"]);
            var state = Convert.ToBoolean(r["TestRequested"]) ? "2" : (incoming != "" && incoming != "-1") || (outgoing != "" && outgoing != "-1") ? "1" : "0";
            var tried = r["LastTried"] is DateTime t ? t.ToString(User.Current().DateTimeFormat) : "";
            return new object[] { r["accountid"].ToString(), state, "", "", incoming, outgoing, tried, "false", "false" };
        }

        private static int Id(string id) => int.TryParse(id, out var n) ? n : -1;
        private static string Error(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
        private static string Rows(object[] rows) => JsonConvert.SerializeObject(new { Error = false, AddedRows = rows });
        private static string Changed(int count, string missing) => count == 0 ? Error(missing) : JsonConvert.SerializeObject(new { Error = false });
    }
}
