// configuration/Emailalerts: Emailactions.aspx?action=addeventalert lists the events of the scanned event logs by source and
// event id (most frequent first) to pick an alert from; ?action=geteventdetails writes the latest text of one of them.
// Mailreports.aspx posts the reports chosen in its list ("selected": a JSON array of their
// Reportquery values) to be sent by mail; they join the e-mail alerts page's report list (tsysreports.Sendmail).
using System;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class Emailactions
    {
        public static void Load(ref System.Data.DataTable result)
        {
            var context = HttpContext.Current;
            switch (context.Request["action"])
            {
                case "addeventalert":
                    result = DB.ExecuteDataset("SELECT s.Sourcename, n.Eventcode, MAX(n.Eventtype) AS Eventtype, COUNT(*) AS total, s.SourcenameID FROM tblNtlog n" +
                                               " JOIN tblNtlogSource s ON s.Sourcename = n.Sourcename GROUP BY s.Sourcename, n.Eventcode, s.SourcenameID ORDER BY total DESC, s.Sourcename");
                    break;
                case "geteventdetails":
                    context.Response.Write(DB.ExecuteScalar("SELECT n.Message FROM tblNtlog n JOIN tblNtlogSource s ON s.Sourcename = n.Sourcename" +
                                                            " WHERE n.Eventcode = @code AND s.SourcenameID = @source ORDER BY n.TimeGenerated DESC LIMIT 1",
                        DB.NewDBParameter("@code", context.Request["EventID"]), DB.NewDBParameter("@source", context.Request["SourcenameID"])) as string ?? "");
                    context.Response.End();
                    break;
            }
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
