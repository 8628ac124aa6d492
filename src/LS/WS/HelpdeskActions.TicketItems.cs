// What the ticket page's side panels post to helpdesk/HelpdeskActions.aspx (179 ticket.js): an asset linked to the ticket
// (addassettoticket), its CC users (the add and remove dialogs addccclient/removeccclient, a CC user's delete link deleteccuser),
// a note's attachment removed from that note or from all notes of the ticket (deletesingleattachment, deleteattachment) and a
// note's time worked (settimeworked); a note's attachment link (getattachement); the agent's follow-ups of tickets (addfollowup and the others); the list's and ticket
// page's spam, delete and remove-my-subscriptions actions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>Links asset ?id to ticket ?tid (htblticketasset); Emsg "alreadyadded" when it already is.</summary>
        private static void AddAssetToTicket(JsReturnObject ret, int ticketId, int assetId)
        {
            if (!MayEdit(ret, new List<int> { ticketId }.Where(i => i > 0).ToList())) return;
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This asset does not exist"); return; }
            var added = DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketasset (ticketid, assetid) VALUES (@tid, @aid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@aid", assetId));
            if (added == 0) ret.Emsg = "alreadyadded";
        }

        /// <summary>The helpdesk users picked in the add CC dialog (clientid: ids joined by ',') become CC users of the ticket (ticketid);
        /// Active Directory users not yet in the helpdesk (adclientid) are not imported here.</summary>
        private static void AddCcUsers(JsReturnObject ret, int ticketId, string userIds)
        {
            var users = TicketIds(userIds);
            if (users.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please select a user"); return; }
            if (!MayEdit(ret, new List<int> { ticketId }.Where(i => i > 0).ToList())) return;
            foreach (var user in users)
                DB.ExecuteNonQuery("INSERT IGNORE INTO htblticketuserrelation (ticketid, userid) SELECT @tid, userid FROM htblusers WHERE userid = @uid",
                    DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", user));
        }

        /// <summary>The CC users of the ticket no longer CC'd (the remove dialog's clients, or a CC user's delete link).</summary>
        private static void RemoveCcUsers(JsReturnObject ret, int ticketId, List<int> userIds)
        {
            if (userIds.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please select a user"); return; }
            if (!MayEdit(ret, new List<int> { ticketId }.Where(i => i > 0).ToList())) return;
            foreach (var user in userIds)
                DB.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @tid AND userid = @uid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", user));
        }

        /// <summary>An attachment removed from its note (single), or its file (fileid) from every note of the attachment's ticket.</summary>
        private static void DeleteAttachment(JsReturnObject ret, int attachmentId, int? fileId)
        {
            var ticket = DB.ExecuteScalar("SELECT htblnotes.ticketid FROM htblattachements JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblattachements.attachmentid = @id",
                DB.NewDBParameter("@id", attachmentId));
            if (!(ticket is int ticketId)) { ret.Error = true; ret.Emsg = Tr.Do("This attachment does not exist"); return; }
            if (!MayEdit(ret, new List<int> { ticketId })) return;
            if (fileId == null)
                DB.ExecuteNonQuery("DELETE FROM htblattachements WHERE attachmentid = @id", DB.NewDBParameter("@id", attachmentId));
            else
                DB.ExecuteNonQuery("DELETE FROM htblattachements WHERE fileid = @file AND noteid IN (SELECT noteid FROM htblnotes WHERE ticketid = @tid)",
                    DB.NewDBParameter("@file", fileId), DB.NewDBParameter("@tid", ticketId));
        }

        /// <summary>The time worked on note ?nid of ticket ?id (htblnotes.timeworked, in minutes) from the dialog's days, hours and minutes, or
        /// none (remove=remove1). AddedRows[0]: the time as the note shows it.</summary>
        private static void SetTimeWorked(JsReturnObject ret, int ticketId, int noteId, HttpRequest request)
        {
            if (!MayEdit(ret, new List<int> { ticketId }.Where(i => i > 0).ToList())) return;
            if (!(NoteTicket(noteId) is int noteTicket) || noteTicket != ticketId) { ret.Error = true; ret.Emsg = Tr.Do("This note does not exist"); return; }
            var minutes = 0;
            if (request.Form["remove"] != "remove1")
            {
                if (!int.TryParse(request.Form["days"], out var d) || !int.TryParse(request.Form["hours"], out var h) || !int.TryParse(request.Form["minutes"], out var m) || d < 0 || h < 0 || m < 0)
                { ret.Error = true; ret.Emsg = Tr.Do("Please enter a number"); return; }
                minutes = d * 1440 + h * 60 + m;
            }
            DB.ExecuteNonQuery("UPDATE htblnotes SET timeworked = @minutes WHERE noteid = @id", DB.NewDBParameter("@minutes", minutes), DB.NewDBParameter("@id", noteId));
            var span = TimeSpan.FromMinutes(minutes);
            ret.AddedRows.Add(new object[] { minutes == 0 ? "" : (span.Days > 0 ? span.Days + "d " : "") + span.Hours + "h " + span.Minutes + "m" });
        }
    }
}

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>The agent's follow-up of each ticket (htblfollowup, which the follow-ups widget reads): in <paramref name="days"/> days
        /// (0 today; the menu's 7, 15, 30 or the custom dialog's custfol), -1 without a date, -3 removed.</summary>
        private static void SetFollowUp(JsReturnObject ret, List<int> ticketIds, int days)
        {
            var user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Enums.Permission.EditFollowUps)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to edit follow ups"); return; }
            if (days < -3 || days == -2) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a number of days"); return; }
            if (ticketIds.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("No ticket selected"); return; }
            foreach (var id in ticketIds)
                if (!Controllers.Helpdesk.TicketController.HasTicketAccess(id)) { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket") + " #" + id; return; }
            foreach (var id in ticketIds)
            {
                if (days == -3)
                    DB.ExecuteNonQuery("DELETE FROM htblfollowup WHERE ticketid = @tid AND agentid = @agent", DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", user.AgentId));
                else
                    DB.ExecuteNonQuery("REPLACE INTO htblfollowup (ticketid, agentid, followupdate) VALUES (@tid, @agent, @date)", DB.NewDBParameter("@tid", id),
                        DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@date", days < 0 ? (object)null : DateTime.Today.AddDays(days)));
            }
        }
    }
}

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>The ticket list's and ticket page's spam actions: the tickets marked as spam (the list leaves them out) or back.</summary>
        /// <summary>The attachment (htblattachements, its content in htblfiles by uid) of note <paramref name="noteId"/>, whose ticket the user may see,
        /// as a download; else 404 "File not found", as the knowledge base's attachments answer.</summary>
        private static void SendAttachment(HttpContext context, int noteId, string fileUid)
        {
            var ticket = DB.ExecuteScalar("SELECT ticketid FROM htblnotes WHERE noteid = @nid", DB.NewDBParameter("@nid", noteId));
            var rows = ticket is int t && Controllers.Helpdesk.TicketController.HasTicketAccess(t)
                ? DB.ExecuteDataset("SELECT a.filename, f.data FROM htblattachements a JOIN htblfiles f ON f.fileid = a.fileid WHERE a.noteid = @nid AND f.uid = @uid LIMIT 1",
                    DB.NewDBParameter("@nid", noteId), DB.NewDBParameter("@uid", fileUid)).Rows : null;
            var response = context.Response;
            response.Clear();
            if (rows == null || rows.Count == 0 || rows[0]["data"] == DBNull.Value)
            {
                response.StatusCode = 404;
                response.ContentType = "text/plain";
                response.Write(Tr.Do("File not found"));
            }
            else
            {
                var name = rows[0]["filename"].ToString();
                response.ContentType = MimeMapping.GetMimeMapping(name);
                response.AddHeader("Content-Disposition", "attachment; filename=\"" + name.Replace("\"", "") + "\"");
                response.BinaryWrite((byte[])rows[0]["data"]);
            }
            response.End();
        }

        internal static void SetSpam(JsReturnObject ret, List<int> ticketIds, bool spam)
        {
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Enums.Permission.IgnoreTickets)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to mark tickets as spam"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("UPDATE htblticket SET spam = @spam WHERE ticketid = @id", DB.NewDBParameter("@spam", spam), DB.NewDBParameter("@id", id));
        }

        /// <summary>The tickets deleted with what hangs on them (notes with their attachments and history, former subjects and descriptions, teams, assets, CC users, subscribers, custom
        /// field values, follow-ups); Emsg the number deleted.</summary>
        private static void DeleteTickets(JsReturnObject ret, List<int> ticketIds)
        {
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Enums.Permission.DeleteTickets)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to delete tickets"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
            {
                var tid = DB.NewDBParameter("@tid", id);
                DB.ExecuteNonQuery("DELETE FROM htblattachements WHERE noteid IN (SELECT noteid FROM htblnotes WHERE ticketid = @tid)", tid);
                DB.ExecuteNonQuery("DELETE FROM htblnotehistory WHERE noteid IN (SELECT noteid FROM htblnotes WHERE ticketid = @tid)", DB.NewDBParameter("@tid", id));
                foreach (var table in new[] { "htbloldticketsubjects", "htbloldticketdata", "htblnotes", "htblticketteam", "htblticketasset", "htblticketuserrelation", "htblticketsubscribers", "htblticketcustomfield", "htblfollowup", "htblticket" })
                    DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE ticketid = @tid", DB.NewDBParameter("@tid", id));
            }
            ret.Emsg = ticketIds.Count.ToString();
        }

        /// <summary>The signed-in agent's subscriptions to the tickets removed.</summary>
        private static void RemoveSubscriptions(JsReturnObject ret, List<int> ticketIds)
        {
            if (ticketIds.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("No ticket selected"); return; }
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @tid AND agentid = @agent", DB.NewDBParameter("@tid", id), DB.NewDBParameter("@agent", User.Current().AgentId));
        }
    }
}

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>The agent's personal e-mail signature (htblagents.footer) from the user settings page's dialog (footertext, HTML),
        /// when the helpdesk lets agents set their own (htblsettings.personalfooter).</summary>
        private static void ChangeFooter(JsReturnObject ret, string footer)
        {
            var user = User.Current();
            if (!user.IsAgent() || !Convert.ToBoolean(DB.ExecuteScalar("SELECT personalfooter FROM htblsettings")))
            { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change your signature"); return; }
            DB.ExecuteNonQuery("UPDATE htblagents SET footer = @footer WHERE agentid = @agent", DB.NewDBParameter("@footer", footer ?? ""), DB.NewDBParameter("@agent", user.AgentId));
        }
    }
}

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>A saved ticket filter's new title (the agent's own, or any with full access).</summary>
        private static void RenameFilter(JsReturnObject ret, int filterId, string title)
        {
            if (title == "") { ret.Error = true; ret.Emsg = Tr.Do("Please enter a title"); return; }
            if (!HelpdeskActions2.MayEditFilter(ret, filterId)) return;
            DB.ExecuteNonQuery("UPDATE htblcustomticketfilters SET title = @title WHERE filterid = @id", DB.NewDBParameter("@title", title), DB.NewDBParameter("@id", filterId));
            ret.Emsg = title;
        }
    }
}

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        private static bool MayChangeSla(JsReturnObject ret, List<int> ticketIds)
        {
            var user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Enums.Permission.ChangeTicketSla)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to change the SLA of tickets"); return false; }
            return MayEdit(ret, ticketIds);
        }

        private static TimeSpan? SlaTime(System.Collections.Specialized.NameValueCollection form, string suffix)
        {
            if (!int.TryParse(form["sladay" + suffix], out var d) || !int.TryParse(form["slahour" + suffix], out var h) || !int.TryParse(form["slaminute" + suffix], out var m) || d < 0 || h < 0 || m < 0)
                return null;
            return new TimeSpan(d, h, m, 0);
        }

        /// <summary>The "Set time left" dialog: the deadline the SLA of each ticket counts now (htblticket.slainitial until the initial response,
        /// resolvecalc 0, else slaresolved) is the dialog's time from now; tickets without an SLA keep none.</summary>
        private static void ChangeSla(JsReturnObject ret, List<int> ticketIds, System.Collections.Specialized.NameValueCollection form)
        {
            if (!MayChangeSla(ret, ticketIds)) return;
            if (!(SlaTime(form, "") is TimeSpan left)) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a number"); return; }
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = CASE WHEN resolvecalc = 0 THEN @deadline ELSE slainitial END, " +
                                   "slaresolved = CASE WHEN resolvecalc = 0 THEN slaresolved ELSE @deadline END WHERE ticketid = @id AND slaname IS NOT NULL",
                    DB.NewDBParameter("@deadline", DB.GetDBDate().Add(left)), DB.NewDBParameter("@id", id));
        }

        /// <summary>The "Create custom SLA" dialog: the tickets' SLA is named slaname, with an initial response (sla…1) and a resolve time
        /// (sla…2) from now, or from the ticket's date without nowdate, counting the initial response first. Calendar hours only: the
        /// business hours (hours 1) are not kept anywhere.</summary>
        private static void CustomSla(JsReturnObject ret, List<int> ticketIds, System.Collections.Specialized.NameValueCollection form)
        {
            if (!MayChangeSla(ret, ticketIds)) return;
            var name = (form["slaname"] ?? "").Trim();
            if (name == "") { ret.Error = true; ret.Emsg = Tr.Do("Please enter a name"); return; }
            if (!(SlaTime(form, "1") is TimeSpan initial) || !(SlaTime(form, "2") is TimeSpan resolve)) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a number"); return; }
            if (form["hours"] == "1") { ret.Error = true; ret.Emsg = Tr.Do("Business hours are not set up"); return; }
            var now = DB.GetDBDate();
            foreach (var id in ticketIds)
            {
                var start = form["nowdate"] != null ? now : Convert.ToDateTime(DB.ExecuteScalar("SELECT date FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", id)));
                DB.ExecuteNonQuery("UPDATE htblticket SET slaname = @name, slainitial = @initial, slaresolved = @resolved, resolvecalc = 0 WHERE ticketid = @id",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@initial", start.Add(initial)), DB.NewDBParameter("@resolved", start.Add(resolve)), DB.NewDBParameter("@id", id));
            }
        }

        /// <summary>The list's and ticket page's "personal" actions: the tickets are personal (type 1: users see the agents' names in their
        /// e-mails; htblticket.ispersonal, which the ticket page and its notes show) or not (0).</summary>
        private static void SetPersonal(JsReturnObject ret, List<int> ticketIds, bool personal)
        {
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Enums.Permission.SetPersonal)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to do this"); return; }
            if (!MayEdit(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("UPDATE htblticket SET ispersonal = @personal WHERE ticketid = @id", DB.NewDBParameter("@personal", personal), DB.NewDBParameter("@id", id));
        }

        /// <summary>The ticket page's subscribers table: subscription ?id (htblticketsubscribers.subscriberid) becomes of type 1-3 (secondary agent,
        /// internal notes only, watch only), or is removed (0).</summary>
        private static void AlterSubscription(JsReturnObject ret, int subscriptionId, int type)
        {
            var user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Enums.Permission.IsAdmin) || !user.IsInRole(Enums.Permission.SubscribeOthers)) { ret.Error = true; ret.Emsg = Tr.Do("You are not allowed to do this"); return; }
            if (!(DB.ExecuteScalar("SELECT ticketid FROM htblticketsubscribers WHERE subscriberid = @id", DB.NewDBParameter("@id", subscriptionId)) is int ticketId))
            { ret.Error = true; ret.Emsg = Tr.Do("This subscription does not exist"); return; }
            if (type < 0 || type > 3) { ret.Error = true; ret.Emsg = Tr.Do("Unknown subscription type"); return; }
            if (!MayEdit(ret, new List<int> { ticketId })) return;
            if (type == 0) DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE subscriberid = @id", DB.NewDBParameter("@id", subscriptionId));
            else DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET type = @type WHERE subscriberid = @id", DB.NewDBParameter("@type", type), DB.NewDBParameter("@id", subscriptionId));
        }

        /// <summary>The list's "Remove SLA": the tickets have no SLA any more.</summary>
        private static void RemoveSla(JsReturnObject ret, List<int> ticketIds)
        {
            if (!MayChangeSla(ret, ticketIds)) return;
            foreach (var id in ticketIds)
                DB.ExecuteNonQuery("UPDATE htblticket SET slaname = NULL, slainitial = NULL, slaresolved = NULL, resolvecalc = 0 WHERE ticketid = @id", DB.NewDBParameter("@id", id));
        }
    }
}
