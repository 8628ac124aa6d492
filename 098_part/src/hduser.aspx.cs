/*
 * Shows a helpdesk client chosen by uid, with that client's description and a ticket list that
 * depends on who is viewing. A non-agent sees tickets only on their own page. Agents see tickets
 * the client opened or is related to, limited to their teams unless they hold the all-teams
 * permission. Spam tickets are always excluded, and lists are sorted newest first.
 */
using LS;
using LS.Controllers.Helpdesk;
using LS.Helpers;
using LS.Models;
using LS.Models.Helpdesk;
using Resources;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class hduser : NoViewStatePage
{
    public bool editing;

    public DataTable tickets = new DataTable();
    public string Description = string.Empty;

    public LS.Models.Helpdesk.Client HdUser;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // Editing mode turns on only for edit=1.
        if (Request["edit"] == "1")
        {
            editing = true;
        }

        if (!String.IsNullOrEmpty(Request["uid"]))
        {
            // A non-numeric uid makes Int32.Parse throw, and the clone keeps changes away from the
            // cached client.
            HdUser = ClientController.GetCachedClient(Int32.Parse(Request["uid"])).Clone();
        }
        
        if(HdUser!=null)
        {
            Description = DB.ExecuteScalar("SELECT Description FROM htblusers WHERE userid = @userId", DB.NewDBParameter("@userId", HdUser.ClientID)).ToString();

            // show all tickets where client is involved.
            if (!LS.User.Current().IsAgent() && HdUser.ClientID == LS.User.Current().UserId)
            {
                tickets = DB.ExecuteDataset(@"SELECT * FROM htblticket 
                                        WHERE (fromuserid = @userId OR htblticket.ticketid IN 
                                        (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC",
                    true, DB.NewDBParameter("@userId", HdUser.ClientID));
            }
            else if (LS.User.Current().IsAgent())
            {
                // Agents without the all-teams permission get the team join and an extra filter:
                // their teams' tickets, tickets assigned to them, tickets they opened, or ones
                // they subscribe to.
                bool teambase = !LS.User.Current().IsInRole(Enums.Permission.HelpdeskTicketsTeamAll);
                tickets = DB.ExecuteDataset(@"SELECT htblticket.* FROM htblticket " + (teambase ? @"INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "")
                    + @"WHERE (htblticket.fromuserid = @userId OR htblticket.ticketid IN 
                    (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND htblticket.spam <> 1 " +
                    (teambase ?
                    @"AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid
                        OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid)) "
                    : "") +
                    @"ORDER by date DESC",
                    true, DB.NewDBParameter("@userId", HdUser.ClientID), DB.NewDBParameter("@aid", LS.User.Current().AgentId), DB.NewDBParameter("@uid", LS.User.Current().UserId));
            }
            else {
                // this is a client but not his own page
                tickets = new DataTable();
            }
        }

    }
}
