// Root pages of issue WR-1: the asset uptime calendar's week start, the configuration menus' chosen link, and the top
// bar's search suggestions (autosuggest.aspx).
using System;
using System.Data;
using System.Text;
using System.Web;

namespace LS
{
    public static partial class General
    {
        /// <summary>Midnight of the first day (<paramref name="startOfWeek"/>) of the week holding <paramref name="date"/>.</summary>
        public static DateTime StartOfWeek(DateTime date, DayOfWeek startOfWeek)
        {
            var back = (7 + (date.DayOfWeek - startOfWeek)) % 7;
            return date.Date.AddDays(-back);
        }

        /// <summary>Class of a configuration menu link: "selected" when it is the section (maindet) or page (subdet)
        /// the request shows, else none.</summary>
        public static string getSubclass(string name)
        {
            var request = HttpContext.Current.Request;
            return string.Equals(request["maindet"], name, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(request["subdet"], name, StringComparison.OrdinalIgnoreCase) ? "selected" : "";
        }

        /// <summary>The top bar search box's suggestions for <paramref name="q"/>: the quick search's hits (web50fullsearch:
        /// names, IP addresses and serial numbers starting with q, names holding it), at most ten, as
        /// &lt;results&gt;&lt;rs t="type" i="icon" s="searchfield" l="second line" e=""&gt;first line&lt;/rs&gt;…; the search
        /// box copies t, i, s, l and e of the chosen one into the form it sends to goto.aspx.</summary>
        public static string GetXML(string q)
        {
            var hits = DB.ExecuteObject("web50fullsearch", true, DB.NewDBParameter("@q", q + "%"), DB.NewDBParameter("@qf", "%" + q + "%"));
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><results>");
            var count = 0;
            foreach (DataRow hit in hits.Rows)
            {
                if (++count > 10) break;
                xml.Append("<rs t=\"" + HttpUtility.HtmlAttributeEncode(hit["type"].ToString()) + "\" i=\"" + HttpUtility.HtmlAttributeEncode(hit["thumbnail"].ToString()) +
                           "\" s=\"" + HttpUtility.HtmlAttributeEncode(hit["searchfield"].ToString()) + "\" l=\"" + HttpUtility.HtmlAttributeEncode(hit["line2"].ToString()) +
                           "\" e=\"\">" + HttpUtility.HtmlEncode(hit["line1"].ToString()) + "</rs>");
            }
            return xml.Append("</results>").ToString();
        }

        /// <summary>exportlicenses.aspx: a licence calculator's rows as a CSV file (its "Export to Excel" link: type=software the rows of
        /// licensecalc.aspx, web50softwarelicenses; type=oslicenses those of licensecalcOS.aspx; type=sql those of licensecalcSQL.aspx);
        /// another type answers 404.</summary>
        public static void ExportLicense()
        {
            var context = HttpContext.Current;
            var type = context.Request["type"];
            var procedure = type == "software" ? "web50softwarelicenses" : type == "oslicenses" ? "web50OSlicenses" : type == "sql" ? "web50SQLlicenses" : null;
            if (procedure == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Write("Unknown export type");
                return;
            }
            CF.ExportActions.WriteCsv(context, DB.ExecuteObject(procedure), type == "software" ? "softwarelicenses" : type);
        }
    }
}
