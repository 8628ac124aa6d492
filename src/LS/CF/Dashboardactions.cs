// Actions of the report dashboard configuration (configuration/Reports/Dashboardactions.aspx): the dialogs list the
// reports that can be added to a page's priority list ("addreport", to = "sort<priority>_<page>") and a page's reports
// ("showdashboarddetails", id = page); the posts add reports, save a list's order, remove a report, switch its colour,
// add a page, set how often the dashboard widget and the report totals reload, asset page compliance and colour adjusting. Pages: tsysPages; their reports: tsysHomepage.
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using LS.WS;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class Dashboardactions
    {
        public static void Load(ref DataTable results)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = (request["action"] ?? "").ToLowerInvariant();
            bool post = string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);
            ParseList(request["to"] ?? request["id"], out var priority, out var page);
            switch (action)
            {
                case "addreport" when post:
                    AddReports(context, priority, page);
                    break;
                case "addreport":
                    results = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Reportquery NOT IN " +
                                                "(SELECT HomepageQuery FROM tsysHomepage WHERE PageID = @page) ORDER BY Reporttitle", DB.NewDBParameter("@page", page));
                    break;
                case "showdashboarddetails":
                    int.TryParse(request["id"], out var pageId);
                    results = DB.ExecuteDataset("SELECT tsysHomepage.HomepageID, tsysreports.Reporttitle, tsysHomepage.Priority, tsysHomepage.Sortorder, tsysHomepage.Showcolor " +
                                                "FROM tsysHomepage JOIN tsysreports ON tsysreports.Reportquery = tsysHomepage.HomepageQuery WHERE tsysHomepage.PageID = @page",
                        DB.NewDBParameter("@page", pageId));
                    break;
                case "saveprior" when post:
                    // the list's items in their new order, as jQuery UI's sortable("serialize") posts them: "<id>[]=<id>&..."
                    int order = 0;
                    foreach (string key in request.Form.AllKeys)
                        if (key != null && int.TryParse(key.Replace("[]", ""), out var homepageId))
                            DB.ExecuteNonQuery("UPDATE tsysHomepage SET PageID = @page, Priority = @priority, Sortorder = @order WHERE HomepageID = @id",
                                DB.NewDBParameter("@page", page), DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@order", ++order), DB.NewDBParameter("@id", homepageId));
                    break;
                case "removereport" when post:
                    DB.ExecuteNonQuery("DELETE FROM tsysHomepage WHERE HomepageID = @id", DB.NewDBParameter("@id", LeadingNumber(request["id"])));
                    break;
                case "showcolor" when post:
                    DB.ExecuteNonQuery("UPDATE tsysHomepage SET Showcolor = @value WHERE HomepageID = @id",
                        DB.NewDBParameter("@value", string.Equals(request["value"], "true", StringComparison.OrdinalIgnoreCase)), DB.NewDBParameter("@id", LeadingNumber(request["id"])));
                    break;
                case "addpage" when post:
                    var name = (request.Form["pagename"] ?? "").Trim();
                    if (name.Length == 0)
                    {
                        JsonReply.Write(context, true, Tr.Do("The page name is required"));
                        break;
                    }
                    var image = (request.Form["pageimage"] ?? "").Trim();
                    DB.ExecuteNonQuery("INSERT INTO tsysPages (Pagename, image) VALUES (@name, @image)",
                        DB.NewDBParameter("@name", name), DB.NewDBParameter("@image", image.Length == 0 ? "dashboardsm.gif" : image));
                    JsonReply.Write(context, false, "");
                    break;
                case "advancedreportoptions" when post:
                    if (int.TryParse(request["refreshreports"], out var reportMinutes))
                        DB.ExecuteNonQuery("UPDATE TsysConfig SET Reportrefresh = @minutes", DB.NewDBParameter("@minutes", reportMinutes));
                    break;
                case "advancedreportoptions2" when post:
                    DB.ExecuteNonQuery("UPDATE TsysConfig SET assetdashboard = @value", DB.NewDBParameter("@value", request["assetdash"] == "1"));
                    break;
                case "advancedreportoptions4" when post:
                    DB.ExecuteNonQuery("UPDATE TsysConfig SET AutoAdjustColor = @value", DB.NewDBParameter("@value", request["autoadjustcolor"] == "1"));
                    break;
                case "advancedreportoptions3" when post:
                    if (int.TryParse(request["alertreportrefresh"], out var minutes))
                        DB.ExecuteNonQuery("UPDATE TsysConfig SET AlertReportRefresh = @minutes", DB.NewDBParameter("@minutes", minutes));
                    break;
            }
        }

        // adds the chosen reports (selected = JSON array of report names) at the end of the list; answers [[HomepageID, title], ...]
        private static void AddReports(HttpContext context, int priority, int page)
        {
            var chosen = JsonConvert.DeserializeObject<string[]>(context.Request.Form["selected"] ?? "[]") ?? new string[0];
            var added = new StringBuilder("[");
            foreach (var report in chosen)
            {
                var title = DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", report));
                if (title == null || title is DBNull) continue;
                var id = DB.ExecuteScalar("INSERT INTO tsysHomepage (PageID, HomepageQuery, Priority, Sortorder) VALUES (@page, @report, @priority, " +
                                          "(SELECT COALESCE(MAX(h.Sortorder), 0) + 1 FROM tsysHomepage h WHERE h.PageID = @page AND h.Priority = @priority)); SELECT @@IDENTITY",
                    DB.NewDBParameter("@page", page), DB.NewDBParameter("@report", report), DB.NewDBParameter("@priority", priority));
                if (added.Length > 1) added.Append(',');
                added.Append(JsonConvert.SerializeObject(new object[] { Convert.ToInt32(id), title }));
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(added.Append(']').ToString());
        }

        // "sort2_5" → priority 2 of page 5
        private static void ParseList(string list, out int priority, out int page)
        {
            var m = Regex.Match(list ?? "", @"^sort(\d)_(\d+)$");
            priority = m.Success ? int.Parse(m.Groups[1].Value) : 0;
            page = m.Success ? int.Parse(m.Groups[2].Value) : 0;
        }

        // "12_12" (a list item's id) or "12" → 12
        private static int LeadingNumber(string id) => int.TryParse((id ?? "").Split('_')[0], out var n) ? n : 0;
    }
}
