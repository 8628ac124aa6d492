// The number of rows of a report (TotalReport.aspx, {report: name} → {"Status": n}, -1 when it can't be run), kept in tsysreports.Total.
// The report list's "Refresh Totals" (?refresh=refresh) counts every report in the background; ?progress=progress answers
// how many are done so far, -1 when none is running (Application["refreshingReportTotals"], which the list page reads too).
// The report list's delete (?remove=<Reportquery>, for users who may edit reports) removes the report's tsysreports row with
// the rows that name it: its places on the dashboard's report pages (tsysHomepage) and its mail schedules
// (tsysAlertTimeSchedules); it answers {"Error":bool,"Emsg":text}.
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web;

namespace LS.WS
{
    public static class TotalReport
    {
        private const string Progress = "refreshingReportTotals";

        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var application = context.Application;
            if (context.Request["progress"] != null)
            {
                context.Response.Write(Convert.ToString(application[Progress] ?? -1));
                return;
            }
            if (context.Request.QueryString["remove"] != null)
            {
                Remove(context, context.Request.QueryString["remove"]);
                return;
            }
            if (context.Request["refresh"] != null)
            {
                application.Lock();
                bool running = application[Progress] is int done && done > -1;
                if (!running) application[Progress] = 0;
                application.UnLock();
                if (!running) new Thread(() => RefreshAll(application)) { IsBackground = true }.Start();
                return;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"Status\":\"" + Count(context.Request["report"]) + "\"}");
        }

        private static void Remove(HttpContext context, string report)
        {
            if (!User.Current().IsInRole(Enums.Permission.RedactReports))
                JsonReply.Write(context, true, Tr.Do("You do not have the permission to remove reports"));
            else if (report == ReportRunner.All || ReportRunner.Title(report) == null)
                JsonReply.Write(context, true, "There is no report " + report + ".");
            else
            {
                DB.ExecuteNonQuery("DELETE FROM tsysHomepage WHERE HomepageQuery = @report", DB.NewDBParameter("@report", report));
                DB.ExecuteNonQuery("DELETE FROM tsysAlertTimeSchedules WHERE AlertId = @report", DB.NewDBParameter("@report", report));
                DB.ExecuteNonQuery("DELETE FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", report));
                JsonReply.Write(context, false, "");
            }
        }

        private static void RefreshAll(HttpApplicationState application)
        {
            try
            {
                int done = 0;
                foreach (DataRow r in DB.ExecuteDataset("SELECT Reportquery FROM tsysreports").Rows)
                {
                    Count(r[0].ToString());
                    application[Progress] = ++done;
                }
            }
            catch (Exception ex) { ErrorLogging.LogException(ex); }   // a thread of its own: nothing else would see it
            finally { application[Progress] = -1; }
        }

        private static int Count(string report)
        {
            try
            {
                var total = ReportRunner.Run(report, new List<KeyValuePair<string, string>>(), null, null, false).Rows.Count;
                DB.ExecuteNonQuery("UPDATE tsysreports SET Total = @total WHERE Reportquery = @report", DB.NewDBParameter("@total", total), DB.NewDBParameter("@report", report));
                return total;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is System.Data.Common.DbException)
            {
                return -1;
            }
        }
    }
}
