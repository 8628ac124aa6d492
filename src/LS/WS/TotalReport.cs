// The number of rows of a report (TotalReport.aspx, {report: name} → {"Status": n}, -1 when it can't be run), kept in tsysreports.Total.
// The report list's "Refresh Totals" (?refresh=refresh) counts every report in the background; ?progress=progress answers
// how many are done so far, -1 when none is running (Application["refreshingReportTotals"], which the list page reads too).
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
