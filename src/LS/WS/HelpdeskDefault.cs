// The helpdesk start page (helpdesk/Default.aspx) for users without the right to view tickets (213 Default.aspx.cs sends the
// others to the ticket list). An agent gets the dashboard's tabs and widgets, as the console's start page builds them; a user
// who is no agent gets the summary of the tickets they sent (closed and open, as the ticket list's states count them: state 1
// is closed), the ticket types with their count of the user's tickets, the changes to those tickets and, when the knowledge
// base is on, its last added articles the user may read.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

namespace LS.WS
{
    public static class HelpdeskDefault
    {
        public static void Load(object sender, EventArgs e, ref int tabID, ref int TemplateID, ref int NumberOfWidgets, ref string Loadertext,
            ref DataTable dsTabs, RadioButtonList template, HtmlGenericControl pageHeader, HtmlGenericControl mainWidgets, DataList listDiv,
            ref JsReturnObject mytickets, ref JsReturnObject recentchanges, ref DataTable clienttickettypes, ref DataTable tickettypeicons,
            ref bool kbenabled, ref Dictionary<int, KBArticle> lastkb)
        {
            var user = User.Current();
            var settings = DB.ExecuteDataset("SELECT kbenabled, kbagentonly FROM htblsettings").Rows[0];
            kbenabled = Convert.ToBoolean(settings["kbenabled"]) && (user.IsAgent() || !Convert.ToBoolean(settings["kbagentonly"]));
            if (user.IsAgent())
            {
                bool isGlobal = false;
                DateTime? lastScan = null;
                Default.Load(sender, e, ref tabID, ref TemplateID, ref NumberOfWidgets, ref Loadertext, ref dsTabs, template, pageHeader, mainWidgets, listDiv, ref isGlobal, ref lastScan);
                return;
            }

            var me = DB.NewDBParameter("@userId", user.UserId);
            // [closed, open] of the user's tickets, as the page reads them
            var counts = DB.ExecuteDataset("SELECT IFNULL(SUM(IFNULL(ticketstateid, 0) = 1), 0) AS closed, IFNULL(SUM(IFNULL(ticketstateid, 0) <> 1), 0) AS open FROM htblticket WHERE fromuserid = @userId AND spam = 0", me).Rows[0];
            mytickets = new JsReturnObject();
            mytickets.AddedRows.Add(new object[] { Convert.ToString(counts["closed"]), Convert.ToString(counts["open"]) });

            // each ticket type with the user's tickets of it (the page lists a type with tickets, or an enabled one)
            clienttickettypes = new DataTable();
            clienttickettypes.Columns.Add("tid", typeof(int));
            clienttickettypes.Columns.Add("total", typeof(int));
            tickettypeicons = new DataTable();
            tickettypeicons.Columns.Add("tid", typeof(int));
            tickettypeicons.Columns.Add("icon", typeof(string));
            foreach (DataRow r in DB.ExecuteDataset("SELECT htbltickettypes.tickettypeid, htbltickettypes.icon, COUNT(htblticket.ticketid) AS total FROM htbltickettypes " +
                                                    "LEFT JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid AND htblticket.fromuserid = @userId AND htblticket.spam = 0 " +
                                                    "GROUP BY htbltickettypes.tickettypeid, htbltickettypes.icon, htbltickettypes.typename ORDER BY total DESC, htbltickettypes.typename", me).Rows)
            {
                clienttickettypes.Rows.Add(Convert.ToInt32(r["tickettypeid"]), Convert.ToInt32(r["total"]));
                tickettypeicons.Rows.Add(Convert.ToInt32(r["tickettypeid"]), Convert.ToString(r["icon"]));
            }

            // the last notes added to the user's tickets: [ticket, subject, date]
            recentchanges = new JsReturnObject();
            foreach (DataRow r in DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.subject, MAX(IFNULL(htblnotes.date, htblticket.date)) AS changed FROM htblticket " +
                                                    "LEFT JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid WHERE htblticket.fromuserid = @userId AND htblticket.spam = 0 " +
                                                    "GROUP BY htblticket.ticketid, htblticket.subject ORDER BY changed DESC LIMIT 10", me).Rows)
                recentchanges.AddedRows.Add(new object[] { Convert.ToString(r["ticketid"]), Convert.ToString(r["subject"]), Convert.ToDateTime(r["changed"]).ToString(user.ShortDateTimeFormat) });

            // the knowledge base's last added articles in the categories the user may read
            var readable = KBCategoryController.GetUserKbCategories(user);
            lastkb = KBArticleController.GetClonedCachedArticles().Values.Where(a => readable.ContainsKey(a.Category.KBCatergoryID))
                .OrderByDescending(a => a.Added).Take(5).ToDictionary(a => a.KBArticleID);
        }
    }
}
