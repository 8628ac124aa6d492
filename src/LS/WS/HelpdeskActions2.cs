// The user's ticket filter tabs. Each open tab is a row: filterid (0 = all open tickets, -2 = a filter made from a link,
// -10 = an empty new tab, > 0 = a saved filter), title ("0" = not yet filled), page, top (tickets per page), sort, order,
// search, and filters (a table of type (LS.Enums.FilterType) and itemid). The tabs are kept in the session (User.Tabs)
// and their filter ids in htblfiltertabs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    public static class HelpdeskActions2
    {
        private const string PrevTabsKey = "HelpdeskPrevTabs";

        /// <summary>The helpdesk tabs the user visited (filter tab ids, ticket ids), the latest first, filled up with the
        /// first filter tab (0) to at least two.</summary>
        public static int[] GetPrevTabs()
        {
            var tabs = (HttpContext.Current.Session?[PrevTabsKey] as int[] ?? new int[0]).ToList();
            while (tabs.Count < 2) tabs.Add(0);
            return tabs.ToArray();
        }

        /// <summary>Before a helpdesk page is built: opens the user's saved filter tabs when the session has none yet, and
        /// notes the filter tab (?fid) or ticket (?tid) the page shows as the latest visited.</summary>
        public static void HdPagePreInit(System.Web.UI.Page page)
        {
            var user = User.Current();
            lock (user.TabsLock)
            {
                if (user.Tabs.Count == 0)
                    foreach (DataRow r in DB.ExecuteDataset("SELECT tabid, filterid FROM htblfiltertabs WHERE userid = @userid ORDER BY tabid",
                                 DB.NewDBParameter("@userid", user.UserId)).Rows)
                        user.Tabs[Convert.ToInt32(r["tabid"])] = AddSessionFilter(Convert.ToInt32(r["filterid"]), 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false);
            }
            if (int.TryParse(page.Request["fid"] ?? page.Request["tid"], out var fid))
            {
                var prev = (page.Session[PrevTabsKey] as int[] ?? new int[0]).Where(t => t != fid).Take(9).ToList();
                prev.Insert(0, fid);
                page.Session[PrevTabsKey] = prev.ToArray();
            }
        }

        public static DataRow AddSessionFilter(int filterId, int state, int userId, bool all, int source, int priority, int type, int year, int month,
            int sla, string date1, string date2, string search, string customFields, bool ignored) =>
            AddSessionFilter(filterId, state, userId, all, source, priority, type, year, month, sla, date1, date2, search, customFields, ignored, new List<int>());

        /// <summary>A new filter tab row. A tab of a link (-2) filters on the items the link gives; an empty new tab (-10) gets
        /// title "0"; the others get their title from RefreshSessionFilter.</summary>
        public static DataRow AddSessionFilter(int filterId, int state, int userId, bool all, int source, int priority, int type, int year, int month,
            int sla, string date1, string date2, string search, string customFields, bool ignored, List<int> states)
        {
            var filters = new DataTable();
            filters.Columns.Add("type", typeof(int));
            filters.Columns.Add("itemid", typeof(string));
            void Add(FilterType t, object item) => filters.Rows.Add((int)t, item.ToString());
            if (state != 0) Add(FilterType.State, state);
            foreach (var s in states) Add(FilterType.State, s);
            if (userId != 0) Add(FilterType.User, userId);
            if (source != 0) Add(FilterType.Source, source);
            if (priority != 0) Add(FilterType.Priority, priority);
            if (type != 0) Add(FilterType.Type, type);
            if (date1 != "" || date2 != "") Add(FilterType.Date, date1 + "|" + date2);
            else if (year != 0) Add(FilterType.Date, month == 0 ? $"{year}-01-01|{year}-12-31" : $"{year}-{month:00}-01|{new DateTime(year, month, 1).AddMonths(1).AddDays(-1):yyyy-MM-dd}");
            if (customFields != "") Add(FilterType.Columns, customFields);
            if (filterId > 0) // a saved filter (Tickets.aspx?ff=, a tab kept in htblfiltertabs): its items and search
            {
                foreach (DataRow r in DB.ExecuteDataset("SELECT type, itemid FROM htblcustomticketfilteritems WHERE filterid = @id", DB.NewDBParameter("@id", filterId)).Rows)
                    filters.Rows.Add(Convert.ToInt32(r["type"]), r["itemid"].ToString());
                var saved = DB.ExecuteDataset("SELECT search, alltickets FROM htblcustomticketfilters WHERE filterid = @id", DB.NewDBParameter("@id", filterId)).Rows;
                if (saved.Count > 0) { search = saved[0]["search"].ToString(); all = Convert.ToBoolean(saved[0]["alltickets"]); }
            }

            var table = new DataTable();
            foreach (var c in new[] { "filterid", "title", "page", "top", "sort", "order", "search", "all" }) table.Columns.Add(c, c == "filterid" || c == "page" || c == "top" ? typeof(int) : typeof(object));
            table.Columns.Add("filters", typeof(DataTable));
            var row = table.NewRow();
            row["filterid"] = filterId; row["title"] = filterId == -10 ? "0" : ""; row["page"] = 1; row["top"] = 100;
            row["sort"] = User.Current().TicketsSort; row["order"] = User.Current().SortAscending ? "asc" : "desc";
            row["search"] = search; row["all"] = all; row["filters"] = filters;
            table.Rows.Add(row);
            return row;
        }

        /// <summary>Stores the filter id of each of the user's open tabs (htblfiltertabs).</summary>
        public static void SaveFilterTabs(object unused)
        {
            var user = User.Current();
            Dictionary<int, DataRow> tabs;
            lock (user.TabsLock) tabs = new Dictionary<int, DataRow>(user.Tabs);
            DB.ExecuteNonQuery("DELETE FROM htblfiltertabs WHERE userid = @userid", DB.NewDBParameter("@userid", user.UserId));
            foreach (var tab in tabs)
                DB.ExecuteNonQuery("INSERT INTO htblfiltertabs (userid, tabid, filterid) VALUES (@userid, @tabid, @filterid)",
                    DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@tabid", tab.Key), DB.NewDBParameter("@filterid", Convert.ToInt32(tab.Value["filterid"])));
        }

        /// <summary>The actions of helpdesk/HelpdeskActions2.aspx that answer with JSON (a JsReturnObject):
        /// changestates (the tickets of the posted "change" object {id: id} get state ?state), sendmessage (a note on ticket
        /// ?tid from txtmail, notetype 1 public / 2 internal, optionally changing the state to notestatechange),
        /// refreshsessionfilter (?fid), the saved ticket filters' save (addcustomfilter POST: title, overwritefilter; the tab ?fid),
        /// delete (delcustomticketfilter ?id), the tabs' order (changefiltersorder), checkfilteropen (filterid: Emsg the tab it is open in, else empty),
        /// and the ticket page's closeticket (?id) and declarespam (?tid).
        /// Other actions leave the page to render its dialogs.</summary>
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "changestates":
                    var ids = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(request.Form["change"] ?? "{}").Values.ToList();
                    ChangeStates(ret, ids, int.Parse(request["state"]));
                    break;
                case "sendmessage":
                    SendMessage(ret, int.Parse(request["tid"]), request.Unvalidated.Form["txtmail"] ?? "", request.Form["notetype"] == "2" ? 2 : 1,
                        int.TryParse(request.Form["notestatechange"], out var newState) ? newState : 0);
                    break;
                case "refreshsessionfilter":
                    RefreshSessionFilter(ref ret, false, int.Parse(request["fid"] ?? "0"));
                    break;
                case "addcustomfilter" when request.HttpMethod == "POST":
                    SaveCustomFilter(ret, int.TryParse(request["fid"], out var tabId) ? tabId : -1, (request.Form["title"] ?? "").Trim(),
                        int.TryParse(request.Form["overwritefilter"], out var overwrite) ? overwrite : 0);
                    break;
                case "delcustomticketfilter":
                    DeleteCustomFilter(ret, int.TryParse(request["id"], out var deleted) ? deleted : 0);
                    break;
                case "changefiltersorder": // the tabs dragged into a new order (order: their ids); they are numbered 0, 1, … in it
                    ReorderTabs(ret, (request.Form["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                case "closeticket": // the ticket page's Close (?id): state 1, closed as the page takes it; a user closes only where the helpdesk lets users close
                    var closing = int.TryParse(request["id"], out var closeId) ? closeId : 0;
                    if (User.Current().IsAgent()) ChangeStates(ret, new List<int> { closing }, 1);
                    else if (!Convert.ToBoolean(DB.ExecuteScalar("SELECT clientclose FROM htblsettings")) || !Controllers.Helpdesk.TicketController.HasTicketAccess(closing))
                    { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the state of tickets"); }
                    else DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = 1 WHERE ticketid = @id", DB.NewDBParameter("@id", closing));
                    break;
                case "declarespam": // the ticket page's "hide this ticket for all agents" (?tid)
                    HelpdeskActions.SetSpam(ret, new List<int> { int.TryParse(request["tid"], out var spamId) ? spamId : 0 }, true);
                    break;
                case "checkfilteropen":
                    var user = User.Current();
                    lock (user.TabsLock) ret.Emsg = user.Tabs.Where(t => t.Value["filterid"].ToString() == request.Form["filterid"]).Select(t => t.Key.ToString()).FirstOrDefault() ?? "";
                    break;
                default:
                    return;
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }

        internal static void ChangeStates(JsReturnObject ret, List<int> ticketIds, int stateId)
        {
            var user = User.Current();
            var state = DB.ExecuteDataset("SELECT statename FROM htblticketstates WHERE ticketstateid = @id", DB.NewDBParameter("@id", stateId));
            if (state.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("This state does not exist"); return; }
            if (!user.IsAgent() || !user.IsInRole(Permission.ChangeTicketState)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the state of tickets"); return; }
            foreach (var id in ticketIds)
            {
                if (!Controllers.Helpdesk.TicketController.HasTicketAccess(id)) { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket") + " #" + id; return; }
                DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @state WHERE ticketid = @id", DB.NewDBParameter("@state", stateId), DB.NewDBParameter("@id", id));
            }
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(state.Rows[0]["statename"].ToString()), HelpdeskActions.GetStateStyle(stateId.ToString(), null), stateId });
        }

        private static void SendMessage(JsReturnObject ret, int ticketId, string text, int noteType, int newState)
        {
            var user = User.Current();
            if (!Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId)) { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            if (string.IsNullOrWhiteSpace(text)) { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("The note is empty"); return; }
            if (noteType == 2 && !user.IsAgent()) noteType = 1; // internal notes are the agents'
            DB.ExecuteNonQuery("INSERT INTO htblnotes (ticketid, userid, date, note, notetype) VALUES (@tid, @userid, NOW(), @note, @type)",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@note", text), DB.NewDBParameter("@type", noteType));
            ret.Emsg = Convert.ToString(DB.ExecuteScalar("SELECT MAX(noteid) FROM htblnotes WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)));
            if (newState > 0) ChangeStates(ret, new List<int> { ticketId }, newState);
        }

        /// <summary>The saved filter (htblcustomticketfilters, its items in htblcustomticketfilteritems) of tab <paramref name="tabId"/>'s items and
        /// search, as a new filter or over one of the agent's own (<paramref name="overwrite"/>); the tab shows it from then on.
        /// AddedRows[0]: [filterid, title as HTML].</summary>
        private static void SaveCustomFilter(JsReturnObject ret, int tabId, string title, int overwrite)
        {
            var user = User.Current();
            DataRow tab;
            lock (user.TabsLock) tab = user.Tabs.TryGetValue(tabId, out var t) ? t : null;
            if (!user.IsAgent()) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to do this"); return; }
            if (tab == null) { ret.Error = true; ret.Emsg = Tr.Do("Unknown filter tab"); return; }
            if (title == "") { ret.Error = true; ret.Emsg = Tr.Do("Please enter a title"); return; }
            if (overwrite > 0 && !MayEditFilter(ret, overwrite)) return;
            var filterId = overwrite;
            if (overwrite > 0)
                DB.ExecuteNonQuery("UPDATE htblcustomticketfilters SET title = @title, search = @search, alltickets = @all WHERE filterid = @id", DB.NewDBParameter("@title", title),
                    DB.NewDBParameter("@search", tab["search"].ToString()), DB.NewDBParameter("@all", Convert.ToBoolean(tab["all"])), DB.NewDBParameter("@id", overwrite));
            else
                filterId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblcustomticketfilters (title, userid, search, alltickets) VALUES (@title, @userid, @search, @all); SELECT LAST_INSERT_ID();",
                    DB.NewDBParameter("@title", title), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@search", tab["search"].ToString()),
                    DB.NewDBParameter("@all", Convert.ToBoolean(tab["all"]))));
            DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilteritems WHERE filterid = @id", DB.NewDBParameter("@id", filterId));
            foreach (DataRow f in ((DataTable)tab["filters"]).Rows)
                DB.ExecuteNonQuery("INSERT INTO htblcustomticketfilteritems (filterid, type, itemid) VALUES (@id, @type, @item)", DB.NewDBParameter("@id", filterId),
                    DB.NewDBParameter("@type", Convert.ToInt32(f["type"])), DB.NewDBParameter("@item", f["itemid"].ToString()));
            lock (user.TabsLock) tab["filterid"] = filterId;
            SaveFilterTabs(null);
            ret.AddedRows.Add(new object[] { filterId, HttpUtility.HtmlEncode(title) });
        }

        /// <summary>Whether the signed-in agent may change saved filter <paramref name="filterId"/>: his own, or any with full access (the master's data-edit).</summary>
        internal static bool MayEditFilter(JsReturnObject ret, int filterId)
        {
            var owner = DB.ExecuteScalar("SELECT userid FROM htblcustomticketfilters WHERE filterid = @id", DB.NewDBParameter("@id", filterId));
            if (owner == null) { ret.Error = true; ret.Emsg = Tr.Do("This filter does not exist"); return false; }
            var user = User.Current();
            if (!user.IsAgent() || (!user.IsInRole(Permission.FullAccess) && Convert.ToInt32(owner) != user.UserId)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change this filter"); return false; }
            return true;
        }

        /// <summary>A saved filter deleted with its items; tabs that showed it show the open tickets again.</summary>
        private static void DeleteCustomFilter(JsReturnObject ret, int filterId)
        {
            if (!MayEditFilter(ret, filterId)) return;
            DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilteritems WHERE filterid = @id", DB.NewDBParameter("@id", filterId));
            DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilters WHERE filterid = @id", DB.NewDBParameter("@id", filterId));
            var user = User.Current();
            lock (user.TabsLock)
                foreach (var key in user.Tabs.Where(t => Convert.ToInt32(t.Value["filterid"]) == filterId).Select(t => t.Key).ToList())
                    user.Tabs[key] = AddSessionFilter(0, 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false);
            SaveFilterTabs(null);
        }

        /// <summary>The user's filter tabs numbered anew in the order given (tab ids), the ones not named after them, as the tabs' script
        /// numbers them after the answer; kept in htblfiltertabs.</summary>
        private static void ReorderTabs(JsReturnObject ret, string[] order)
        {
            var user = User.Current();
            lock (user.TabsLock)
            {
                if (order.Length == 0 || order.Any(id => !int.TryParse(id, out var tab) || !user.Tabs.ContainsKey(tab)) || order.Distinct().Count() != order.Length)
                { ret.Error = true; ret.Emsg = Tr.Do("Unknown filter tab"); return; }
                var ordered = order.Select(int.Parse).Concat(user.Tabs.Keys.OrderBy(k => k).Where(k => !order.Contains(k.ToString()))).ToList();
                user.Tabs = ordered.Select((tab, i) => new { i, row = user.Tabs[tab] }).ToDictionary(t => t.i, t => t.row);
            }
            SaveFilterTabs(null);
        }

        /// <summary>The filter id and title of a tab: [filterid, title] as the first added row.</summary>
        public static void RefreshSessionFilter(ref JsReturnObject ret, bool firstRun, int tabId)
        {
            DataRow tab;
            var user = User.Current();
            lock (user.TabsLock) tab = user.Tabs.TryGetValue(tabId, out var t) ? t : null;
            if (tab == null) { ret.Error = true; ret.Emsg = "Unknown filter tab"; return; }
            var filterId = Convert.ToInt32(tab["filterid"]);
            var title = filterId == -10 ? "0" : filterId == -2 ? Tr.Do("Filter") : filterId > 0 ? Convert.ToString(DB.ExecuteScalar("SELECT title FROM htblcustomticketfilters WHERE filterid = @id",
                DB.NewDBParameter("@id", filterId))) : Convert.ToBoolean(tab["all"]) ? Tr.Do("All tickets") : Tr.Do("Open tickets");
            ret.AddedRows.Add(new object[] { filterId, title });
        }
    }
}
