// configuration/Emailalerts/Default.aspx: the scanning servers, the chosen one (?server=, else the first), its mail
// configuration (tsysMailConfig), the mail groups (tsysmailgroups), the reports sent by mail (tsysreports.Sendmail) with
// their time schedules (tsysAlertTimeSchedules), the event log alerts (tsysEventAlerts, Recipients: the mail group) and
// whether the licence allows exporting reports.
using System.Data;
using System.Web;
using LS.Models.Licensing;

namespace LS.CF
{
    public static class EmailAlerts
    {
        public static void Load(ref DataTable tsysEventAlerts, ref DataTable reports, ref DataTable mailgroups, ref DataTable servers, ref string scanserver,
            ref DataTable reportSchedules, ref DataTable mailConfig, ref AllowExportResponse isExportAllowed)
        {
            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            scanserver = HttpContext.Current.Request["server"] ?? (servers.Rows.Count > 0 ? servers.Rows[0]["Servername"].ToString() : "");
            mailConfig = DB.ExecuteDataset("SELECT * FROM tsysMailConfig ORDER BY ConfigID");
            mailgroups = DB.ExecuteDataset("SELECT MailgroupID, Mailgroup, Members FROM tsysmailgroups ORDER BY Mailgroup");
            reports = DB.ExecuteDataset("SELECT * FROM tsysreports WHERE Sendmail = 1 ORDER BY Reporttitle");
            reportSchedules = DB.ExecuteDataset("SELECT AlertId, ScheduleName FROM tsysAlertTimeSchedules ORDER BY ScheduleName");
            tsysEventAlerts = DB.ExecuteDataset("SELECT AlertID, Alertname, IFNULL(Recipients, '') AS Mailgroup FROM tsysEventAlerts ORDER BY Alertname");
            var license = License.Load();
            isExportAllowed = license.HasAccessToFeatures()
                ? new AllowExportResponse { IsAllowed = true }
                : new AllowExportResponse { IsAllowed = false, Message = "Exporting reports needs a valid licence." };
        }
    }
}
