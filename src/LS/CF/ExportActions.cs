// Export.aspx: whether the user may export (action=checkIsAllowed: the user may see reports) and
// the export of a report (det, with the report page's filters "[column]=value" and sort) as a CSV file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using LS.Enums;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class ExportActions
    {
        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var allowed = User.Current().IsInRole(Permission.ReportAccess);
            if (request["action"] == "checkIsAllowed")
            {
                context.Response.ContentType = "text/plain";
                context.Response.Write(JsonConvert.SerializeObject(new
                {
                    Error = false, Emsg = "",
                    ReturnValues = new { IsAllowed = allowed, Message = allowed ? "" : "You have no permission to see reports." },
                }));
                return;
            }
            var det = request["det"] ?? WS.ReportRunner.All;
            DataTable rows;
            try
            {
                rows = WS.ReportRunner.Run(det, WS.ReportRunner.Parameters(request), WS.ReportRunner.Filters(request), request["orderby"], request["order"] == "desc");
            }
            catch (ArgumentException ex)
            {
                context.Response.StatusCode = 404;
                context.Response.Write(HttpUtility.HtmlEncode(ex.Message));
                return;
            }
            WriteCsv(context, rows, det);
        }

        /// <summary>Sends <paramref name="rows"/> as the CSV file <paramref name="name"/>.csv (letters and digits of the name):
        /// a header line of the column names, then one line per row.</summary>
        public static void WriteCsv(HttpContext context, DataTable rows, string name)
        {
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", rows.Columns.Cast<DataColumn>().Select(c => Field(c.ColumnName))));
            foreach (DataRow r in rows.Rows)
                csv.AppendLine(string.Join(",", r.ItemArray.Select(v => Field(v is DBNull ? "" : v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))));
            context.Response.ContentType = "text/csv";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + new string(name.Where(char.IsLetterOrDigit).ToArray()) + ".csv\"");
            context.Response.Write(csv.ToString());
        }

        private static string Field(string value) =>
            value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
    }
}
