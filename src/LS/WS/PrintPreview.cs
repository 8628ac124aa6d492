// The printable view of a ticket (helpdesk/PrintPreview.aspx?tid=): the helpdesk header, the ticket (its details only
// with access to it; a ticket that does not exist sends the browser to the ticket list) and its user,
// the user's number of tickets, the notes (public ones for users), the ticket's assets and planned events with their
// agents, and who updated it last.
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.WS
{
    public static class PrintPreview
    {
        public static void Load(object sender, EventArgs e, ref bool hasaccess, ref string hdlogo, ref DataTable hdheader, ref DataTable user, ref DataTable notes,
            ref DataTable ticketdetails, ref DataRow hdSettings, ref int subtype, ref int nroftickets, ref DateTime firstticket, ref DateTime lastticket,
            ref DataTable ccusers, ref DateTime updated, ref DataTable lastupdater, ref DataTable assets, ref DataTable schedule, ref DataTable agents,
            ref DataTable customfields, ref DataTable files)
        {
            var current = User.Current();
            int.TryParse(HttpContext.Current.Request["tid"], out var tid);
            hasaccess = Controllers.Helpdesk.TicketController.HasTicketAccess(tid);
            hdheader = DB.ExecuteDataset("SELECT customheader, font, name, showname, logo FROM htbllook");
            hdlogo = hdheader.Rows[0]["logo"].ToString();
            hdSettings = DB.ExecuteDataset("SELECT showagentnotes FROM htblsettings").Rows[0];
            // the ticket's number and subject show without access too; a ticket that does not exist goes back to the list
            var id = DB.NewDBParameter("@tid", tid);
            ticketdetails = DB.ExecuteDataset(
                "SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.fromuserid, IFNULL(htblticket.agentid, 0) AS agentid, htblticket.tickettypeid," +
                " htblticket.ticketstateid, 0 AS teamid, '' AS teamcolor, fromuser.username AS fromusername, IFNULL(fromuser.email, '') AS fromemail, IFNULL(agent.name, '') AS agentname," +
                " IFNULL(agent.email, '') AS agentemail, IFNULL(htblsource.name, '') AS sourcename, IFNULL(htblsource.icon, '') AS sourceicon, htblticket.spam," +
                " (SELECT note FROM htblnotes WHERE htblnotes.ticketid = htblticket.ticketid AND htblnotes.notetype = 3 ORDER BY noteid LIMIT 1) AS description" +
                " FROM htblticket LEFT JOIN htblusers fromuser ON fromuser.userid = htblticket.fromuserid LEFT JOIN htblusers agent ON agent.userid = htblticket.agentid" +
                " LEFT JOIN htblsource ON htblsource.sourceid = htblticket.sourceid WHERE htblticket.ticketid = @tid", id);
            if (ticketdetails.Rows.Count == 0) { HttpContext.Current.Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?notAllowed=true"); return; }
            ticketdetails.Columns.Add("agentinitiated", typeof(bool)).DefaultValue = false;
            foreach (DataRow r in ticketdetails.Rows) r["agentinitiated"] = false;
            var from = ticketdetails.Rows.Count > 0 ? Convert.ToInt32(ticketdetails.Rows[0]["fromuserid"]) : 0;
            subtype = ticketdetails.Rows.Count > 0 && Convert.ToBoolean(ticketdetails.Rows[0]["spam"]) ? 3 : 1;
            var person = "SELECT userid, username, userdomain, IFNULL(name, username) AS name, IFNULL(email, '') AS email, IFNULL(telephone, '') AS telephone, IFNULL(mobile, '') AS mobile, IFNULL(department, '') AS department," +
                         " IFNULL(company, '') AS company, IFNULL(address, '') AS address, IFNULL(info, '') AS info FROM htblusers";
            user = DB.ExecuteDataset(person + " WHERE userid = @uid", DB.NewDBParameter("@uid", from));
            ccusers = DB.ExecuteDataset(person + " WHERE 1 = 0");
            var counts = DB.ExecuteDataset("SELECT COUNT(*) AS n, MIN(date) AS first, MAX(date) AS last FROM htblticket WHERE fromuserid = @uid", DB.NewDBParameter("@uid", from)).Rows[0];
            nroftickets = Convert.ToInt32(counts["n"]);
            firstticket = counts["first"] as DateTime? ?? DateTime.MinValue;
            lastticket = counts["last"] as DateTime? ?? DateTime.MinValue;
            notes = Ticket.Notes(hasaccess ? tid : 0, current.IsAgent(), out files);
            lastupdater = DB.ExecuteDataset("SELECT htblnotes.date, IFNULL(htblusers.name, htblusers.username) AS name FROM htblnotes LEFT JOIN htblusers ON htblusers.userid = htblnotes.userid" +
                                            " WHERE htblnotes.ticketid = @tid ORDER BY htblnotes.noteid DESC LIMIT 1", DB.NewDBParameter("@tid", hasaccess ? tid : 0));
            updated = lastupdater.Rows.Count > 0 ? (DateTime)lastupdater.Rows[0]["date"] : ticketdetails.Rows.Count > 0 ? (DateTime)ticketdetails.Rows[0]["date"] : DateTime.MinValue;
            assets = DB.ExecuteDataset("SELECT tblAssets.AssetName, IFNULL(tsysAssetTypes.AssetTypeIcon10, '') AS AssetTypeIcon10 FROM htblticketasset JOIN tblAssets ON tblAssets.AssetID = htblticketasset.assetid" +
                                       " LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE htblticketasset.ticketid = @tid", DB.NewDBParameter("@tid", hasaccess ? tid : 0));
            schedule = DB.ExecuteDataset("SELECT htblschedule.scheduleid, htblschedule.title, IFNULL(htblschedule.description, '') AS description, htblschedule.date, IFNULL(htbleventtypes.color, '') AS color" +
                                         " FROM htblschedule LEFT JOIN htbleventtypes ON htbleventtypes.eventtypeid = htblschedule.typeid WHERE htblschedule.ticketid = @tid AND htblschedule.deleted = 0 ORDER BY htblschedule.date",
                DB.NewDBParameter("@tid", hasaccess ? tid : 0));
            agents = DB.ExecuteDataset("SELECT htblschedule.scheduleid, IFNULL(htblusers.name, htblusers.username) AS agentname FROM htblschedule JOIN htblagents ON htblagents.agentid = htblschedule.createdby" +
                                       " JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblschedule.ticketid = @tid" +
                                       " UNION SELECT htblscheduleagents.ScheduleID, IFNULL(htblusers.name, htblusers.username) FROM htblscheduleagents JOIN htblschedule ON htblschedule.scheduleid = htblscheduleagents.ScheduleID" +
                                       " JOIN htblagents ON htblagents.agentid = htblscheduleagents.AgentID JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblschedule.ticketid = @tid",
                DB.NewDBParameter("@tid", hasaccess ? tid : 0));
            customfields = new DataTable();
        }
    }
}
