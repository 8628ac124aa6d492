// configuration/Emailalerts: Emailactions.aspx?action=addeventalert lists the events of the scanned event logs by source and
// event id (most frequent first) to pick an alert from; ?action=geteventdetails writes the latest text of one of them.
// Mailreports.aspx posts the reports chosen in its list ("selected": a JSON array of their
// Reportquery values) to be sent by mail; they join the e-mail alerts page's report list (tsysreports.Sendmail).
// The page's config tables (041's js/ConfigTable.js.aspx) post here too: the mail groups (edittsysmailgroups: add form, name and
// members edited, deltsysMailgroups), the mailed reports (SELECT/CHKedittsysreports, deledittsysreports, their time schedules of
// tsysDeploymentSchedules by name in tsysAlertTimeSchedules), the event log alerts (edittsyseventalerts: added from a picked event,
// name edited, SELECT: the mail group, deltsyseventalerts) and their filters (tsysEventfilter: addneweventfilter, tblAlertDetails,
// SELECTtblAlertDetails, delalertdetails), and the mail settings' test (testmailconfig: sends a test mail through the stored SMTP server).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class Emailactions
    {
        public static void Load(ref System.Data.DataTable result)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "addmailgroup" when request.HttpMethod == "POST":
                case "edittsysmailgroups":
                    SaveMailgroup(request, ret);
                    break;
                case "deltsysMailgroups":
                    var group = HttpUtility.HtmlDecode(request.Form["Mailgroup"] ?? "");
                    DB.ExecuteNonQuery("DELETE FROM tsysmailgroups WHERE MailgroupID = @id", DB.NewDBParameter("@id", Number(request.Form["MailgroupID"])));
                    DB.ExecuteNonQuery("UPDATE tsysreports SET Mailgroup = NULL WHERE Mailgroup = @group", DB.NewDBParameter("@group", group));
                    DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET Recipients = NULL WHERE Recipients = @group", DB.NewDBParameter("@group", group));
                    break;
                case "getemailgroups":   // the report and alert rows' group selects: text and value are the group's name
                    Answer(JsonConvert.SerializeObject(DB.ExecuteDataset("SELECT Mailgroup FROM tsysmailgroups ORDER BY Mailgroup").Rows.Cast<DataRow>()
                        .Select(r => (string)r["Mailgroup"]).Distinct().ToDictionary(g => g, g => g)));
                    return;
                case "getreportqueries":
                    Answer(JsonConvert.SerializeObject(DB.ExecuteDataset("SELECT Reportquery FROM tsysreports WHERE Sendmail = 1").Rows.Cast<DataRow>().Select(r => r["Reportquery"]).ToArray()));
                    return;
                case "SELECTedittsysreports":
                case "CHKedittsysreports":
                    SaveReport(request);
                    break;
                case "deledittsysreports":
                    var query = HttpUtility.HtmlDecode(request.Form["Reportquery"] ?? request["id"] ?? "");
                    DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail = 0 WHERE Reportquery = @query", DB.NewDBParameter("@query", query));
                    DB.ExecuteNonQuery("DELETE FROM tsysAlertTimeSchedules WHERE AlertId = @query", DB.NewDBParameter("@query", query));
                    break;
                case "getexportreporterrors":
                    foreach (DataRow r in DB.ExecuteDataset("SELECT Reportquery, ExportError, ErrorDate FROM tsysreports WHERE Sendmail = 1 AND IFNULL(ExportError, '') <> ''").Rows)
                        ret.AddedRows.Add(new object[] { r["Reportquery"], HttpUtility.HtmlEncode(r["ExportError"] + (r["ErrorDate"] is DateTime d ? " on " + d.ToString(User.Current().DateTimeFormat) : "")) });
                    break;
                case "gettimeschedules":
                    TimeSchedules(request);
                    return;
                case "addalerttimeschedules":   // the schedules' ids ("0": none) chosen for the report; the page shows them by name
                    var report = request["reportquery"] ?? "";
                    DB.ExecuteNonQuery("DELETE FROM tsysAlertTimeSchedules WHERE AlertId = @report", DB.NewDBParameter("@report", report));
                    foreach (var id in (request["selectedtimeschedules"] ?? "").Split(',').Select(Number).Where(i => i > 0))
                        DB.ExecuteNonQuery("INSERT INTO tsysAlertTimeSchedules (AlertId, ScheduleName) SELECT @report, ScheduleName FROM tsysDeploymentSchedules WHERE ScheduleID = @id",
                            DB.NewDBParameter("@report", report), DB.NewDBParameter("@id", id));
                    break;
                case "addeventalert" when request.HttpMethod == "POST":
                    AddEventAlert(request, ret);
                    break;
                case "edittsyseventalerts":   // the name cell edited
                    var alertname = (request.Form["value"] ?? "").Trim();
                    if (alertname.Length == 0) { ret.Error = true; ret.Emsg = "The alert name is required."; break; }
                    DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET Alertname = @name WHERE AlertID = @id", DB.NewDBParameter("@name", alertname), DB.NewDBParameter("@id", Number(request.Form["AlertID"])));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(alertname) });
                    break;
                case "SELECTedittsyseventalerts":   // the alert's mail group
                    var recipients = HttpUtility.HtmlDecode(request.Form["Mailgroup"] ?? "");
                    DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET Recipients = @group WHERE AlertID = @id", DB.NewDBParameter("@group", recipients == "" || recipients == "-1" ? null : recipients),
                        DB.NewDBParameter("@id", Number(request.Form["AlertID"])));
                    break;
                case "deltsyseventalerts":
                    DB.ExecuteNonQuery("DELETE FROM tsysEventfilter WHERE AlertID = @id", DB.NewDBParameter("@id", Number(request.Form["AlertID"])));
                    DB.ExecuteNonQuery("DELETE FROM tsysEventAlerts WHERE AlertID = @id", DB.NewDBParameter("@id", Number(request.Form["AlertID"])));
                    break;
                case "getalertdetails":   // the alert's filters, for the dialog's list
                    result = DB.ExecuteDataset("SELECT FilterID, Compare, Operator, IFNULL(Comparevalue, '') AS Comparevalue, @prefix AS PathPrefix FROM tsysEventfilter WHERE AlertID = @id ORDER BY FilterID",
                        DB.NewDBParameter("@prefix", General.PathPrefix()), DB.NewDBParameter("@id", Number(request["AlertID"])));
                    return;
                case "addneweventfilter":
                    var alert = Number(request["alertid"]);
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysEventAlerts WHERE AlertID = @id", DB.NewDBParameter("@id", alert))) == 0)
                    { ret.Error = true; ret.Emsg = "This alert does not exist."; break; }
                    var filter = DB.ExecuteScalar("INSERT INTO tsysEventfilter (AlertID, Compare, Operator, Comparevalue) VALUES (@id, 1, 1, ''); SELECT LAST_INSERT_ID()", DB.NewDBParameter("@id", alert));
                    ret.AddedRows.Add(new object[] { FilterSelect("Compare", CompareNames), FilterSelect("Operator", OperatorNames), filter.ToString(), "" });
                    break;
                case "tblAlertDetails":   // a filter's value edited
                    var comparevalue = (request.Form["value"] ?? "").Trim();
                    DB.ExecuteNonQuery("UPDATE tsysEventfilter SET Comparevalue = @value WHERE FilterID = @id", DB.NewDBParameter("@value", comparevalue), DB.NewDBParameter("@id", Number(request.Form["FilterID"])));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(comparevalue) });
                    break;
                case "SELECTtblAlertDetails":   // the changed select: Compare, Operator or (an event type filter) filter
                    var set = new[] { ("Compare", "Compare"), ("Operator", "Operator"), ("filter", "Comparevalue") }.Where(f => request.Form[f.Item1] != null).ToList();
                    foreach (var (field, column) in set)
                        DB.ExecuteNonQuery("UPDATE tsysEventfilter SET " + column + " = @value WHERE FilterID = @id", DB.NewDBParameter("@value", request.Form[field]), DB.NewDBParameter("@id", Number(request.Form["FilterID"])));
                    break;
                case "delalertdetails":
                    DB.ExecuteNonQuery("DELETE FROM tsysEventfilter WHERE FilterID = @id", DB.NewDBParameter("@id", Number(request.Form["FilterID"])));
                    break;
                case "testmailconfig":
                    TestMailConfig(ret);
                    break;
                case "addeventalert":
                    result = DB.ExecuteDataset("SELECT s.Sourcename, n.Eventcode, MAX(n.Eventtype) AS Eventtype, COUNT(*) AS total, s.SourcenameID FROM tblNtlog n" +
                                               " JOIN tblNtlogSource s ON s.Sourcename = n.Sourcename GROUP BY s.Sourcename, n.Eventcode, s.SourcenameID ORDER BY total DESC, s.Sourcename");
                    return;
                case "geteventdetails":
                    context.Response.Write(DB.ExecuteScalar("SELECT n.Message FROM tblNtlog n JOIN tblNtlogSource s ON s.Sourcename = n.Sourcename" +
                                                            " WHERE n.Eventcode = @code AND s.SourcenameID = @source ORDER BY n.TimeGenerated DESC LIMIT 1",
                        DB.NewDBParameter("@code", context.Request["EventID"]), DB.NewDBParameter("@source", context.Request["SourcenameID"])) as string ?? "");
                    context.Response.End();
                    break;
                default:
                    return;
            }
            Answer(ret.GetJson());
        }

        private static void Answer(string text)
        {
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(text);
            response.End();
        }

        private static int Number(string text) => int.TryParse(text, out var n) ? n : -1;

        /// <summary>The add form (Mailgroup, Members) or a cell of the groups' table edited (value; the edited cell's column is the one the
        /// row's post leaves out). A group's name is how reports and alerts name it: a new name is carried to them. An empty or taken name is refused.</summary>
        private static void SaveMailgroup(HttpRequest request, JsReturnObject ret)
        {
            var form = request.Form;
            var edit = request["action"] == "edittsysmailgroups";
            var id = Number(form["MailgroupID"]);
            var old = edit ? DB.ExecuteDataset("SELECT Mailgroup, Members FROM tsysmailgroups WHERE MailgroupID = @id", DB.NewDBParameter("@id", id)).Rows.Cast<DataRow>().FirstOrDefault() : null;
            if (edit && old == null) { ret.Error = true; ret.Emsg = "This e-mail group does not exist."; return; }
            var renaming = edit && form["Mailgroup"] == null;
            var name = (edit ? renaming ? form["value"] : (string)old["Mailgroup"] : form["Mailgroup"] ?? "").Trim();
            var members = (edit ? renaming ? (string)old["Members"] : form["value"] : form["Members"] ?? "").Trim();
            if (name.Length == 0) { ret.Error = true; ret.Emsg = "The group name is required."; return; }
            if ((!edit || renaming) && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysmailgroups WHERE Mailgroup = @name AND MailgroupID <> @id",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", id))) > 0)
            { ret.Error = true; ret.Emsg = "An e-mail group with this name already exists."; return; }
            if (!edit)
            {
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysmailgroups (Mailgroup, Members) VALUES (@name, @members); SELECT LAST_INSERT_ID()",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@members", members)));
                ret.AddedRows.Add(new object[] { id.ToString(), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(members) });
                return;
            }
            DB.ExecuteNonQuery("UPDATE tsysmailgroups SET Mailgroup = @name, Members = @members WHERE MailgroupID = @id",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@members", members), DB.NewDBParameter("@id", id));
            if (renaming)
            {
                DB.ExecuteNonQuery("UPDATE tsysreports SET Mailgroup = @name WHERE Mailgroup = @old", DB.NewDBParameter("@name", name), DB.NewDBParameter("@old", old["Mailgroup"]));
                DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET Recipients = @name WHERE Recipients = @old", DB.NewDBParameter("@name", name), DB.NewDBParameter("@old", old["Mailgroup"]));
            }
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(renaming ? name : members) });
        }

        /// <summary>A mailed report's row changed: its selects (AlertType "true" mail / "false" directory, ExportType; Mailgroup and the
        /// DateFormat key only when they are the one changed) or its Overwrite box.</summary>
        private static void SaveReport(HttpRequest request)
        {
            var form = request.Form;
            var sets = new List<string>();
            var parameters = new List<IDbDataParameter> { DB.NewDBParameter("@query", HttpUtility.HtmlDecode(form["Reportquery"] ?? form["row_id"] ?? "")) };
            void Set(string column, object value) { sets.Add(column + " = @" + column); parameters.Add(DB.NewDBParameter("@" + column, value)); }
            if (form["AlertType"] != null) Set("AlertType", form["AlertType"] == "true");
            if (int.TryParse(form["ExportType"], out var export)) Set("ExportType", export);
            if (form["Mailgroup"] != null) Set("Mailgroup", form["Mailgroup"] == "" ? null : form["Mailgroup"]);
            if (form["DateFormat"] != null) Set("DateFormat", User.Current().AcceptedDateFormats.TryGetValue(Number(form["DateFormat"]), out var format) ? format : null);
            if (form["Overwrite"] != null) Set("Overwrite", form["Overwrite"] == "1");
            if (sets.Count > 0) DB.ExecuteNonQuery("UPDATE tsysreports SET " + string.Join(", ", sets) + " WHERE Reportquery = @query", parameters.ToArray());
        }

        /// <summary>The time schedules dialog's list (DataTables, server side): the deployment schedules, searched by name (sSearch_1),
        /// ticked when the report (reportquery) is sent on them; row ids "timeschedule_" + ScheduleID.</summary>
        private static void TimeSchedules(HttpRequest request)
        {
            var all = DB.ExecuteDataset("SELECT s.ScheduleID, s.ScheduleName, (SELECT COUNT(*) FROM tsysAlertTimeSchedules a WHERE a.AlertId = @report AND a.ScheduleName = s.ScheduleName) AS Chosen " +
                                        "FROM tsysDeploymentSchedules s ORDER BY s.ScheduleName", DB.NewDBParameter("@report", request["reportquery"] ?? "")).Rows.Cast<DataRow>().ToList();
            var rows = all.Where(r => ((string)r["ScheduleName"]).IndexOf(request["sSearch_1"] ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            var length = Number(request["iDisplayLength"]);
            Answer(JsonConvert.SerializeObject(new
            {
                sEcho = Math.Max(Number(request["sEcho"]), 0),
                iTotalRecords = all.Count,
                iTotalDisplayRecords = rows.Count,
                aaData = rows.Skip(Math.Max(Number(request["iDisplayStart"]), 0)).Take(length <= 0 ? rows.Count : length).Select(r => new Dictionary<string, object>
                {
                    ["0"] = "<input type=\"checkbox\" class=\"chksoft\"" + (Convert.ToInt32(r["Chosen"]) > 0 ? " checked=\"checked\"" : "") + "/>",
                    ["1"] = HttpUtility.HtmlEncode(r["ScheduleName"]),
                    ["DT_RowId"] = "timeschedule_" + r["ScheduleID"],
                }).ToArray(),
            }));
        }

        /// <summary>The event picked in the add dialog (EventID, Sourcename, SourcenameID) becomes an alert named after it, with two
        /// filters: the source (Compare 5) and the event id (Compare 2) equal (Operator 1) to the picked ones.</summary>
        private static void AddEventAlert(HttpRequest request, JsReturnObject ret)
        {
            var source = (request.Form["Sourcename"] ?? "").Trim();
            var eventid = (request.Form["EventID"] ?? "").Trim();
            if (source.Length == 0 || !int.TryParse(eventid, out _)) { ret.Error = true; ret.Emsg = "Pick an event (a source and its numeric event id)."; return; }
            var name = source + " " + eventid;
            var id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysEventAlerts (Alertname) VALUES (@name); SELECT LAST_INSERT_ID()", DB.NewDBParameter("@name", name)));
            DB.ExecuteNonQuery("INSERT INTO tsysEventfilter (AlertID, Compare, Operator, Comparevalue) VALUES (@id, 5, 1, @source), (@id, 2, 1, @eventid)",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@source", source), DB.NewDBParameter("@eventid", eventid));
            ret.AddedRows.Add(new object[] { id.ToString(), HttpUtility.HtmlEncode(name), "<select class=\"loademail\" title=\"Mailgroup\"><option value=\"\"></option></select>",
                "<a href=\"#\" class=\"editeventalert\" title=\"" + id + "\"><img src=\"" + General.PathPrefix() + "images/edit.png\"/></a>" });
        }

        private static readonly string[] CompareNames = { "Computer", "EventID", "Eventtype", "Logfile", "Source", "User", "Domain", "Message" };
        private static readonly string[] OperatorNames = { "Equal", "Not Equal", "Like", "Not Like" };

        /// <summary>A new filter's select as the dialog's rows draw it (values 1..n, the first chosen).</summary>
        private static string FilterSelect(string title, string[] names) =>
            "<select title=\"" + title + "\">" + string.Concat(names.Select((n, i) => "<option value=\"" + (i + 1) + "\">" + n + "</option>")) + "</select>";

        /// <summary>The mail settings' test (the page asks every 5 seconds while it waits): a saved setting not yet tried (Error -1) is tried
        /// now by SMTP (Protocol 1), a test mail from the sender to itself; Exchange and Graph are left to the scanning service. Answers
        /// [error ("0" fine, "-1" waiting), last tried, error text, "true" when a Gmail server failed].</summary>
        private static void TestMailConfig(JsReturnObject ret)
        {
            var rows = DB.ExecuteDataset("SELECT * FROM tsysMailConfig ORDER BY ConfigID").Rows;
            if (rows.Count == 0) { ret.Error = true; ret.Emsg = "There are no mail settings to test."; return; }
            var config = rows[0];
            if (Utils.FixDbNull<int?>(config["Error"]) == -1 && Convert.ToInt32(config["Protocol"]) == (int)Models.AlertMailing.AlertMailingProtocol.Smtp)
            {
                string error = null;
                try
                {
                    using (var client = new System.Net.Mail.SmtpClient(config["SMTPserver"] as string ?? "", Utils.FixDbNull<int?>(config["SMTPport"]) ?? 25)
                               { EnableSsl = Utils.FixDbNull<int?>(config["SMTPUseSSL"]) > 0, Timeout = 15000 })
                    using (var mail = new System.Net.Mail.MailMessage(new System.Net.Mail.MailAddress(config["SMTPFrom"] as string ?? "", config["SMTPFromDisplay"] as string ?? ""),
                               new System.Net.Mail.MailAddress(config["SMTPFrom"] as string ?? "")) { Subject = "Test mail", Body = "The mail settings of the Miletra website work." })
                    {
                        if (Utils.FixDbNull<bool>(config["SMTPAuthenticate"]))
                            client.Credentials = new System.Net.NetworkCredential(config["SMTPUsername"] as string ?? "", config["SMTPPassword"] as string ?? "");
                        client.Send(mail);
                    }
                }
                catch (Exception e) when (e is System.Net.Mail.SmtpException || e is FormatException || e is InvalidOperationException || e is ArgumentException)
                {
                    error = e.InnerException?.Message ?? e.Message;
                }
                DB.ExecuteNonQuery("UPDATE tsysMailConfig SET Error = @error, ErrorText = @text, LastTried = NOW() WHERE ConfigID = @id",
                    DB.NewDBParameter("@error", error == null ? 0 : 1), DB.NewDBParameter("@text", error ?? ""), DB.NewDBParameter("@id", config["ConfigID"]));
                config = DB.ExecuteDataset("SELECT * FROM tsysMailConfig ORDER BY ConfigID").Rows[0];
            }
            var code = Utils.FixDbNull<int?>(config["Error"]) ?? -1;
            ret.AddedRows.Add(new object[] { code.ToString(), config["LastTried"] is DateTime tried ? tried.ToString(User.Current().DateTimeFormat) : "",
                HttpUtility.HtmlEncode(config["ErrorText"] as string ?? ""), (code > 0 && (config["SMTPserver"] as string ?? "").Contains("gmail")).ToString().ToLower() });
        }

        /// <summary>The attribute that marks an option of a filter's select as chosen.</summary>
        public static string CompareSelected(string stored, string option) => stored == option ? "selected=\"selected\"" : "";

        /// <summary>A filter's value cell: for an event type filter (compare 3) the event type select with the stored type chosen,
        /// else the (already encoded) value.</summary>
        public static string Selectortext(string value, string compare)
        {
            if (compare != "3") return value;
            var types = new[] { "Error", "Warning", "Information", "FailureAudit", "SuccessAudit" };
            var html = new System.Text.StringBuilder("<select name=\"filter\" title=\"filter\" class=\"filter\" style=\"width:135px;\">");
            for (var i = 0; i < types.Length; i++)
                html.Append("<option value=\"" + (i + 1) + "\" " + CompareSelected(value, (i + 1).ToString()) + ">" + types[i] + "</option>");
            return html.Append("</select>").ToString();
        }

        /// <summary>The mail settings of the scanning server named by ?servername= (else the first) and their last test.</summary>
        public static Models.ViewModels.ServerMailOptionsViewModel ServerMailOptionsLoad()
        {
            var action = HttpContext.Current.Request["action"];
            if (action == "savereportsetting" || action == "savealertsetting" || action == "savemailconfig") Answer(SaveMailSettings(action, HttpContext.Current.Request));
            var servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            var model = new Models.ViewModels.ServerMailOptionsViewModel
                { ScanServer = HttpContext.Current.Request["servername"] ?? (servers.Rows.Count > 0 ? servers.Rows[0]["Servername"].ToString() : "") };
            var rows = DB.ExecuteDataset("SELECT Protocol, Error, ErrorText, LastTried, SendAlertReports, SendEventAlerts, SMTPPassword FROM tsysMailConfig ORDER BY ConfigID").Rows;
            if (rows.Count == 0) return model;
            var r = rows[0];
            model.MailConfig = new Models.AlertMailing.MailConfiguration
                { Error = Utils.FixDbNull<int?>(r["Error"]), ErrorText = r["ErrorText"] as string ?? "", LastTried = Utils.FixDbNull<DateTime?>(r["LastTried"]) };
            model.AlertReports = Utils.FixDbNull<bool>(r["SendAlertReports"]);
            model.EventAlerts = Utils.FixDbNull<bool>(r["SendEventAlerts"]);
            model.BasicAuthenticationConfigured = Convert.ToInt32(r["Protocol"]) != (int)Models.AlertMailing.AlertMailingProtocol.MicrosoftGraph && !string.IsNullOrEmpty(r["SMTPPassword"] as string);
            if (HttpContext.Current.Request["action"] == "basicemailauthentication") // the page's notice: its script shows it on Emsg "1"
            {
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Write(JsonConvert.SerializeObject(new { Error = false, Emsg = model.BasicAuthenticationConfigured ? "1" : "0" }));
                HttpContext.Current.Response.End();
            }
            return model;
        }

        /// <summary>The page's switches (savereportsetting, savealertsetting: state 1 on, 0 off) and its form (savemailconfig: Protocol 1 SMTP,
        /// 2 Exchange, 3 Graph; SMTPserver, SMTPport, SMTPFROM, SMTPFROMDISPLAY, SMTPSSL, SMTPAuthenticate "on", SMTPUsername, SMTPPassword
        /// ("*****" keeps the stored one), GraphEndpoint, clientId, tenantId, clientSecret), stored in the mail settings (one row: the service's)
        /// and marked untried (Error -1) for testmailconfig. Answers {Error, Emsg}.</summary>
        private static string SaveMailSettings(string action, HttpRequest request)
        {
            string Refused(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
            var form = request.Form;
            if (action != "savemailconfig")
            {
                if (request["state"] != "0" && request["state"] != "1") return Refused("Unknown state.");
                DB.ExecuteNonQuery("UPDATE tsysMailConfig SET " + (action == "savereportsetting" ? "SendAlertReports" : "SendEventAlerts") + " = @state", DB.NewDBParameter("@state", request["state"] == "1"));
                return JsonConvert.SerializeObject(new { Error = false, Emsg = "" });
            }
            var protocol = Number(form["Protocol"]);
            if (protocol < 1 || protocol > 3) return Refused("Unknown mail protocol.");
            var server = (form["SMTPserver"] ?? "").Trim();
            var from = (form["SMTPFROM"] ?? "").Trim();
            if (protocol != 3 && server.Length == 0) return Refused("The mail server is required.");
            if (!from.Contains("@")) return Refused("A valid sender e-mail address is required.");
            int? port = null;
            if (protocol == 1) { if (int.TryParse(form["SMTPport"], out var p) && p > 0) port = p; else return Refused("The port takes a number."); }
            var values = new Dictionary<string, object>
            {
                ["ServerName"] = form["servername"], ["Protocol"] = protocol, ["SMTPserver"] = server, ["SMTPport"] = port, ["SMTPFrom"] = from,
                ["SMTPFromDisplay"] = (form["SMTPFROMDISPLAY"] ?? "").Trim(), ["SMTPUseSSL"] = Number(form["SMTPSSL"]) > 0 ? Number(form["SMTPSSL"]) : 0,
                ["SMTPAuthenticate"] = form["SMTPAuthenticate"] == "on", ["SMTPUsername"] = form["SMTPUsername"] ?? "",
                ["GraphEndpoint"] = Number(form["GraphEndpoint"]) > 0 ? Number(form["GraphEndpoint"]) : (int?)null, ["ClientId"] = form["clientId"] ?? "", ["TenantId"] = form["tenantId"] ?? "",
            };
            if (form["SMTPPassword"] != null && form["SMTPPassword"] != "*****") { values["SMTPPassword"] = form["SMTPPassword"]; values["SMTPPasswordKeyHash"] = null; }
            if (form["clientSecret"] != null && form["clientSecret"] != "*****") values["ClientSecret"] = form["clientSecret"];
            DB.ExecuteNonQuery("UPDATE tsysMailConfig SET " + string.Join(", ", values.Keys.Select(k => k + " = @" + k)) + ", Error = -1, ErrorText = '', LastTried = NULL",
                values.Select(v => DB.NewDBParameter("@" + v.Key, v.Value)).ToArray());
            return JsonConvert.SerializeObject(new { Error = false, Emsg = "" });
        }

        public static void Addreport(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            string[] selected;
            try { selected = JsonConvert.DeserializeObject<string[]>(context.Request.Form["selected"] ?? "") ?? new string[0]; }
            catch (JsonException) { selected = new string[0]; }
            if (selected.Length == 0)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("There are no reports selected.");
                return;
            }
            foreach (var report in selected)
                DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail = 1 WHERE Reportquery = @query", DB.NewDBParameter("@query", report));
        }
    }
}
