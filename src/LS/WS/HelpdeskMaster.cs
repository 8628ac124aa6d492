// What the helpdesk master page shows: its tabs (dashboard, tickets, calendar, knowledge base, the user's filter tabs),
// the lists its menus and filter panel offer (agents, teams, priorities, states, ticket types, event types, sources,
// custom fields, knowledge base categories, saved filters), the helpdesk look and settings, and the ticket of the page (?tid).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.WS
{
    public static class HelpdeskMaster
    {
        public static void Load(object sender, EventArgs e, ref bool websiteaccess, ref Dictionary<int, string> opentabs, ref int tabid,
            ref Dictionary<int, Agent> agents, ref Dictionary<int, Team> teams, ref Dictionary<int, Priority> priorities, ref Dictionary<int, State> ticketstates,
            ref Dictionary<int, TicketType> filteredtickettypes, ref Dictionary<int, TicketType> tickettypes, ref Dictionary<int, EventType> eventtypes,
            ref Dictionary<int, KBCategory> kbcategories, ref DataTable customticketfilters, ref DataRow hdlook, ref DataRow hdSettings, ref string usercomputer,
            ref DateTime whenloaded, ref Dictionary<int, News> news, ref Dictionary<int, HDCustomField> hdcustomfields, ref bool askforemail,
            ref Dictionary<int, DataRow> filtertabs, ref int filterid, ref bool isleader, ref bool[] filteritems, ref DataTable ticketssummary,
            ref string[] singleticket, ref Dictionary<int, HDSource> hdsource, ref bool ticketExists, ref ConcurrentDictionary<string, int> filtercache,
            ref OrderedDictionary lasttickets, ref bool hasdemotickets, ref DataTable ticketData, ref bool hasCloseRights, ref bool clientcc)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var user = User.Current();
            whenloaded = DateTime.Now;
            websiteaccess = user.IsInRole(Permission.ViewAssets);
            hdlook = ((DataTable)context.Application["hdlook"]).Rows[0];
            hdSettings = DB.ExecuteDataset("SELECT kbenabled, kbagentonly, clientclose, allowmerging, defaulttickettype, showpriority, shortcuts, allowattachments, defaultpriority, defaultsourceid FROM htblsettings").Rows[0];
            if (user.IsAgent()) context.Session["agentconfig"] = DB.ExecuteDataset("SELECT shortcuts FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", user.UserId));
            usercomputer = request.UserHostName ?? "";
            askforemail = user.IsAgent() ? false : string.IsNullOrEmpty(DB.ExecuteScalar("SELECT email FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", user.UserId)) as string);
            hasCloseRights = user.IsAgent() || Convert.ToBoolean(hdSettings["clientclose"]);
            clientcc = false;

            // fixed tabs: dashboard (-4), knowledge base (-3), calendar (-1), tickets (0)
            var page = request.Path.ToLowerInvariant();
            opentabs = new Dictionary<int, string> { [-4] = Tr.Do("Dashboard"), [-3] = Tr.Do("Knowledgebase"), [-1] = Tr.Do("Calendar") };
            tabid = page.Contains("/calendar/") ? -1 : page.Contains("knowledgebase") ? -3 : page.EndsWith("helpdesk/default.aspx") ? -4 : 0;

            agents = Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
            teams = Controllers.Helpdesk.TeamController.GetClonedCachedTeams();
            priorities = DB.ExecuteDataset("SELECT priorityid, priorityname, color FROM htblpriorities ORDER BY priorityid").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["priorityid"]), r => new Priority { PriorityID = Convert.ToInt32(r["priorityid"]), Name = r["priorityname"].ToString(), Color = r["color"].ToString() });
            ticketstates = DB.ExecuteDataset("SELECT ticketstateid, statename, color FROM htblticketstates ORDER BY ticketstateid").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["ticketstateid"]), r => new State { StateID = Convert.ToInt32(r["ticketstateid"]), Name = r["statename"].ToString(), Color = r["color"].ToString() });
            tickettypes = DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["tickettypeid"]), r => new TicketType { TicketTypeID = Convert.ToInt32(r["tickettypeid"]), Name = r["typename"].ToString(), Icon = r["icon"].ToString() });
            filteredtickettypes = tickettypes.Where(t => t.Value.Enabled).ToDictionary(t => t.Key, t => t.Value);
            eventtypes = DB.ExecuteDataset("SELECT eventtypeid, name, color FROM htbleventtypes ORDER BY name").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["eventtypeid"]), r => new EventType { EventTypeID = Convert.ToInt32(r["eventtypeid"]), Name = r["name"].ToString(), Color = r["color"].ToString() });
            hdsource = DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY sourceid").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["sourceid"]), r => new HDSource { SourceID = Convert.ToInt32(r["sourceid"]), Name = r["name"].ToString(), Icon = r["icon"].ToString() });
            news = DB.ExecuteDataset("SELECT newsid, title, enabled FROM htblnews").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["newsid"]), r => new News { NewsID = Convert.ToInt32(r["newsid"]), Title = r["title"].ToString(), Enabled = Convert.ToBoolean(r["enabled"]) });
            hdcustomfields = Controllers.Helpdesk.HDCustomFieldController.GetClonedCachedCustomFields();
            var readable = Controllers.Helpdesk.KBCategoryController.GetUserKbCategories(user);
            kbcategories = Controllers.Helpdesk.KBCategoryController.GetClonedCachedKbCategories().Where(c => readable.ContainsKey(c.Key)).ToDictionary(c => c.Key, c => c.Value);
            if (context.Session[Controllers.Helpdesk.KBCategoryController.SessionKey] == null) context.Session[Controllers.Helpdesk.KBCategoryController.SessionKey] = readable;
            customticketfilters = DB.ExecuteDataset("SELECT filterid, title, userid FROM htblcustomticketfilters ORDER BY title"); // the agents' saved filters
            isleader = false;
            hasdemotickets = false;

            lock (user.TabsLock) filtertabs = new Dictionary<int, DataRow>(user.Tabs);
            filterid = int.TryParse(request["fid"], out var fid) ? fid : 0;
            filtercache = new ConcurrentDictionary<string, int>();
            lock (user.Cache.TabTicketCounts)
                foreach (var c in user.Cache.TabTicketCounts.Where(c => c.Value >= 0)) filtercache[c.Key.ToString()] = c.Value;
            filteritems = new bool[11];
            if (filtertabs.TryGetValue(filterid, out var tab))
            {
                foreach (DataRow f in ((DataTable)tab["filters"]).Rows) if ((int)f["type"] < 8) filteritems[(int)f["type"]] = true;
                filteritems[10] = tab["search"].ToString() != "";
            }
            ticketssummary = DB.ExecuteDataset("SELECT ticketstateid, COUNT(*) AS amount FROM htblticket WHERE spam = 0 GROUP BY ticketstateid");

            // the ticket of the page: its row, its follow-up and SLA status (none kept here), and the user's last opened tickets
            singleticket = new[] { "", "" };
            ticketData = new DataTable();
            ticketExists = false;
            if (int.TryParse(request["tid"], out var tid) && tid > 0)
            {
                ticketData = DB.ExecuteDataset("SELECT ticketid, subject, ticketstateid, tickettypeid, agentid, fromuserid, spam FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", tid));
                ticketExists = ticketData.Rows.Count > 0;
                if (ticketExists) opentabs[tid] = "#" + tid;
            }
            var last = context.Session["hdlasttickets"] as OrderedDictionary ?? new OrderedDictionary();
            if (ticketExists)
            {
                last.Remove(tid);
                last.Add(tid, new[] { Controllers.CacheController.GetItemFromCache(CacheItem.HDTICKETTYPES, TranslationAttribute.Icon, ticketData.Rows[0]["tickettypeid"].ToString(), ""), ticketData.Rows[0]["subject"].ToString() });   // { icon, subject }, as the master and the navigation bar read it
                while (last.Count > 10) last.RemoveAt(0);
                context.Session["hdlasttickets"] = last;
            }
            lasttickets = last;
        }
    }
}
