// What the ticket page's and ticket list's menus and the helpdesk actions' dialogs save (073 helpdesk_helpdeskactions_aspx renders
// the dialogs; HelpdeskActions.Load answers their posts): unassigning, subscribing oneself, a ticket's team and priority, the
// text templates of the template picker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>Ids joined by '|' or ',' (the list's checked tickets, the ticket page's one, a dialog's checked users or files).</summary>
        private static List<int> TicketIds(string ids) =>
            (ids ?? "").Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.TryParse(i, out var id) ? id : 0).Where(i => i > 0).Distinct().ToList();

        /// <summary>The tickets a dialog was opened for: the keys of the AssetIDS object StandardDialog posts, else ?tid / ?id.</summary>
        private static List<int> DialogTickets(HttpRequest request)
        {
            var json = request.Form["AssetIDS"];
            if (!string.IsNullOrWhiteSpace(json) && Newtonsoft.Json.Linq.JToken.Parse(json) is Newtonsoft.Json.Linq.JObject o)
                return TicketIds(string.Join("|", o.Properties().Select(p => p.Name)));
            return TicketIds(request["tid"] ?? request["id"]);
        }

        /// <summary>False with the error set when the user may not see one of the tickets (or there are none).</summary>
        private static bool MayEdit(JsReturnObject ret, List<int> ticketIds)
        {
            if (ticketIds.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("No ticket selected"); return false; }
            foreach (var id in ticketIds)
                if (!Controllers.Helpdesk.TicketController.HasTicketAccess(id) || !Controllers.Helpdesk.TicketController.HasEditRights(id))
                { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket") + " #" + id; return false; }
            return true;
        }

        /// <summary>The ticket is no one's: its agent is cleared; another agent's ticket needs the right to assign tickets.</summary>
        private static void Unassign(JsReturnObject ret, int ticketId)
        {
            var ids = new List<int> { ticketId }.Where(i => i > 0).ToList();
            if (!MayEdit(ret, ids)) return;
            var agent = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", ticketId));
            var user = User.Current();
            if (agent is int a && a != user.AgentId && !user.IsInRole(Permission.CanAssignAndTransferTickets))
            { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to unassign another agent's ticket"); return; }
            DB.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @id", DB.NewDBParameter("@id", ticketId));
        }

        /// <summary>The agent subscribes to each ticket as secondary agent (subscription type 1, the team dialog's default).</summary>
        private static void SubscribeSelf(JsReturnObject ret, List<int> ticketIds)
        {
            var user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Permission.SubscribeToTickets)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to subscribe to tickets"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketsubscribers (ticketid, agentid, type) VALUES (@tid, @agent, 1)",
                    DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", user.AgentId));
        }

        /// <summary>The tickets go to the agent (agentid; oneself needs the right to assign to oneself, another agent the right to assign
        /// tickets). With that right the assigning agent subscribes with type subscr and the ticket's former agent with type subscr2
        /// (0: not), as the dialog's two subscription tables chose.</summary>
        private static void AssignTickets(JsReturnObject ret, List<int> ticketIds, int agentId, int subscr, int subscr2)
        {
            var user = User.Current();
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagents WHERE agentid = @id AND active = 1", DB.NewDBParameter("@id", agentId))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("Please select an agent"); return; }
            var mayTransfer = user.IsInRole(Permission.CanAssignAndTransferTickets);
            if (!(mayTransfer || agentId == user.AgentId && user.IsInRole(Permission.TicketSetSelf)))
            { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to assign tickets"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
            {
                var former = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", id));
                DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @agent WHERE ticketid = @id", DB.NewDBParameter("@agent", agentId), DB.NewDBParameter("@id", id));
                void Subscribe(int agent, int type) =>
                    DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketsubscribers (ticketid, agentid, type) VALUES (@tid, @agent, @type)",
                        DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", agent), DB.NewDBParameter("@type", type));
                if (!mayTransfer) continue;
                if (subscr > 0 && agentId != user.AgentId) Subscribe(user.AgentId, subscr);
                if (subscr2 > 0 && former is int f && f != agentId && f != user.AgentId) Subscribe(f, subscr2);
            }
        }

        /// <summary>The tickets' type becomes typeid; with adjustteam, a team leader of the tickets or an agent who may change teams
        /// gives them the type's team (htbltickettypes.teamid) as well. The answer's ReturnValues: TypeName, TypeIcon, AdjustTeam
        /// ("1" when the team changed), TeamName, TeamColor.</summary>
        private static string ChangeTypes(JsReturnObject ret, List<int> ticketIds, int typeId, bool adjustTeam)
        {
            var user = User.Current();
            var type = DB.ExecuteDataset("SELECT htbltickettypes.typename, htbltickettypes.icon, htbltickettypes.teamid, htblteams.teamname, htblteams.color FROM htbltickettypes" +
                                         " LEFT JOIN htblteams ON htblteams.teamid = htbltickettypes.teamid WHERE htbltickettypes.tickettypeid = @id", DB.NewDBParameter("@id", typeId));
            if (type.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("This ticket type does not exist"); return null; }
            if (!user.IsInRole(Permission.ChangeTicketType)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the type of tickets"); return null; }
            if (!MayEdit(ret, ticketIds)) return null;
            var t = type.Rows[0];
            var teamId = t["teamname"] == DBNull.Value ? 0 : Convert.ToInt32(t["teamid"]);
            var adjusted = false;
            foreach (var id in ticketIds)
            {
                DB.ExecuteNonQuery("UPDATE htblticket SET tickettypeid = @type WHERE ticketid = @tid", DB.NewDBParameter("@type", typeId), DB.NewDBParameter("@tid", id));
                var leader = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagentteam JOIN htblticketteam ON htblticketteam.teamid = htblagentteam.teamid" +
                                                              " WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @agent AND htblticketteam.ticketid = @tid",
                    DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@tid", id))) > 0;
                if (!adjustTeam || teamId == 0 || !(leader || user.IsInRole(Permission.AllowChangeTicketTeam))) continue;
                DB.ExecuteNonQuery("DELETE FROM htblticketteam WHERE ticketid = @tid", DB.NewDBParameter("@tid", id));
                DB.ExecuteNonQuery("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@tid, @team)", DB.NewDBParameter("@tid", id), DB.NewDBParameter("@team", teamId));
                adjusted = true;
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                ret.Error, ret.Emsg, ret.AddedRows, ReturnValues = new
                {
                    TypeName = HttpUtility.HtmlEncode(t["typename"].ToString()), TypeIcon = t["icon"].ToString(), AdjustTeam = adjusted ? "1" : "0",
                    TeamName = adjusted ? HttpUtility.HtmlEncode(t["teamname"].ToString()) : "", TeamColor = adjusted ? t["color"].ToString() : "",
                },
            });
        }

        /// <summary>A copy of ticket sourceId as the duplicate dialog sets it: subject, description (duplicatedescription, the copy's
        /// description note), the user clientforcopydata, type, state, priority, team, agentforcopy (0: none), the CC users dupccusers
        /// and the source's attachments dupattach keeps (ids joined by ','), on the copy's description. Emsg: the copy's number.</summary>
        private static void DuplicateTicket(JsReturnObject ret, int sourceId, System.Collections.Specialized.NameValueCollection form, string description)
        {
            var user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Permission.CreateTicket) || !Controllers.Helpdesk.TicketController.HasTicketAccess(sourceId))
            { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            var subject = (form["subject"] ?? "").Trim();
            if (subject == "") { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("Please fill in a subject"); return; }
            int? Int(string name) => int.TryParse(form[name], out var i) && i > 0 ? i : (int?)null;
            var from = Int("clientforcopydata");
            DB.ExecuteNonQuery("INSERT INTO htblticket (subject, date, fromuserid, agentid, tickettypeid, ticketstateid, priorityid, sourceid) " +
                               "SELECT @subject, NOW(), @from, @agent, @type, @state, @priority, sourceid FROM htblticket WHERE ticketid = @source",
                DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@from", from), DB.NewDBParameter("@agent", Int("agentforcopy")), DB.NewDBParameter("@type", Int("type")),
                DB.NewDBParameter("@state", Int("state")), DB.NewDBParameter("@priority", Int("priority")), DB.NewDBParameter("@source", sourceId));
            var ticketId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(ticketid) FROM htblticket WHERE subject = @subject", DB.NewDBParameter("@subject", subject)));
            var tid = DB.NewDBParameter("@tid", ticketId);
            if (Int("team") is int team)
                DB.ExecuteNonQuery("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@tid, @team)", tid, DB.NewDBParameter("@team", team));
            DB.ExecuteNonQuery("INSERT INTO htblnotes (ticketid, userid, date, note, notetype) VALUES (@tid, @userid, NOW(), @note, 3)",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@note", description ?? ""));
            var noteId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(noteid) FROM htblnotes WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)));
            foreach (var cc in TicketIds(form["dupccusers"]))
                DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketuserrelation (ticketid, userid) VALUES (@tid, @uid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", cc));
            foreach (var attachment in TicketIds(form["dupattach"]))
                DB.ExecuteNonQuery("INSERT INTO htblattachements (noteid, fileid, filename, contentid) SELECT @note, htblattachements.fileid, htblattachements.filename, htblattachements.contentid" +
                                   " FROM htblattachements JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblattachements.attachmentid = @aid AND htblnotes.ticketid = @source",
                    DB.NewDBParameter("@note", noteId), DB.NewDBParameter("@aid", attachment), DB.NewDBParameter("@source", sourceId));
            ret.Emsg = ticketId.ToString();
        }

        /// <summary>A ticket's description: the text of its note of type 3.</summary>
        private static string Description(int ticketId) =>
            Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @id AND notetype = 3 ORDER BY noteid LIMIT 1", DB.NewDBParameter("@id", ticketId)));

        private static int? NoteTicket(int noteId) =>
            DB.ExecuteScalar("SELECT ticketid FROM htblnotes WHERE noteid = @id", DB.NewDBParameter("@id", noteId)) is int t ? t : (int?)null;

        /// <summary>The edit dialog's new subject and description (text); the former ones are kept where the subject and
        /// description history dialogs read them (htbloldticketsubjects; htbloldticketdata, the subject and description before).</summary>
        private static void EditDescription(JsReturnObject ret, int ticketId, string subject, string text)
        {
            var user = User.Current();
            if (!Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId) || !user.IsInRole(Permission.EditTicketContents))
            { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            subject = (subject ?? "").Trim();
            if (subject == "") { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("Please fill in a subject"); return; }
            var oldSubject = Convert.ToString(DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)));
            var oldText = Description(ticketId);
            if (text != null && text != oldText) // a type without description shows no description field
            {
                DB.ExecuteNonQuery("INSERT INTO htbloldticketdata (ticketid, userid, subject, description, changed) VALUES (@tid, @uid, @subject, @old, NOW())",
                    DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", user.UserId), DB.NewDBParameter("@subject", oldSubject), DB.NewDBParameter("@old", oldText));
                if (DB.ExecuteNonQuery("UPDATE htblnotes SET note = @note WHERE ticketid = @tid AND notetype = 3", DB.NewDBParameter("@note", text), DB.NewDBParameter("@tid", ticketId)) == 0)
                    DB.ExecuteNonQuery("INSERT INTO htblnotes (ticketid, userid, date, note, notetype) VALUES (@tid, @uid, NOW(), @note, 3)",
                        DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", user.UserId), DB.NewDBParameter("@note", text));
            }
            if (oldSubject == subject) return;
            DB.ExecuteNonQuery("INSERT INTO htbloldticketsubjects (ticketid, userid, subject, changed) VALUES (@tid, @uid, @old, NOW())",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", user.UserId), DB.NewDBParameter("@old", oldSubject));
            DB.ExecuteNonQuery("UPDATE htblticket SET subject = @subject WHERE ticketid = @tid", DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@tid", ticketId));
        }

        /// <summary>A note's new text, by its writer or an agent who may edit the ticket; AddedRows[0]: the text.</summary>
        private static void EditNote(JsReturnObject ret, int noteId, string text)
        {
            var user = User.Current();
            var writer = DB.ExecuteScalar("SELECT userid FROM htblnotes WHERE noteid = @id", DB.NewDBParameter("@id", noteId));
            if (!(NoteTicket(noteId) is int ticketId) || !Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId) ||
                !(Controllers.Helpdesk.TicketController.HasEditRights(ticketId) || writer is int w && w == user.UserId))
            { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to edit this note"); return; }
            SaveNoteText(noteId, text ?? "", user);
            ret.AddedRows.Add(new object[] { text ?? "" });
        }

        /// <summary>The note's text becomes text; a changed text's former version joins htblnotehistory.</summary>
        private static void SaveNoteText(int noteId, string text, User user)
        {
            var old = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @id", DB.NewDBParameter("@id", noteId)));
            if (old == text) return;
            DB.ExecuteNonQuery("INSERT INTO htblnotehistory (noteid, userid, note, date) VALUES (@id, @uid, @old, NOW())",
                DB.NewDBParameter("@id", noteId), DB.NewDBParameter("@uid", user.UserId), DB.NewDBParameter("@old", old));
            DB.ExecuteNonQuery("UPDATE htblnotes SET note = @note WHERE noteid = @id", DB.NewDBParameter("@note", text), DB.NewDBParameter("@id", noteId));
        }

        /// <summary>The ticket's user (fromuserid) becomes the helpdesk user uid; agents with the right to edit a ticket's users.</summary>
        private static void ChangeUser(JsReturnObject ret, int ticketId, int userId)
        {
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", userId))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This user does not exist"); return; }
            if (!User.Current().IsInRole(Permission.EditTicketUsers)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the user of tickets"); return; }
            if (!MayEdit(ret, new List<int> { ticketId })) return;
            DB.ExecuteNonQuery("UPDATE htblticket SET fromuserid = @uid WHERE ticketid = @tid", DB.NewDBParameter("@uid", userId), DB.NewDBParameter("@tid", ticketId));
        }

        /// <summary>No error when the user may change the team of all the tickets: with the right to, or as a leader of each one's team.</summary>
        private static void MayChangeTeam(JsReturnObject ret, List<int> ticketIds)
        {
            var user = User.Current();
            if (!MayEdit(ret, ticketIds) || user.IsInRole(Permission.ChangeTicketTeam)) return;
            foreach (var id in ticketIds)
                if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagentteam JOIN htblticketteam ON htblticketteam.teamid = htblagentteam.teamid" +
                                                     " WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @agent AND htblticketteam.ticketid = @tid",
                        DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@tid", id))) == 0)
                { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the team of tickets") + " #" + id; return; }
        }

        /// <summary>The agents the subscription dialog chose (agentid: ids joined by ',') subscribe to the tickets (?id) with the
        /// menu's type (1 secondary agent, 2 limited to internal notes, 3 view only).</summary>
        private static void AddSubscription(JsReturnObject ret, List<int> ticketIds, List<int> agentIds, int type)
        {
            if (type < 1 || type > 3 || agentIds.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please select an agent"); return; }
            if (!User.Current().IsInRole(Permission.SubscribeOthers)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to subscribe other agents"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                foreach (var agent in agentIds)
                    DB.ExecuteNonQuery("INSERT INTO htblticketsubscribers (ticketid, agentid, type) SELECT @tid, agentid, @type FROM htblagents WHERE agentid = @agent AND active = 1" +
                                       " ON DUPLICATE KEY UPDATE type = @type", DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", agent), DB.NewDBParameter("@type", type));
        }

        /// <summary>The tickets' team becomes teamid (with the right to or as their teams' leader); with the right to, the agent subscribes with the type the dialog chose
        /// (subscr, 0: not). AddedRows[0]: the team's name and colour.</summary>
        private static void ChangeTeams(JsReturnObject ret, List<int> ticketIds, int teamId, int subscr)
        {
            var user = User.Current();
            var team = DB.ExecuteDataset("SELECT teamname, color FROM htblteams WHERE teamid = @id", DB.NewDBParameter("@id", teamId));
            if (team.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("This team does not exist"); return; }
            MayChangeTeam(ret, ticketIds);
            if (ret.Error) return;
            foreach (var id in ticketIds)
            {
                var tid = DB.NewDBParameter("@tid", id);
                DB.ExecuteNonQuery("DELETE FROM htblticketteam WHERE ticketid = @tid", tid);
                DB.ExecuteNonQuery("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@tid, @team)", DB.NewDBParameter("@tid", id), DB.NewDBParameter("@team", teamId));
                if (subscr > 0 && user.IsInRole(Permission.Undocumented_3))
                    DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketsubscribers (ticketid, agentid, type) VALUES (@tid, @agent, @type)",
                        DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@type", subscr));
            }
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(team.Rows[0]["teamname"].ToString()), team.Rows[0]["color"].ToString() });
        }

        /// <summary>The tickets' priority becomes priority. AddedRows[0]: its name and colour.</summary>
        private static void ChangePriorities(JsReturnObject ret, List<int> ticketIds, int priorityId)
        {
            var priority = DB.ExecuteDataset("SELECT priorityname, color FROM htblpriorities WHERE priorityid = @id", DB.NewDBParameter("@id", priorityId));
            if (priority.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("This priority does not exist"); return; }
            if (!User.Current().IsInRole(Permission.ChangeTicketPriority)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the priority of tickets"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("UPDATE htblticket SET priorityid = @priority WHERE ticketid = @tid", DB.NewDBParameter("@priority", priorityId), DB.NewDBParameter("@tid", id));
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(priority.Rows[0]["priorityname"].ToString()), priority.Rows[0]["color"].ToString() });
        }

        /// <summary>The template picker's add and edit links: agents who may add templates, or users who may change the configuration.</summary>
        private static bool MayEditTemplates(JsReturnObject ret)
        {
            var user = User.Current();
            if (user.IsAgent() && user.IsInRole(Permission.AddTemplates) || user.IsInRole(Permission.ChangeConfiguration)) return true;
            ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change templates");
            return false;
        }

        /// <summary>A new template (templateId 0) or the template's new name, text and category. The text is the text field's own
        /// content (the script's encoded copy is made by a script the first commit lacks); attachments are not kept. AddedRows[0]:
        /// the id, the name and the category.</summary>
        private static void SaveTemplate(JsReturnObject ret, int templateId, string name, string text, string category)
        {
            if (!MayEditTemplates(ret)) return;
            name = (name ?? "").Trim();
            if (name == "") { ret.Error = true; ret.ErrorType = "known"; ret.Emsg = Tr.Do("Please fill in a name"); return; }
            int.TryParse(category, out var categoryId);
            var ps = new[] { DB.NewDBParameter("@name", name), DB.NewDBParameter("@text", text ?? ""), DB.NewDBParameter("@cat", categoryId), DB.NewDBParameter("@id", templateId) };
            if (templateId == 0)
            {
                DB.ExecuteNonQuery("INSERT INTO htbltemplates (name, text, categoryid) VALUES (@name, @text, @cat)", ps);
                templateId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(templateid) FROM htbltemplates WHERE name = @name", DB.NewDBParameter("@name", name)));
            }
            else if (DB.ExecuteNonQuery("UPDATE htbltemplates SET name = @name, text = @text, categoryid = @cat WHERE templateid = @id", ps) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This template does not exist"); return; }
            ret.AddedRows.Add(new object[] { templateId, HttpUtility.HtmlEncode(name), categoryId });
        }

        private static void DeleteTemplate(JsReturnObject ret, int templateId)
        {
            if (!MayEditTemplates(ret)) return;
            if (DB.ExecuteNonQuery("DELETE FROM htbltemplates WHERE templateid = @id", DB.NewDBParameter("@id", templateId)) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This template does not exist"); }
        }

        /// <summary>For an agent, the names (htblusers.name, else username) of the agents (agent) or helpdesk users containing srch,
        /// each an added row [name], as the ticket list's filter boxes suggest them.</summary>
        private static void ClientsList(JsReturnObject ret, string srch, bool agent)
        {
            if (!User.Current().IsAgent()) { ret.Error = true; ret.Emsg = Tr.Do("You are not an agent"); return; }
            var rows = DB.ExecuteDataset("SELECT DISTINCT IFNULL(NULLIF(u.name, ''), u.username) AS shown FROM htblusers u" +
                                         (agent ? " JOIN htblagents a ON a.userid = u.userid AND a.active = 1" : "") +
                                         " WHERE IFNULL(NULLIF(u.name, ''), u.username) LIKE @srch ORDER BY shown", DB.NewDBParameter("@srch", "%" + srch + "%"));
            foreach (System.Data.DataRow r in rows.Rows) ret.AddedRows.Add(new object[] { r["shown"].ToString() });
        }

        /// <summary>The tickets the agent may see (not spam) whose subject or number holds filter, 100 a page, newest first: added rows
        /// [ticketid, subject], Emsg their count. The dialog's ticket (tid) must be one the agent may see.</summary>
        private static void SelectMergeable(JsReturnObject ret, int ticketId, string filter, int page)
        {
            var user = User.Current();
            if (!user.IsAgent() || !Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId))
            { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            var where = " FROM htblticket WHERE htblticket.spam = 0" + (user.IsInRole(Permission.ViewAllTickets) ? "" : AgentSees) +
                        " AND (htblticket.subject LIKE @filter OR CAST(htblticket.ticketid AS CHAR) = @id)";
            System.Data.IDbDataParameter[] Ps() => new[] { DB.NewDBParameter("@agentid", user.AgentId), DB.NewDBParameter("@userid", user.UserId),
                DB.NewDBParameter("@filter", "%" + filter + "%"), DB.NewDBParameter("@id", filter.Trim().TrimStart('#')) };
            ret.Emsg = DB.ExecuteScalar("SELECT COUNT(*)" + where, Ps()).ToString();
            foreach (System.Data.DataRow r in DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.subject" + where + $" ORDER BY htblticket.ticketid DESC LIMIT 100 OFFSET {(Math.Max(1, page) - 1) * 100}", Ps()).Rows)
                ret.AddedRows.Add(new object[] { r["ticketid"], r["subject"].ToString() });
        }

        /// <summary>The user pickers' list (select user, add CC, transfer and merge): the helpdesk users whose name, domain, username or
        /// e-mail holds s, by name, length a page, leaving out the excluded ids and the users CC'd on ticket ccuserstid: added rows
        /// [userid, AD id, name, domain, username, e-mail], Emsg their count. Active Directory users not yet in the helpdesk are not
        /// listed (the pickers' saves do not import them), so hdusersonly changes nothing and the AD id is empty.</summary>
        private static void GetClients(JsReturnObject ret, string s, int length, int page, List<int> excluded, int ccTicket)
        {
            var where = " FROM htblusers u WHERE (u.name LIKE @s OR u.userdomain LIKE @s OR u.username LIKE @s OR u.email LIKE @s)" +
                        " AND u.userid NOT IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @tid)" +
                        (excluded.Count == 0 ? "" : " AND u.userid NOT IN (" + string.Join(", ", excluded.Select((_, i) => "@x" + i)) + ")");
            System.Data.IDbDataParameter[] Ps() => new[] { DB.NewDBParameter("@s", "%" + s + "%"), DB.NewDBParameter("@tid", ccTicket) }
                .Concat(excluded.Select((x, i) => DB.NewDBParameter("@x" + i, x))).ToArray();
            length = Math.Max(1, length);
            ret.Emsg = DB.ExecuteScalar("SELECT COUNT(*)" + where, Ps()).ToString();
            foreach (System.Data.DataRow r in DB.ExecuteDataset("SELECT u.userid, IFNULL(u.name, '') AS name, u.userdomain, u.username, IFNULL(u.email, '') AS email" +
                                                                where + $" ORDER BY IFNULL(NULLIF(u.name, ''), u.username) LIMIT {length} OFFSET {(Math.Max(1, page) - 1) * length}", Ps()).Rows)
                ret.AddedRows.Add(new object[] { r["userid"], "", HttpUtility.HtmlEncode(r["name"].ToString()), HttpUtility.HtmlEncode(r["userdomain"].ToString()),
                    HttpUtility.HtmlEncode(r["username"].ToString()), HttpUtility.HtmlEncode(r["email"].ToString()) });
        }

        /// <summary>The assets whose name or domain holds s, by name, length a page: added rows [AssetID, Domain, Assettype, AssetName,
        /// AssetTypeIcon10], Emsg their count. A saved ticket (tid above 0) must be one the user may see; a new ticket's is -1.</summary>
        private static void GetAssets(JsReturnObject ret, int ticketId, string s, int length, int page)
        {
            if (ticketId > 0 && !Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId))
            { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            const string where = " FROM tblAssets a LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE a.AssetName LIKE @s OR a.Domain LIKE @s";
            System.Data.IDbDataParameter Ps() => DB.NewDBParameter("@s", "%" + s + "%");
            length = Math.Max(1, length);
            ret.Emsg = DB.ExecuteScalar("SELECT COUNT(*)" + where, Ps()).ToString();
            foreach (System.Data.DataRow r in DB.ExecuteDataset("SELECT a.AssetID, IFNULL(a.Domain, '') AS Domain, a.Assettype, a.AssetName, IFNULL(t.AssetTypeIcon10, '') AS icon" +
                                                                where + $" ORDER BY a.AssetName LIMIT {length} OFFSET {(Math.Max(1, page) - 1) * length}", Ps()).Rows)
                ret.AddedRows.Add(new object[] { r["AssetID"], r["Domain"].ToString(), r["Assettype"], r["AssetName"].ToString(), r["icon"].ToString() });
        }
    }
}
