// Runs reports. A report is a view (or a procedure, with the request's @parameters, NULL for those it leaves out) named by its
// tsysreports.Reportquery; only names listed there are run. "all" lists the reports themselves.
// Filters match columns with LIKE '%value%'; columns named in filters and sort are checked against the report's own columns.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.WS
{
    public static class ReportRunner
    {
        public const string All = "all";

        /// <summary>The report's title from tsysreports, null when <paramref name="det"/> is no report.</summary>
        public static string Title(string det) =>
            det == All ? "All reports" : DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @det", DB.NewDBParameter("@det", det ?? "")) as string;

        /// <summary>The request's "@name=value" report parameters, in request order.</summary>
        public static List<KeyValuePair<string, string>> Parameters(HttpRequest request)
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (string key in request.QueryString.AllKeys)
                if (key != null && key.StartsWith("@") && key.Length > 1) list.Add(new KeyValuePair<string, string>(key, request.QueryString[key]));
            return list;
        }

        /// <summary>All rows of report <paramref name="det"/> with <paramref name="filters"/> (column → text) and the sort applied.</summary>
        public static DataTable Run(string det, List<KeyValuePair<string, string>> parameters, IDictionary<string, string> filters, string orderBy, bool descending)
        {
            DataTable rows;
            if (det == All)
                rows = DB.ExecuteDataset("SELECT Reporttitle AS Report, Reportquery, Total FROM tsysreports ORDER BY Reporttitle");
            else if (Title(det) == null)
                throw new ArgumentException("There is no report " + det + ".");
            else if (parameters.Count > 0 || Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = @det",
                DB.NewDBParameter("@det", det))) > 0)
                rows = DB.ExecuteObject(det, true, parameters.Select(p => DB.NewDBParameter(p.Key, p.Value)).ToArray());
            else
                rows = DB.ExecuteDataset("SELECT * FROM `" + det.Replace("`", "") + "`");

            var view = rows.DefaultView;
            var conditions = new List<string>();
            foreach (var f in filters ?? new Dictionary<string, string>())
            {
                var column = rows.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, f.Key, StringComparison.OrdinalIgnoreCase));
                if (column == null || string.IsNullOrEmpty(f.Value)) continue;
                conditions.Add("CONVERT([" + column.ColumnName.Replace("]", "\\]") + "], 'System.String') LIKE '%" + f.Value.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]") + "%'");
            }
            view.RowFilter = string.Join(" AND ", conditions);
            var sort = rows.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, orderBy, StringComparison.OrdinalIgnoreCase));
            if (sort != null) view.Sort = "[" + sort.ColumnName + "]" + (descending ? " DESC" : " ASC");
            return view.ToTable();
        }

        /// <summary>The filters a request carries: form fields (the report page's search row) and "[column]=value" query values (export links).</summary>
        public static Dictionary<string, string> Filters(HttpRequest request)
        {
            var filters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in request.Form.AllKeys) if (key != null) filters[key] = request.Form[key];
            foreach (string key in request.QueryString.AllKeys)
                if (key != null && key.StartsWith("[") && key.EndsWith("]")) filters[key.Substring(1, key.Length - 2)] = request.QueryString[key];
            return filters;
        }
    }
}
