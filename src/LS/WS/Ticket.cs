// What the ticket page (helpdesk/ticket.aspx?tid=) shows: the ticket (htblticket with its type, state, user, agent),
// its user, notes (htblnotes, each with its files) and subscribers, the agents, the user's other tickets, and what
// the current user may do with it. A ticket the user may not see sends the browser to the ticket list.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.WS
{
    public static class Ticket
    {
        public static void Load(object sender, EventArgs e, ref DataTable userdetails, ref DataTable ticketdetails, ref DataTable customfields, ref int independantCFCount,
            ref List<Event> events, ref DataTable users, ref List<string[]> assets, ref DataTable files, ref DataTable notes, ref int lastnoteid, ref int lastfile,
            ref int lastschedule, ref int historycnt, ref DataTable asset, ref DataTable ticketsFromUser, ref bool spam, ref int sendstatus, ref string deadlineimg,
            ref List<Client> ccusers, ref bool interfacelinks, ref bool isleader, ref DataTable subscribed, ref int subtype, ref bool showpriority, ref DataTable agents,
            ref bool requiredFields, ref bool rendercustomheader, ref bool systemnotes, ref bool descriptionaltered, ref string timeworkedon, ref bool HasEditRights,
            ref string descriptionedit, ref string agentimg, ref bool ticketDeleted, ref bool mayChangeState, ref string editingUsers, ref int editRestriction)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            if (!int.TryParse(context.Request["tid"], out var tid) || !Controllers.Helpdesk.TicketController.HasTicketAccess(tid))
            {
                context.Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?notAllowed=true");
                return;
            }
            var id = DB.NewDBParameter("@tid", tid);
            var raw = DB.ExecuteDataset(
                "SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid, htblticket.ticketstateid," +
                " htblticket.spam, htblticket.priorityid, htblticket.slaname, htblticket.ispersonal, fromuser.name AS fromname, fromuser.username AS fromusername, fromuser.userdomain AS fromuserdomain," +
                " fromuser.email AS fromemail, agent.name AS agentname, htblsource.icon AS sourceicon," +
                " (SELECT MAX(date) FROM htblnotes WHERE htblnotes.ticketid = htblticket.ticketid) AS lastnote," +
                " (SELECT note FROM htblnotes WHERE htblnotes.ticketid = htblticket.ticketid AND htblnotes.notetype = 3 ORDER BY noteid LIMIT 1) AS firstnote," +
                " (SELECT teamid FROM htblticketteam WHERE htblticketteam.ticketid = htblticket.ticketid LIMIT 1) AS teamid," +
                " (SELECT htblteams.color FROM htblticketteam JOIN htblteams ON htblteams.teamid = htblticketteam.teamid WHERE htblticketteam.ticketid = htblticket.ticketid LIMIT 1) AS teamcolor" +
                " FROM htblticket LEFT JOIN htblusers fromuser ON fromuser.userid = htblticket.fromuserid LEFT JOIN htblusers agent ON agent.userid = htblticket.agentid" +
                " LEFT JOIN htblsource ON htblsource.sourceid = htblticket.sourceid WHERE htblticket.ticketid = @tid", id);
            ticketdetails = new DataTable();
            var columns = new (string name, Type type)[]
            {
                ("ticketid", typeof(int)), ("subject", typeof(string)), ("date", typeof(DateTime)), ("updated", typeof(DateTime)), ("fromuserid", typeof(int)),
                ("userid_hist", typeof(int)), ("creatoruserid", typeof(int)), ("agentid", typeof(int)), ("tickettypeid", typeof(int)), ("ticketstateid", typeof(int)),
                ("priority", typeof(int)), ("prioritycolor", typeof(string)), ("teamid", typeof(int)), ("teamcolor", typeof(string)), ("slaname", typeof(string)),
                ("fromname", typeof(string)), ("fromusername", typeof(string)), ("fromuserdomain", typeof(string)), ("fromemail", typeof(string)), ("creatorname", typeof(string)),
                ("agentname", typeof(string)), ("sourceicon", typeof(string)), ("description", typeof(string)), ("calendar", typeof(string)), ("extradata", typeof(string)),
                ("emailaccount", typeof(string)), ("emailaddress", typeof(string)), ("aliasemail", typeof(string)), ("defnotetype", typeof(int)), ("ispersonal", typeof(bool)),
                ("timeworked", typeof(bool)), ("agentinitiated", typeof(bool)), ("ignoredefaultstate", typeof(bool)),
            };
            foreach (var c in columns) ticketdetails.Columns.Add(c.name, c.type);
            if (raw.Rows.Count > 0)
            {
                var r = raw.Rows[0];
                int I(object o) => o == DBNull.Value ? 0 : Convert.ToInt32(o);
                string S(object o) => o == DBNull.Value ? "" : o.ToString();
                var from = I(r["fromuserid"]);
                ticketdetails.Rows.Add(tid, S(r["subject"]), r["date"], r["lastnote"] == DBNull.Value ? r["date"] : r["lastnote"], from, from, from, I(r["agentid"]),
                    I(r["tickettypeid"]), I(r["ticketstateid"]), I(r["priorityid"]), "", r["teamid"], S(r["teamcolor"]), S(r["slaname"]), S(r["fromname"]) != "" ? S(r["fromname"]) : S(r["fromusername"]),
                    S(r["fromusername"]), S(r["fromuserdomain"]), S(r["fromemail"]), S(r["fromname"]), S(r["agentname"]), S(r["sourceicon"]), S(r["firstnote"]), "", "",
                    "", "", "", user.IsAgent() ? 2 : 1, Convert.ToBoolean(r["ispersonal"]), false, false, false);
                spam = Convert.ToBoolean(r["spam"]);
                userdetails = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @uid", DB.NewDBParameter("@uid", from));
            }
            else userdetails = new DataTable();
            users = DB.ExecuteDataset("SELECT name, email, telephone, mobile, fax, department, company, address, info, description, username AS adusername, userdomain AS aduserdomain" +
                                      " FROM htblusers WHERE userid = @uid", DB.NewDBParameter("@uid", ticketdetails.Rows.Count > 0 ? ticketdetails.Rows[0]["fromuserid"] : 0));

            notes = Notes(tid, user.IsAgent(), out files);
            lastnoteid = notes.Rows.Count == 0 ? 0 : Convert.ToInt32(notes.Rows[notes.Rows.Count - 1]["noteid"]);
            lastfile = 0;
            lastschedule = 0;
            historycnt = notes.Rows.Count;
            systemnotes = false;

            events = new List<Event>();
            // each linked asset: id, name, domain, and its type's 10px icon (the page's assets list shows it)
            assets = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tsysAssetTypes.AssetTypeIcon10 FROM htblticketasset JOIN tblAssets ON tblAssets.AssetID = htblticketasset.assetid" +
                                       " LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE htblticketasset.ticketid = @tid", DB.NewDBParameter("@tid", tid)).Rows.Cast<DataRow>()
                .Select(a => new[] { a["AssetID"].ToString(), a["AssetName"].ToString(), a["Domain"].ToString(), a["AssetTypeIcon10"].ToString() }).ToList();
            asset = new DataTable();
            foreach (var c in new[] { "AssetID", "AssetName", "AssetTypeIcon16", "Domain" }) asset.Columns.Add(c, typeof(string));
            ticketsFromUser = DB.ExecuteDataset("SELECT ticketid, subject, date, ticketstateid FROM htblticket WHERE fromuserid = @uid AND spam = 0 ORDER BY date DESC LIMIT 10",
                DB.NewDBParameter("@uid", ticketdetails.Rows.Count > 0 ? ticketdetails.Rows[0]["fromuserid"] : 0));
            subscribed = DB.ExecuteDataset("SELECT htblticketsubscribers.subscriberid, htblticketsubscribers.agentid AS userid, htblticketsubscribers.type, htblusers.name, htblusers.username," +
                                           " htblusers.userdomain FROM htblticketsubscribers JOIN htblusers ON htblusers.userid = htblticketsubscribers.agentid WHERE htblticketsubscribers.ticketid = @tid",
                DB.NewDBParameter("@tid", tid));
            agents = DB.ExecuteDataset("SELECT htblagents.userid AS agentid, htblusers.name, htblusers.username, htblusers.userdomain FROM htblagents JOIN htblusers ON htblusers.userid = htblagents.userid" +
                                       " WHERE htblagents.active = 1 ORDER BY htblusers.name");
            customfields = new DataTable();
            independantCFCount = 0;
            ccusers = new List<Client>();
            sendstatus = 1;
            deadlineimg = "";
            interfacelinks = false;
            isleader = false;
            subtype = spam ? 3 : 1;
            showpriority = user.IsAgent() || Convert.ToBoolean(((DataTable)context.Application["hdsetup"]).Rows[0]["showpriority"]);
            requiredFields = true;
            rendercustomheader = false;
            descriptionaltered = false;
            timeworkedon = "";
            HasEditRights = Controllers.Helpdesk.TicketController.HasEditRights(tid);
            descriptionedit = "";
            agentimg = "";
            ticketDeleted = ticketdetails.Rows.Count == 0;
            mayChangeState = user.IsAgent() && user.IsInRole(Permission.ChangeTicketState);
            editingUsers = "";
            editRestriction = 0;
        }

        /// <summary>The notes of a ticket, oldest first, each with its files (none kept here); public notes only for users.</summary>
        internal static DataTable Notes(int tid, bool agent, out DataTable files)
        {
            // the notes, oldest first, each with its files (none kept here); public notes only for users
            var notes = DB.ExecuteDataset("SELECT htblnotes.noteid, htblnotes.userid, htblnotes.date, htblnotes.note, htblnotes.notetype, htblnotes.notetype AS dtype, htblusers.name," +
                                      " htblusers.username, htblusers.userdomain FROM htblnotes LEFT JOIN htblusers ON htblusers.userid = htblnotes.userid WHERE htblnotes.ticketid = @tid" +
                                      (agent ? "" : " AND htblnotes.notetype = 1") + " ORDER BY htblnotes.noteid", DB.NewDBParameter("@tid", tid));
            foreach (var c in new[] { "agentid", "status", "timeworked", "timeworkeddate", "timeworkedname", "calendar", "appendage" }) notes.Columns.Add(c, typeof(string));
            notes.Columns.Add("edited", typeof(bool));
            notes.Columns.Add("files", typeof(DataTable));
            files = new DataTable();
            foreach (var c in new[] { "fileid", "attachmentid", "noteid", "filename", "bithash", "uid" }) files.Columns.Add(c, typeof(string));
            files.Columns.Add("deleted", typeof(bool));
            foreach (DataRow n in notes.Rows)
            {
                n["agentid"] = n["userid"]; n["status"] = "1"; n["timeworked"] = ""; n["timeworkeddate"] = ""; n["timeworkedname"] = ""; n["calendar"] = ""; n["appendage"] = "";
                n["edited"] = false; n["files"] = files.Clone();
            }
            return notes;
        }
    }
}
