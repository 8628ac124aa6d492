// The number of rows of a report (TotalReport.aspx, {report: name} → {"Status": n}, -1 when it can't be run), kept in tsysreports.Total.
using System;
using System.Collections.Generic;
using System.Web;

namespace LS.WS
{
    public static class TotalReport
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var report = context.Request["report"];
            int total;
            try
            {
                total = ReportRunner.Run(report, new List<KeyValuePair<string, string>>(), null, null, false).Rows.Count;
                DB.ExecuteNonQuery("UPDATE tsysreports SET Total = @total WHERE Reportquery = @report", DB.NewDBParameter("@total", total), DB.NewDBParameter("@report", report));
            }
            catch (Exception ex) when (ex is ArgumentException || ex is System.Data.Common.DbException)
            {
                total = -1;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"Status\":\"" + total + "\"}");
        }
    }
}
