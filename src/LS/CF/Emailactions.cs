// configuration/Emailalerts: Mailreports.aspx posts the reports chosen in its list ("selected": a JSON array of their
// Reportquery values) to be sent by mail; they join the e-mail alerts page's report list (tsysreports.Sendmail).
using System;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class Emailactions
    {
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
