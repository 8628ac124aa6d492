// The ticket page's "Edit Ticket" dialog (helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=, 073's edittickfrm) and the custom
// fields dialog it becomes when closing or sending a note (&closing=1, &sendingNote=1): its Save posts the form back here.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>Saves the edit form of ticket <paramref name="ticketId"/>: the type (ttype), state, priority and team that differ from the
        /// ticket's (each through its own dialog's save, so with the same rights), the agent (agent: -2 unchanged, -1 nobody, else the
        /// agent), the subscribers (editfrmsubscribers "agent|type,…", editfrmsubscribersremove "agent,…") and the custom fields (the
        /// type's customfields and the kept customfieldsIndependant "id|id", each value c_id; deletedCustomFields "id|id" removed). The
        /// SLA part of the form is not saved (no SLA is computed, README). The answer's ReturnValues.DeleteNotification: the ticket is
        /// now closed (state 1, as the ticket page's scripts take it), so its notification goes.</summary>
        private static string SaveTicketForm(JsReturnObject ret, int ticketId, NameValueCollection form)
        {
            var ids = new List<int> { ticketId }.Where(i => i > 0).ToList();
            if (!MayEdit(ret, ids)) return null;
            var ticket = DB.ExecuteDataset("SELECT htblticket.tickettypeid, htblticket.ticketstateid, htblticket.priorityid, htblticket.agentid, htblticketteam.teamid FROM htblticket" +
                                           " LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @id", DB.NewDBParameter("@id", ticketId)).Rows[0];
            bool Changed(string field, string column, out int value) =>
                int.TryParse(form[field], out value) && value > 0 && value.ToString() != ticket[column].ToString();
            if (Changed("ttype", "tickettypeid", out var type)) ChangeTypes(ret, ids, type, false);
            if (!ret.Error && Changed("priority", "priorityid", out var priority)) ChangePriorities(ret, ids, priority);
            if (!ret.Error && Changed("team", "teamid", out var team)) ChangeTeams(ret, ids, team, 0);
            if (!ret.Error && int.TryParse(form["agent"], out var agent) && agent != -2 && agent.ToString() != ticket["agentid"].ToString())
            {
                if (agent == -1) Unassign(ret, ticketId);
                else AssignTickets(ret, ids, agent, 0, 0);
            }
            if (!ret.Error) SaveSubscribers(ret, ticketId, form["editfrmsubscribers"], form["editfrmsubscribersremove"]);
            if (!ret.Error) SaveCustomFields(ret, ticketId, form);
            if (!ret.Error && Changed("state", "ticketstateid", out var state)) HelpdeskActions2.ChangeStates(ret, ids, state);
            if (ret.Error) return null;
            ret.AddedRows.Clear();   // the dialogs' own answers, which this form does not read
            var closed = Convert.ToInt32(DB.ExecuteScalar("SELECT IFNULL(ticketstateid, 0) FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", ticketId))) == 1;
            return Newtonsoft.Json.JsonConvert.SerializeObject(new { ret.Error, ret.Emsg, ret.AddedRows, ReturnValues = new { DeleteNotification = closed } });
        }

        /// <summary>The form's subscriber table: "agent|type" pairs (1 secondary agent, 2 internal notes only, 3 watch only) set, the removed agents unsubscribed.</summary>
        private static void SaveSubscribers(JsReturnObject ret, int ticketId, string subscribers, string removed)
        {
            var set = (subscribers ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('|'))
                .Select(p => (agent: p.Length == 2 && int.TryParse(p[0], out var a) ? a : 0, type: p.Length == 2 && int.TryParse(p[1], out var t) ? t : 0)).ToList();
            var gone = TicketIds(removed);
            if (set.Count == 0 && gone.Count == 0) return;
            if (!User.Current().IsInRole(Permission.SubscribeOthers)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to subscribe other agents"); return; }
            if (set.Any(s => s.agent <= 0 || s.type < 1 || s.type > 3)) { ret.Error = true; ret.Emsg = Tr.Do("Please select an agent"); return; }
            foreach (var (agent, type) in set)
                DB.ExecuteNonQuery("INSERT INTO htblticketsubscribers (ticketid, agentid, type) SELECT @tid, agentid, @type FROM htblagents WHERE agentid = @agent AND active = 1" +
                                   " ON DUPLICATE KEY UPDATE type = @type", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@agent", agent), DB.NewDBParameter("@type", type));
            foreach (var agent in gone.Where(a => set.All(s => s.agent != a)))
                DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @tid AND agentid = @agent", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@agent", agent));
        }

        /// <summary>The custom field values the form shows (c_id of each id in customfields and customfieldsIndependant), stored per ticket;
        /// the fields of deletedCustomFields removed from the ticket. A field that does not exist is refused.</summary>
        private static void SaveCustomFields(JsReturnObject ret, int ticketId, NameValueCollection form)
        {
            var shown = TicketIds(form["customfields"]).Concat(TicketIds(form["customfieldsIndependant"])).Distinct().ToList();
            foreach (var field in shown)
                if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblcustomfields WHERE fieldid = @id", DB.NewDBParameter("@id", field))) == 0)
                { ret.Error = true; ret.Emsg = Tr.Do("This custom field does not exist") + " #" + field; return; }
            foreach (var field in shown.Where(f => form["c_" + f] != null))
                DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield (ticketid, fieldid, data) VALUES (@tid, @field, @data) ON DUPLICATE KEY UPDATE data = @data",
                    DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@field", field), DB.NewDBParameter("@data", form["c_" + field]));
            foreach (var field in TicketIds(form["deletedCustomFields"]).Where(f => !shown.Contains(f)))
                DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield WHERE ticketid = @tid AND fieldid = @field", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@field", field));
        }
    }
}
