// CspReport.ashx: receives the browsers' reports of content security policy violations (the report-uri of
// SecurityHeaders) and writes each to the console's log.
using System.IO;
using System.Web;

namespace LS.WS
{
    public static class CspReport
    {
        public const int MaxReportLength = 16384;

        public static void ProcessRequest(HttpContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                return;
            }
            string report;
            using (var reader = new StreamReader(context.Request.InputStream))
                report = reader.ReadToEnd();
            if (report.Length > MaxReportLength) report = report.Substring(0, MaxReportLength);
            if (report.Trim().Length > 0)
                ErrorLogging.Info("Content security policy violation reported by " + context.Request.UserHostAddress + ": " + report);
            context.Response.StatusCode = 204;
        }
    }
}
