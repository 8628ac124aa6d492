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
    /// addemailaccount and editemailaccount (id; the account form, see SaveAccount), editfilter (id; filter: JSON {filter}), deletefilter (id), deleteemailaccount (accountid), changedefaultaccount (accountid),
    /// testEmailSettings (asks the scanning service that handles mail to test every account: TestRequested), dispatchingsort (ids: the dispatching
    /// rules in their new order), autoclosechange (a closing rule's times and mails), deleterule (ruleid), deleteautomaticclose (autocloseid), the config
    /// tables' cell edits (emailaccounts, tbldispatching, tblautomaticclose: value; answers the cell's text as AddedRows[0][0]). testemailaccounts (GET)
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
                case "addemailaccount" when request.HttpMethod == "POST":
                case "editemailaccount" when request.HttpMethod == "POST":
                    answer = SaveAccount(request, request["action"] == "editemailaccount");
                    break;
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
                case "dispatchingsort" when request.HttpMethod == "POST":
                    // the rules' ids in the order the table now shows them; the page and the rule dialogs read them by sortorder
                    var order = (request.Form["ids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < order.Length; i++)
                        DB.ExecuteNonQuery("UPDATE htblspecialrules SET sortorder = @order WHERE ruleid = @id", DB.NewDBParameter("@order", i), DB.NewDBParameter("@id", Id(order[i].Trim())));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "autoclosechange" when request.HttpMethod == "POST":
                    answer = AutoCloseChange(request.Form);
                    break;
                case "deleterule" when request.HttpMethod == "POST":
                    var rule = DB.NewDBParameter("@id", Id(request["ruleid"]));
                    DB.ExecuteNonQuery("DELETE FROM htblspecialrulestaskagents WHERE ruletaskid IN (SELECT taskid FROM htblspecialrulestasks WHERE ruleid = @id)", rule);
                    DB.ExecuteNonQuery("DELETE FROM htblspecialrulestaskteams WHERE ruletaskid IN (SELECT taskid FROM htblspecialrulestasks WHERE ruleid = @id)", DB.NewDBParameter("@id", rule.Value));
                    foreach (var table in new[] { "htblspecialrulestasks", "htblspecialrulesactions", "htblspecialrulesconditions" })
                        DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE ruleid = @id", DB.NewDBParameter("@id", rule.Value));
                    answer = Changed(DB.ExecuteNonQuery("DELETE FROM htblspecialrules WHERE ruleid = @id", DB.NewDBParameter("@id", rule.Value)), "This rule does not exist.");
                    break;
                case "deleteautomaticclose" when request.HttpMethod == "POST":
                    var close = Id(request["autocloseid"]);
                    DB.ExecuteNonQuery("DELETE FROM htblautomaticclosetickettypes WHERE autocloseid = @id", DB.NewDBParameter("@id", close));
                    DB.ExecuteNonQuery("DELETE FROM htblautomaticcloseticketstates WHERE autocloseid = @id", DB.NewDBParameter("@id", close));
                    answer = Changed(DB.ExecuteNonQuery("DELETE FROM htblautomaticclose WHERE autocloseid = @id", DB.NewDBParameter("@id", close)), "This rule does not exist.");
                    break;
                case "emailaccounts":       // the config tables' cells edited (value): an account's display name, a dispatching rule's
                case "tbldispatching":      // name or description (the one the row's post leaves out), a closing rule's name
                case "tblautomaticclose":
                    answer = EditCell(request.Form, request["action"]);
                    break;
                case "basicemailauthentication": // the page's notice about basic authentication: Emsg "1" while an account uses it, as the page's load finds
                    answer = JsonConvert.SerializeObject(new { Error = false, Emsg = WS.HelpdeskEmail.BasicAuthenticationConfigured() ? "1" : "0" });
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
            var name = request["field"] ?? "";
            var field = name == "disableemails" ? "disablenoteemails" : name;   // the page's box for the column it shows checked
            if (!SettingFields.Contains(field) && field != "servername") return Error("This setting cannot be changed here.");
            var posted = request.Form["value"] ?? "";
            string value;
            if (field == "footer") value = Uri.UnescapeDataString(posted);
            else
            {
                try { value = JObject.Parse(posted)[name]?.ToString(); }
                catch (JsonReaderException) { value = null; }
                if (value == null) return Error("No value was sent.");
                if (request["type"] == "2") value = value == "on" ? "1" : "0";
            }
            // the helpdesk mailserver select: the server that sends and reads the mail (tsysASServers.Mailserver, as the service sets it; "0" none)
            if (field == "servername") DB.ExecuteNonQuery("UPDATE tsysASServers SET Mailserver = CASE WHEN ServerName = @value THEN 1 ELSE 0 END", DB.NewDBParameter("@value", value));
            else try { DB.ExecuteNonQuery("UPDATE htblsettings SET " + field + " = @value", DB.NewDBParameter("@value", value)); }
            catch (System.Data.Common.DbException) { return Error("This value does not fit the setting."); }
            Global.LoadHelpdeskSetup(HttpContext.Current.Application);
            return Rows(new object[] { new object[] { value } });
        }

        /// <summary>The account form's fields: the add form's names, and the edit form's where they differ.</summary>
        private static readonly (string Column, string Add, string Edit)[] AccountFields =
        {
            ("displayname", "displayname", "displayname2"), ("address", "address", "address2"), ("protocol", "protocol", "protocol3"),
            ("incomingmailserver", "mailserver", "mailserver2"), ("serverport", "serverport", "serverport2"), ("sslincoming", "ssl", "ssl3"),
            ("usernameincoming", "username", "username3"), ("passwordincoming", "password", "password3"), ("inboxfolders", "inboxfolders", "inboxfolders2"),
            ("archivefolder", "archivefolder", "archivefolder2"), ("trashfolder", "ignoredfolder", "ignoredfolder2"), ("protocoloutgoing", "protocol2", "protocol4"),
            ("SMTPserver", "SMTPserver", "SMTPserver2"), ("SMTPport", "SMTPport", "SMTPport2"), ("ssloutgoing", "ssl2", "ssl4"),
            ("usernameoutgoing", "username2", "username4"), ("passwordoutgoing", "password2", "password4"),
            ("graphendpointincoming", "graphEndpointIncomingAdd", "graphEndpointIncomingEdit"), ("graphendpointoutgoing", "graphEndpointOutgoingAdd", "graphEndpointOutgoingEdit"),
            ("ClientIdIncoming", "clientIdIncoming", "clientIdIncoming"), ("TenantIdIncoming", "tenantIdIncoming", "tenantIdIncoming"),
            ("ClientSecretIncoming", "clientSecretIncoming", "clientSecretIncoming"), ("ClientIdOutgoing", "clientIdOutgoing", "clientIdOutgoing"),
            ("TenantIdOutgoing", "tenantIdOutgoing", "tenantIdOutgoing"), ("ClientSecretOutgoing", "clientSecretOutgoing", "clientSecretOutgoing"),
        };
        private static readonly (string Column, string Add, string Edit)[] AccountChecks =
        {
            ("authenticationincoming", "authentication", "authentication3"), ("authenticationoutgoing", "authentication2", "authentication4"),
            ("noincoming", "noincomingmail", "noincomingmail"), ("nooutgoing", "nooutgoingmail", "nooutgoingmail"),
        };
        private static readonly HashSet<string> Secrets = new HashSet<string> { "passwordincoming", "passwordoutgoing", "ClientSecretIncoming", "ClientSecretOutgoing" };

        /// <summary>Adds an account from the add form, or changes the one of id from the edit form (a secret posted as the mask ***** keeps
        /// the stored one), with its aliases (aliasteller of them, aliasemailN/aliasemailnameN); the first account made is the default.
        /// Answers the row the accounts table shows, or the form's mistake.</summary>
        private static string SaveAccount(HttpRequest request, bool edit)
        {
            var form = request.Form;
            string Field((string Column, string Add, string Edit) f) => form[edit ? f.Edit : f.Add];
            var values = AccountFields.Where(f => Field(f) != null && !(edit && Secrets.Contains(f.Column) && Field(f) == "*****"))
                .ToDictionary(f => f.Column, f => (object)Field(f));
            foreach (var c in AccountChecks) values[c.Column] = Field(c) == "on";
            if (string.IsNullOrWhiteSpace(values.TryGetValue("displayname", out var name) ? name as string : null)) return Error("The display name is required.");
            if (!(values.TryGetValue("address", out var address) && address is string a && a.Contains("@"))) return Error("A valid e-mail address is required.");
            foreach (var number in new[] { "protocol", "protocoloutgoing", "serverport", "SMTPport", "sslincoming", "ssloutgoing", "graphendpointincoming", "graphendpointoutgoing" })
                if (values.TryGetValue(number, out var v))
                {
                    if (string.IsNullOrEmpty(v as string)) values[number] = DBNull.Value;
                    else if (int.TryParse((string)v, out var n)) values[number] = n;
                    else return Error("The " + number + " field takes a number.");
                }
            if (values.TryGetValue("protocol", out var p) && !(p is DBNull) && !Enum.IsDefined(typeof(IncomingMailProtocol), (byte)(int)p)) return Error("Unknown incoming protocol.");
            if (values.TryGetValue("protocoloutgoing", out var po) && !(po is DBNull) && !Enum.IsDefined(typeof(OutgoingMailProtocol), (byte)(int)po)) return Error("Unknown outgoing protocol.");

            var parameters = values.Select(v => DB.NewDBParameter("@" + v.Key, v.Value)).ToList();
            int id;
            if (edit)
            {
                id = Id(request["id"]);
                parameters.Add(DB.NewDBParameter("@id", id));
                if (DB.ExecuteNonQuery("UPDATE htblemailaccounts SET " + string.Join(", ", values.Keys.Select(k => k + " = @" + k)) + " WHERE accountid = @id", parameters.ToArray()) == 0)
                    return Error("This e-mail account does not exist.");
            }
            else
            {
                values["default"] = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblemailaccounts")) == 0;
                parameters.Add(DB.NewDBParameter("@default", values["default"]));
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblemailaccounts (" + string.Join(", ", values.Keys.Select(k => "`" + k + "`")) + ") VALUES (" +
                                                      string.Join(", ", values.Keys.Select(k => "@" + k)) + "); SELECT LAST_INSERT_ID()", parameters.ToArray()));
            }
            DB.ExecuteNonQuery("DELETE FROM htblemailaccountaliases WHERE accountid = @id", DB.NewDBParameter("@id", id));
            int.TryParse(form["aliasteller"], out var aliases);
            for (var i = 0; i <= aliases; i++)
                if (!string.IsNullOrWhiteSpace(form["aliasemail" + i]))
                    DB.ExecuteNonQuery("INSERT IGNORE INTO htblemailaccountaliases (accountid, displayname, email) VALUES (@id, @name, @email)",
                        DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", form["aliasemailname" + i] ?? ""), DB.NewDBParameter("@email", form["aliasemail" + i].Trim()));
            DB.ExecuteNonQuery("UPDATE htblemailaccounts SET TestRequested = 1 WHERE accountid = @id", DB.NewDBParameter("@id", id));
            return edit ? Rows(new object[] { new object[] { HttpUtility.HtmlEncode(name), "1" } })
                        : Rows(new object[] { new object[] { "", id.ToString(), name } });
        }

        /// <summary>A closing rule's row as edited in the table (autoclosechange): the time until the first follow-up, until close pending and
        /// until closed (time1-3, a whole number of hours or days: day1-3 "1" days, "0" hours) and whether the first two send their mail (mail1-2).</summary>
        private static string AutoCloseChange(System.Collections.Specialized.NameValueCollection form)
        {
            var parameters = new List<System.Data.IDbDataParameter> { DB.NewDBParameter("@id", Id(form["id"])) };
            for (var n = 1; n <= 3; n++)
            {
                if (!int.TryParse(form["time" + n], out var time) || time < 0) return Error("The time takes a whole number of hours or days.");
                parameters.Add(DB.NewDBParameter("@time" + n, time));
                parameters.Add(DB.NewDBParameter("@day" + n, form["day" + n] == "1"));
            }
            parameters.Add(DB.NewDBParameter("@mail1", form["mail1"] == "1"));
            parameters.Add(DB.NewDBParameter("@mail2", form["mail2"] == "1"));
            return Changed(DB.ExecuteNonQuery("UPDATE htblautomaticclose SET time1 = @time1, day1 = @day1, mail1 = @mail1, time2 = @time2, day2 = @day2, mail2 = @mail2, " +
                "time3 = @time3, day3 = @day3 WHERE autocloseid = @id", parameters.ToArray()), "This rule does not exist.");
        }

        private static string EditCell(System.Collections.Specialized.NameValueCollection form, string table)
        {
            var (sqlTable, key, column) = table == "emailaccounts" ? ("htblemailaccounts", "accountid", "displayname")
                : table == "tbldispatching" ? ("htblspecialrules", "ruleid", form["name"] == null ? "name" : "description")
                : ("htblautomaticclose", "autocloseid", "name");
            var value = (form["value"] ?? "").Trim();
            if (value.Length == 0 && column != "description") return Error("The name is required.");
            var changed = DB.ExecuteNonQuery("UPDATE " + sqlTable + " SET " + column + " = @value WHERE " + key + " = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", Id(form[key])));
            return changed == 0 ? Error("This row does not exist.") : Rows(new object[] { new object[] { HttpUtility.HtmlEncode(value) } });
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
