// The ticket list of a filter tab (see HelpdeskActions2): the tickets the user may see that match the tab's filters,
// as the rows of the list, and the styles of states and priorities.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        private const string TicketsFrom =
            " FROM htblticket LEFT JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid" +
            " LEFT JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid" +
            " LEFT JOIN htblusers fromuser ON fromuser.userid = htblticket.fromuserid LEFT JOIN htblusers agent ON agent.userid = htblticket.agentid";

        /// <summary>The tickets an agent without the right to view all tickets sees (parameters @agentid, @userid).</summary>
        private const string AgentSees =
            " AND (htblticket.agentid = @agentid OR htblticket.fromuserid = @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid)" +
            " OR htblticket.ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE htblagentteam.agentid = @agentid))";

        /// <summary>WHERE clause and parameters of a filter tab for the signed-in user: tickets the user may see (all for
        /// an agent allowed to view all tickets, else those of the agent's teams, assigned or subscribed, and a user's own),
        /// not spam, open ones unless the tab shows all, then each filter kind (any of its items), and the search text.</summary>
        private static string Where(DataRow tab, List<System.Data.IDbDataParameter> ps)
        {
            var user = User.Current();
            var sql = " WHERE htblticket.spam = 0";
            ps.Add(DB.NewDBParameter("@userid", user.UserId));
            ps.Add(DB.NewDBParameter("@agentid", user.AgentId));
            if (!user.IsAgent()) sql += " AND htblticket.fromuserid = @userid";
            else if (!user.IsInRole(Permission.ViewAllTickets)) sql += AgentSees;
            var filters = ((DataTable)tab["filters"]).Rows.Cast<DataRow>().ToList();
            var column = new Dictionary<FilterType, string>
            {
                [FilterType.State] = "htblticket.ticketstateid", [FilterType.Type] = "htblticket.tickettypeid", [FilterType.Priority] = "htblticket.priorityid",
                [FilterType.Agent] = "htblticket.agentid", [FilterType.User] = "htblticket.fromuserid", [FilterType.Source] = "htblticket.sourceid",
            };
            if (!Convert.ToBoolean(tab["all"]) && !filters.Any(f => (int)f["type"] == (int)FilterType.State)) sql += " AND IFNULL(htblticket.ticketstateid, 0) <> 1";
            var n = 0;
            foreach (var kind in column)
            {
                var items = filters.Where(f => (int)f["type"] == (int)kind.Key).Select(f => f["itemid"].ToString()).ToList();
                if (items.Count == 0) continue;
                sql += " AND " + kind.Value + " IN (" + string.Join(", ", items.Select(i => { var p = "@f" + n++; ps.Add(DB.NewDBParameter(p, int.Parse(i))); return p; })) + ")";
            }
            foreach (var f in filters.Where(f => (int)f["type"] == (int)FilterType.Date))
            {
                var range = f["itemid"].ToString().Split('|');
                if (range[0] != "") { sql += " AND htblticket.date >= @from"; ps.Add(DB.NewDBParameter("@from", DateTime.Parse(range[0]))); }
                if (range.Length > 1 && range[1] != "") { sql += " AND htblticket.date < @to"; ps.Add(DB.NewDBParameter("@to", DateTime.Parse(range[1]).AddDays(1))); }
            }
            if (tab["search"].ToString() != "")
            {
                sql += " AND (htblticket.subject LIKE @search OR CAST(htblticket.ticketid AS CHAR) = @searchid)";
                ps.Add(DB.NewDBParameter("@search", "%" + tab["search"].ToString().Trim('"') + "%"));
                ps.Add(DB.NewDBParameter("@searchid", tab["search"].ToString()));
            }
            return sql;
        }

        public static int CountTickets(DataRow tab)
        {
            var ps = new List<System.Data.IDbDataParameter>();
            var where = Where(tab, ps);
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + TicketsFrom + where, ps.ToArray()));
        }

        /// <summary>The tickets of a filter tab, one page of them: Emsg is "count,"; the first added row is the list's
        /// header, each next row one ticket (ticket number, subject linking to the ticket page, type, state, user, agent,
        /// date).</summary>
        public static JsReturnObject AllTickets(bool refresh, bool firstRun, int tabId, bool export)
        {
            var ret = new JsReturnObject();
            var user = User.Current();
            DataRow tab;
            lock (user.TabsLock) tab = user.Tabs.TryGetValue(tabId, out var t) ? t : null;
            if (tab == null) { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("Unknown filter tab"); return ret; }
            var ps = new List<System.Data.IDbDataParameter>();
            var where = Where(tab, ps);
            var top = Convert.ToInt32(tab["top"]) == 0 ? 100 : Convert.ToInt32(tab["top"]);
            var page = Math.Max(1, Convert.ToInt32(tab["page"]));
            var count = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + TicketsFrom + where, ps.ToArray()));
            var rows = DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.ticketstateid, htbltickettypes.typename, htbltickettypes.icon," +
                                         " htblticketstates.statename, fromuser.name AS fromname, fromuser.username AS fromusername, agent.name AS agentname" + TicketsFrom + where +
                                         " ORDER BY htblticket.ticketid " + (tab["order"].ToString().ToLower() == "asc" ? "ASC" : "DESC") + $" LIMIT {top} OFFSET {(page - 1) * top}", ps.ToArray());
            string E(object o) => HttpUtility.HtmlEncode(o?.ToString() ?? "");
            ret.Emsg = count + ",";
            ret.AddedRows.Add(new object[] { "<tr class=\"ticketsheader\"><th></th><th>#</th><th>" + E(Tr.Do("Subject")) + "</th><th>" + E(Tr.Do("Type")) + "</th><th>" +
                                             E(Tr.Do("State")) + "</th><th>" + E(Tr.Do("User")) + "</th><th>" + E(Tr.Do("Agent")) + "</th><th>" + E(Tr.Do("Date")) + "</th></tr>" });
            var prefix = General.PathPrefix();
            foreach (DataRow r in rows.Rows)
            {
                var id = r["ticketid"];
                ret.AddedRows.Add(new object[] { "<tr data-id=\"" + id + "\" data-descr=\"\"><td><input type=\"checkbox\" class=\"checkticket\" value=\"" + id + "\"/></td><td>" + id +
                    "</td><td class=\"subject\"><a href=\"" + prefix + "helpdesk/ticket.aspx?tid=" + id + "\">" + E(r["subject"]) + "</a></td><td>" + E(r["typename"]) +
                    "</td><td><span class=\"ticketstate\" style=\"" + GetStateStyle(r["ticketstateid"].ToString(), null) + "\">" + E(r["statename"]) + "</span></td><td>" +
                    E(r["fromname"] is string n && n != "" ? n : r["fromusername"]) + "</td><td>" + E(r["agentname"]) + "</td><td>" +
                    E(r["date"] is DateTime d ? d.ToString(user.DateTimeFormat) : "") + "</td></tr>" });
            }
            return ret;
        }

        /// <summary>The ticket list's later loads (alltickets, fullsearch) put their options into tab <paramref name="tabId"/> as its session
        /// filter before AllTickets reads it: page, top, sort and order of the query; the search (getFilteredOptions encodes it as HTML);
        /// the ticked items of the panel's state, type, priority and source filters and its agent and user names (clientslist's
        /// name, else user name; a name no user has matches no ticket); datefrom/dateto in the user's date format. A kind the post
        /// leaves out keeps the tab's items, an empty object clears them; the tab's other items (teams, shown columns) stay.</summary>
        private static void ApplyListOptions(int tabId, HttpRequest request)
        {
            var user = User.Current();
            DataRow tab;
            lock (user.TabsLock) tab = user.Tabs.TryGetValue(tabId, out var t) ? t : null;
            if (tab == null) return;
            var posted = new Dictionary<FilterType, string>
            {
                [FilterType.State] = "statusfilters", [FilterType.Type] = "typefilters", [FilterType.Priority] = "priorityfilters",
                [FilterType.Source] = "sourcefilters", [FilterType.Agent] = "agentfilters", [FilterType.User] = "clientfilters",
            }.Where(k => request.Form[k.Value] != null).ToList();
            var items = new List<(FilterType, string)>();
            foreach (var kind in posted)
                foreach (var key in Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(request.Form[kind.Value]).Keys)
                    if (kind.Key != FilterType.Agent && kind.Key != FilterType.User) items.Add((kind.Key, int.Parse(key).ToString()));
                    else items.AddRange(DB.ExecuteDataset("SELECT userid FROM htblusers WHERE IFNULL(NULLIF(name, ''), username) = @name", DB.NewDBParameter("@name", key))
                        .Rows.Cast<DataRow>().Select(r => r[0].ToString()).DefaultIfEmpty("0").Select(id => (kind.Key, id)));
            var kinds = posted.Select(k => (int)k.Key).ToList();
            string Day(string d) => d == "" ? "" : DateTime.ParseExact(d, user.DateFormat, System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
            if (request.Form["datefrom"] != null || request.Form["dateto"] != null)
            {
                kinds.Add((int)FilterType.Date);
                var range = Day(request.Form["datefrom"] ?? "") + "|" + Day(request.Form["dateto"] ?? "");
                if (range != "|") items.Add((FilterType.Date, range));
            }
            lock (user.TabsLock)
            {
                if (int.TryParse(request.QueryString["page"], out var page)) tab["page"] = page;
                if (int.TryParse(request.QueryString["top"], out var top)) tab["top"] = top;
                if (request.QueryString["sort"] != null) tab["sort"] = request.QueryString["sort"];
                if (request.QueryString["order"] != null) tab["order"] = request.QueryString["order"];
                if (request.Form["search"] != null) tab["search"] = HttpUtility.HtmlDecode(request.Form["search"]).Trim();
                var filters = (DataTable)tab["filters"];
                foreach (var old in filters.Rows.Cast<DataRow>().Where(f => kinds.Contains((int)f["type"])).ToList()) filters.Rows.Remove(old);
                foreach (var item in items) filters.Rows.Add((int)item.Item1, item.Item2);
            }
        }

        /// <summary>The filter panel of tab <paramref name="tabId"/> as the script's setFilterContinued reads it (Emsg the filter id).</summary>
        public static JsReturnObject GetCustomFilterInternal(int tabId, bool firstRun)
        {
            var ret = new JsReturnObject();
            var user = User.Current();
            DataRow tab;
            lock (user.TabsLock) tab = user.Tabs.TryGetValue(tabId, out var t) ? t : null;
            if (tab == null) { ret.Error = true; ret.Emsg = Tr.Do("Unknown filter tab"); return ret; }
            lock (user.TabsLock) CustomFilter(ret, tab);
            return ret;
        }

        /// <summary>A tab's filter as the panel's groups: [0] [filterid, date from, date to (the user's date format), "flags,sort,order,top"]
        /// (the follow-up and the eight other-filter flags, which no tab keeps, as 0s), [1] state, [2] type, [3] priority, [4] team and
        /// [5] source ids, [6] empty, [7] agent and [8] user names, [9] custom field values (none kept), [10] the search, [11] the shown columns.</summary>
        private static void CustomFilter(JsReturnObject ret, DataRow tab)
        {
            var items = ((DataTable)tab["filters"]).Rows.Cast<DataRow>().ToList();
            List<object> Of(FilterType kind) => items.Where(f => (int)f["type"] == (int)kind).Select(f => (object)f["itemid"].ToString()).ToList();
            List<object> Names(FilterType kind) => Of(kind).Select(id => DB.ExecuteScalar("SELECT IFNULL(NULLIF(name, ''), username) FROM htblusers WHERE userid = @id",
                DB.NewDBParameter("@id", id))).Where(n => n != null).ToList();
            var range = (Of(FilterType.Date).LastOrDefault() as string ?? "|").Split('|');
            string Day(string d) => d == "" ? "" : DateTime.ParseExact(d, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString(User.Current().DateFormat);
            ret.Emsg = tab["filterid"].ToString();
            ret.AddedRows.Add(new object[] { tab["filterid"], Day(range[0]), Day(range[1]), "000000000," + tab["sort"] + "," + tab["order"] + "," + tab["top"] });
            foreach (var kind in new[] { FilterType.State, FilterType.Type, FilterType.Priority, FilterType.Team, FilterType.Source }) ret.AddedRows.Add(Of(kind).ToArray());
            ret.AddedRows.Add(new object[0]);
            ret.AddedRows.Add(Names(FilterType.Agent).ToArray());
            ret.AddedRows.Add(Names(FilterType.User).ToArray());
            ret.AddedRows.Add(new object[0]);
            ret.AddedRows.Add(tab["search"].ToString() == "" ? new object[0] : new object[] { HttpUtility.HtmlEncode(tab["search"].ToString()) });
            ret.AddedRows.Add(new object[] { string.Join("|", Of(FilterType.Columns)) });
        }

        /// <summary>The actions of helpdesk/HelpdeskActions.aspx that answer with JSON (a JsReturnObject): savenewticket
        /// (a ticket from the new ticket form: tsubject, tdescription as its description note, ttype, tpriority (else the default priority), sourceselect, the assets assetsconcerning names, for the
        /// user clientconcerning when an agent sends it, else for the sender; Emsg is the new ticket's number), unassign (?id),
        /// subscribeself (ticks: ids joined by '|'), maychangeteam (ids), changeuser (?tid, ?uid), the Save of the assign, type, team, priority, subscription, duplicate, description, note, template and edit ticket (savefrmticket) dialogs (POST), deltemplate; the ticket page's asset link (addassettoticket), CC users (addccclient, removeccclient, deleteccuser), attachments (deletesingleattachment, deleteattachment), time worked (settimeworked) follow-ups (addfollowup, addcustomfollowup, and the list's addmultifollowup, addmulticustomfollowup), spam (spamtickets, despamify), deletetickets, removesubscriptions and unassignall posts, the user settings page's signature (changefooter) a saved filter's new name (renamefiler) the SLA dialogs (changesla, customsla, removesla) personal tickets (setpersonal), the ticket page's subscribers (altersubscription), events (removetask), pick-up (checkticketagent, assignself; the list's assignone), attachment links (getattachement), the list's filter suggestions (clientslist), the merge dialog's tickets (selectmergeable), the asset pickers' assets (getassets), the user pickers' users (getclients), the filter panel of a tab or saved filter (getcustomfilter), the ticket list's later loads (alltickets, fullsearch) and what the list and ticket page ask besides (HelpdeskActions.ListInfo.cs: getdescription, getdateinfo, OpenRequiredFields, geticalendar, getfooterattachement). Other actions
        /// are the page's dialog forms, which its generated class (073 helpdesk_helpdeskactions_aspx) renders after this returns.</summary>
        public static void Load(object sender, EventArgs e, ref string strdata)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var ret = new JsReturnObject();
            string answer = null; // an answer with named values (ReturnValues) the script reads
            switch (request["action"])
            {
                case "savenewticket":
                    SaveNewTicket(ret, request.Form);
                    break;
                case "unassign":
                    Unassign(ret, int.TryParse(request["id"], out var unassignId) ? unassignId : 0);
                    break;
                case "subscribeself":
                    SubscribeSelf(ret, TicketIds(request.Form["ticks"]));
                    break;
                case "changeuser": // the user picked in the ticket page's user dialog
                    ChangeUser(ret, int.TryParse(request["tid"], out var userTicket) ? userTicket : 0, int.TryParse(request["uid"], out var userId) ? userId : 0);
                    break;
                case "maychangeteam": // asked before the team dialog opens
                    MayChangeTeam(ret, TicketIds(request.Form["ids"]));
                    break;
                // the dialogs' Save (StandardDialog): the form's fields and the chosen tickets as AssetIDS; a GET renders the form
                case "changeteams" when request.HttpMethod == "POST":
                    ChangeTeams(ret, DialogTickets(request), int.TryParse(request.Form["teamid"], out var teamId) ? teamId : 0, int.TryParse(request.Form["subscr"], out var subscr) ? subscr : 0);
                    break;
                case "assigntickets" when request.HttpMethod == "POST":
                    int Field(string name) => int.TryParse(request.Form[name], out var v) ? v : 0;
                    AssignTickets(ret, DialogTickets(request), Field("agentid"), Field("subscr"), Field("subscr2"));
                    break;
                case "changetypes" when request.HttpMethod == "POST":
                    answer = ChangeTypes(ret, DialogTickets(request), int.TryParse(request.Form["typeid"], out var typeId) ? typeId : 0, request.Form["adjustteam"] != null);
                    break;
                case "duplicateticket" when request.HttpMethod == "POST":
                    DuplicateTicket(ret, int.TryParse(request["id"], out var sourceId) ? sourceId : 0, request.Form, request.Unvalidated.Form["duplicatedescription"]);
                    break;
                case "editdescription" when request.HttpMethod == "POST":
                    EditDescription(ret, int.TryParse(request["id"], out var editId) ? editId : 0, request.Form["subject"], request.Unvalidated.Form["text"]);
                    break;
                case "editnote" when request.HttpMethod == "POST":
                    EditNote(ret, int.TryParse(request["id"], out var noteId) ? noteId : 0, request.Unvalidated.Form["text"]);
                    break;
                case "editdescription": // the edit dialogs show the text as it stands
                    strdata = int.TryParse(request["id"], out var descriptionOf) && Controllers.Helpdesk.TicketController.HasTicketAccess(descriptionOf) ? Description(descriptionOf) : "";
                    return;
                case "editnote":
                    strdata = int.TryParse(request["id"], out var note) && NoteTicket(note) is int ticketOfNote && Controllers.Helpdesk.TicketController.HasTicketAccess(ticketOfNote)
                        ? Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @id", DB.NewDBParameter("@id", note))) : "";
                    return;
                case "addsubscription" when request.HttpMethod == "POST":
                    AddSubscription(ret, TicketIds(request["id"]), TicketIds(request.Form["agentid"]), int.TryParse(request["type"], out var subscriptionType) ? subscriptionType : 0);
                    break;
                case "changepriorities" when request.HttpMethod == "POST":
                    ChangePriorities(ret, DialogTickets(request), int.TryParse(request.Form["priority"], out var priorityId) ? priorityId : 0);
                    break;
                case "addnewtemplate" when request.HttpMethod == "POST":
                    SaveTemplate(ret, 0, request.Form["name"], request.Unvalidated.Form["text"], request.Form["category"]);
                    break;
                case "edittemplate" when request.HttpMethod == "POST":
                    SaveTemplate(ret, int.TryParse(request["id"], out var templateId) ? templateId : -1, request.Form["name"], request.Unvalidated.Form["templatetext"], request.Form["templatecategory"]);
                    break;
                case "savefrmticket" when request.HttpMethod == "POST":
                    answer = SaveTicketForm(ret, int.TryParse(request["id"], out var editTicket) ? editTicket : 0, request.Form);
                    break;
                case "addassettoticket" when request.HttpMethod == "POST":
                    AddAssetToTicket(ret, int.TryParse(request["tid"], out var assetTicket) ? assetTicket : 0, int.TryParse(request["id"], out var assetId) ? assetId : 0);
                    break;
                case "addccclient" when request.HttpMethod == "POST":
                    AddCcUsers(ret, int.TryParse(request.Form["ticketid"] ?? request["tid"], out var ccTicket) ? ccTicket : 0, request.Form["clientid"]);
                    break;
                case "removeccclient" when request.HttpMethod == "POST":
                    RemoveCcUsers(ret, int.TryParse(request["tid"], out var removeTicket) ? removeTicket : 0, TicketIds(request.Form["clients"]));
                    break;
                case "deleteccuser" when request.HttpMethod == "POST":
                    RemoveCcUsers(ret, int.TryParse(request["tid"], out var ccUserTicket) ? ccUserTicket : 0, TicketIds(request["uid"]));
                    break;
                case "deletesingleattachment" when request.HttpMethod == "POST":
                    DeleteAttachment(ret, int.TryParse(request["attachmentid"], out var single) ? single : 0, null);
                    break;
                case "deleteattachment" when request.HttpMethod == "POST":
                    DeleteAttachment(ret, int.TryParse(request["attachmentid"], out var attachment) ? attachment : 0, int.TryParse(request["fileid"], out var file) ? file : -1);
                    break;
                case "settimeworked" when request.HttpMethod == "POST":
                    SetTimeWorked(ret, int.TryParse(request["id"], out var workedTicket) ? workedTicket : 0, int.TryParse(request["nid"], out var workedNote) ? workedNote : 0, request);
                    break;
                case "addfollowup" when request.HttpMethod == "POST":
                    SetFollowUp(ret, TicketIds(request["id"]), int.TryParse(request["length"], out var length) ? length : -2);
                    break;
                case "addmultifollowup" when request.HttpMethod == "POST":
                    SetFollowUp(ret, TicketIds(request.Form["ticks"]), int.TryParse(request["length"], out var multiLength) ? multiLength : -2);
                    break;
                case "addcustomfollowup" when request.HttpMethod == "POST":
                    SetFollowUp(ret, TicketIds(request["id"]), int.TryParse(request.Form["custfol"], out var custom) && custom >= 0 ? custom : -2);
                    break;
                case "addmulticustomfollowup" when request.HttpMethod == "POST":
                    SetFollowUp(ret, DialogTickets(request), int.TryParse(request.Form["custfol"], out var multiCustom) && multiCustom >= 0 ? multiCustom : -2);
                    break;
                case "spamtickets" when request.HttpMethod == "POST":
                    SetSpam(ret, TicketIds(request.Form["ids"]), true);
                    break;
                case "despamify" when request.HttpMethod == "POST":
                    SetSpam(ret, TicketIds(request["tid"]), false);
                    break;
                case "deletetickets" when request.HttpMethod == "POST":
                    DeleteTickets(ret, TicketIds(request.Form["ids"]));
                    break;
                case "removesubscriptions" when request.HttpMethod == "POST":
                    RemoveSubscriptions(ret, TicketIds(request.Form["ids"]));
                    break;
                case "unassignall" when request.HttpMethod == "POST": // the list's unassign of the checked tickets
                    var unassigned = TicketIds(request.Form["ticks"]);
                    if (MayEdit(ret, unassigned)) foreach (var ticket in unassigned) if (!ret.Error) Unassign(ret, ticket);
                    break;
                case "changefooter" when request.HttpMethod == "POST":
                    ChangeFooter(ret, request.Unvalidated.Form["footertext"]);
                    break;
                case "renamefiler" when request.HttpMethod == "POST": // the saved filter ?fid renamed (newtitle); Emsg the new title
                    RenameFilter(ret, int.TryParse(request["fid"], out var renamed) ? renamed : 0, (request.Form["newtitle"] ?? "").Trim());
                    break;
                case "changesla" when request.HttpMethod == "POST":
                    ChangeSla(ret, DialogTickets(request), request.Form);
                    break;
                case "customsla" when request.HttpMethod == "POST":
                    CustomSla(ret, DialogTickets(request), request.Form);
                    break;
                case "removesla" when request.HttpMethod == "POST":
                    RemoveSla(ret, TicketIds(request.Form["ticks"]));
                    break;
                case "setpersonal" when request.HttpMethod == "POST":
                    SetPersonal(ret, TicketIds(request.Form["ids"]), request["type"] == "1");
                    break;
                case "altersubscription" when request.HttpMethod == "POST":
                    AlterSubscription(ret, int.TryParse(request["id"], out var subscription) ? subscription : 0, int.TryParse(request["type"], out var alteredType) ? alteredType : -1);
                    break;
                case "deltemplate":
                    DeleteTemplate(ret, int.TryParse(request["tempid"], out var delId) ? delId : 0);
                    break;
                case "getattachement": // a note's attachment link (?fileuid, ?nid): the file, for a user who may see the note's ticket
                    SendAttachment(context, int.TryParse(request["nid"], out var attachmentNote) ? attachmentNote : 0, request["fileuid"] ?? "");
                    return;
                case "assignself" when request.HttpMethod == "POST": // the ticket page's "pick this up" and the list's assign link (assignone)
                case "assignone" when request.HttpMethod == "POST": // the ticket page reads its answer as text: empty, or the error
                    AssignTickets(ret, new List<int> { int.TryParse(request["id"], out var picked) ? picked : 0 }, User.Current().AgentId, 0, 0);
                    answer = ret.Error ? ret.Emsg : "";
                    break;
                case "checkticketagent" when request.HttpMethod == "POST": // asked before "pick this up": AddedRows [name] of the agent the ticket has
                    var assigned = DB.ExecuteScalar("SELECT u.name FROM htblticket t JOIN htblusers u ON u.userid = t.agentid WHERE t.ticketid = @id",
                        DB.NewDBParameter("@id", int.TryParse(request["id"], out var asked) ? asked : 0));
                    if (assigned != null) ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(assigned.ToString()) });
                    break;
                case "clientslist" when request.HttpMethod == "POST": // the ticket list's agent (agent=1) and user filter suggestions for srch
                    ClientsList(ret, request.Form["srch"] ?? "", request.Form["agent"] == "1");
                    break;
                case "selectmergeable" when request.HttpMethod == "POST": // the merge and event dialogs' ticket list (?page, filter, tid)
                    SelectMergeable(ret, int.TryParse(request.Form["tid"], out var mergeId) ? mergeId : 0, request.Form["filter"] ?? "", int.TryParse(request["page"], out var mergePage) ? mergePage : 1);
                    break;
                case "getassets": // the asset pickers' list (?tid, ?length, ?page, ?s)
                    GetAssets(ret, int.TryParse(request["tid"], out var pickerTicket) ? pickerTicket : -1, request["s"] ?? "",
                        int.TryParse(request["length"], out var pageLength) ? pageLength : 100, int.TryParse(request["page"], out var assetPage) ? assetPage : 1);
                    break;
                case "getclients" when request.HttpMethod == "POST": // the user pickers' list (?length, ?page, s, hdusersonly, ccuserstid, excluded)
                    GetClients(ret, request["s"] ?? "", int.TryParse(request["length"], out var clientLength) ? clientLength : 100, int.TryParse(request["page"], out var clientPage) ? clientPage : 1,
                        TicketIds(request["excluded"]), int.TryParse(request["ccuserstid"], out var ccUsersTicket) ? ccUsersTicket : 0);
                    break;
                case "getcustomfilter": // the filter panel of tab ?id (istab=1) or of saved filter ?id (0 open, -1 all tickets) picked in the dropdown
                    var shown = int.TryParse(request["id"], out var shownId) ? shownId : 0;
                    if (request["istab"] == "1") ret = GetCustomFilterInternal(shown, false);
                    else if (shown > 0 && DB.ExecuteScalar("SELECT filterid FROM htblcustomticketfilters WHERE filterid = @id", DB.NewDBParameter("@id", shown)) == null)
                    { ret.Error = true; ret.Emsg = Tr.Do("This filter does not exist"); }
                    else CustomFilter(ret, HelpdeskActions2.AddSessionFilter(Math.Max(shown, 0), 0, 0, shown == -1, 0, 0, 0, 0, 0, 0, "", "", "", "", false));
                    break;
                case "alltickets" when request.HttpMethod == "POST": // the ticket list's later loads: the options into tab ?fid, then its tickets
                case "fullsearch" when request.HttpMethod == "POST": // the same with a search
                    var listTab = int.TryParse(request["fid"], out var listFid) ? listFid : -1;
                    ApplyListOptions(listTab, request);
                    ret = AllTickets(false, false, listTab, false);
                    break;
                case "removetask" when request.HttpMethod == "POST": // the ticket page's event delete link (?schedid); ReturnValues.ID the event
                    var removed = int.TryParse(request["schedid"], out var schedId) ? schedId : 0;
                    var change = CalendarActions.ChangeEvent("deleteevent", removed, request.Form);
                    ret.Error = change.Item1;
                    ret.Emsg = change.Item2;
                    answer = Newtonsoft.Json.JsonConvert.SerializeObject(new { ret.Error, ret.Emsg, ret.AddedRows, ReturnValues = new { ID = removed } });
                    break;
                case "getdescription": // the list's hover over a subject (?tid)
                    GetDescription(ret, int.TryParse(request["tid"], out var described) ? described : 0);
                    break;
                case "getdateinfo": // the stamp of the checked rows after a change
                    GetDateInfo(ret);
                    break;
                case "OpenRequiredFields" when request.HttpMethod == "POST": // asked before the list closes tickets: "True" or "False"
                    answer = OpenRequiredFields(request.Form["ticketids"]);
                    break;
                case "geticalendar": // the hover over an attached .ics file (?fid)
                    GetICalendar(ret, int.TryParse(request["fid"], out var icsFile) ? icsFile : 0);
                    break;
                case "getfooterattachement": // a picture of the signature form (?fileuid)
                    SendFooterAttachment(context, request["fileuid"] ?? "");
                    return;
                default:
                    return;
            }
            strdata = answer ?? ret.GetJson();
            context.Response.ContentType = "text/plain";
            context.Response.Write(strdata);
            context.Response.End();
        }

        private static void SaveNewTicket(JsReturnObject ret, System.Collections.Specialized.NameValueCollection form)
        {
            var user = User.Current();
            var subject = (form["tsubject"] ?? "").Trim();
            var description = form["tdescription"] ?? "";
            if (subject == "") { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("Please fill in a subject"); return; }
            int.TryParse(form["ttype"], out var type);
            if (type == 0) type = Convert.ToInt32(DB.ExecuteScalar("SELECT defaulttickettype FROM htblsettings"));
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htbltickettypes WHERE tickettypeid = @id", DB.NewDBParameter("@id", type))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This ticket type does not exist"); return; }
            var from = user.IsAgent() && int.TryParse(form["clientconcerning"], out var client) && client > 0 ? client : user.UserId;
            int? Int(string v) => int.TryParse(v, out var i) && i > 0 ? i : (int?)null;
            var priority = Int(form["tpriority"]) ?? Int(DB.ExecuteScalar("SELECT defaultpriority FROM htblsettings")?.ToString()); // the form preselects the default
            DB.ExecuteNonQuery("INSERT INTO htblticket (subject, date, fromuserid, agentid, tickettypeid, ticketstateid, priorityid, sourceid) VALUES " +
                               "(@subject, NOW(), @from, @agent, @type, (SELECT MIN(ticketstateid) FROM htblticketstates WHERE isdefault = 1), @priority, @source)",
                DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@from", from), DB.NewDBParameter("@agent", user.IsAgent() ? Int(form["agentassign"]) : null),
                DB.NewDBParameter("@type", type), DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@source", Int(form["sourceselect"])));
            var ticketId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(ticketid) FROM htblticket WHERE fromuserid = @from AND subject = @subject",
                DB.NewDBParameter("@from", from), DB.NewDBParameter("@subject", subject)));
            // the type's team (htbltickettypes.teamid, the ticket content page's default team of the type) is the new ticket's team
            DB.ExecuteNonQuery("INSERT INTO htblticketteam (ticketid, teamid) SELECT @tid, teamid FROM htbltickettypes WHERE tickettypeid = @type AND teamid IS NOT NULL",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@type", type));
            // the description is the ticket's note of type 3 (the duplicate and description history dialogs read it so)
            DB.ExecuteNonQuery("INSERT INTO htblnotes (ticketid, userid, date, note, notetype) VALUES (@tid, @userid, NOW(), @note, 3)",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@note", description));
            // the assets the form picked (assetsconcerning: asset ids separated by ';')
            foreach (var asset in (form["assetsconcerning"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Distinct())
                if (int.TryParse(asset, out var assetId))
                    DB.ExecuteNonQuery("INSERT INTO htblticketasset (ticketid, assetid) VALUES (@tid, @assetid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@assetid", assetId));
            ret.Emsg = ticketId.ToString();
        }

        /// <summary>Link to a helpdesk user's page (hduser.aspx); in a popup when <paramref name="popup"/>.</summary>
        public static string MakeClientLink(int clientId, bool popup, string cssClass)
        {
            var r = DB.ExecuteDataset("SELECT name, username, userdomain FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", clientId)).Rows;
            if (r.Count == 0) return "";
            var name = r[0]["name"] is string n && n != "" ? n : r[0]["username"].ToString();
            return "<a" + (cssClass != "" ? " class=\"" + cssClass + "\"" : "") + (popup ? " target=\"_blank\"" : "") + " href=\"" + General.PathPrefix() + "hduser.aspx?uid=" + clientId + "\">" +
                   HttpUtility.HtmlEncode(name) + "</a>";
        }

        /// <summary>The custom fields of a ticket's type as rows of the ticket's details table (none kept here).</summary>
        public static string RenderTicketCustomFields(int ticketId, int ticketTypeId, bool editable) => "";

        /// <summary>CSS of a ticket state's label: its colour (htblticketstates.color) as background.</summary>
        public static string GetStateStyle(string stateId, Models.WebUser user = null)
        {
            var color = int.TryParse(stateId, out var id) ? DB.ExecuteScalar("SELECT color FROM htblticketstates WHERE ticketstateid = @id", DB.NewDBParameter("@id", id)) as string : null;
            return string.IsNullOrEmpty(color) ? "" : "background-color: " + color + ";";
        }

        /// <summary>CSS of a priority's marker: its colour (htblpriorities.color) as background.</summary>
        public static string GetPriorityStyle(string priorityId, Models.WebUser user)
        {
            var color = int.TryParse(priorityId, out var id) ? DB.ExecuteScalar("SELECT color FROM htblpriorities WHERE priorityid = @id", DB.NewDBParameter("@id", id)) as string : null;
            return string.IsNullOrEmpty(color) ? "" : "background-color: " + color + ";";
        }

        /// <summary>Icon file (under helpdesk/icons/) of the type of an open ticket tab (the tab's key is the ticket id).</summary>
        public static string GetTicketTypeIcon(int ticketId) =>
            DB.ExecuteScalar("SELECT htbltickettypes.icon FROM htblticket JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE htblticket.ticketid = @id",
                DB.NewDBParameter("@id", ticketId)) as string ?? "";
    }
}
