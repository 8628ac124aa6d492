/*
 * Help desk user profile page that loads the client given by the uid query value, plus that user's
 * description and ticket list. Which tickets appear depends on the viewer. A non-agent sees
 * tickets only on their own profile. An agent sees all the user's tickets, or only team, assigned,
 * own or subscribed ones without ViewAllTickets.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;

public partial class hduser : NoViewStatePage
{
    public bool editing;

    public Client HdUser;

    public DataTable tickets = new DataTable();

    public string Description = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
        // Only the exact value "1" turns on edit mode.
        if (Request["edit"] == "1")
        {
            editing = true;
        }
        if (!string.IsNullOrEmpty(Request["uid"]))
        {
            // A non-numeric uid makes int.Parse throw.
            HdUser = ClientController.GetCachedClient(int.Parse(Request["uid"])).Clone();
        }
        // Without a uid the page renders with an empty description and no tickets.
        if (HdUser == null)
        {
            return;
        }
        Description = DB.ExecuteScalar("SELECT Description FROM htblusers WHERE userid = @userId", DB.NewDBParameter("@userId", HdUser.ClientID)).ToString();
        // Covers tickets the user raised or is linked to through the user relation table,
        // excluding spam.
        if (!User.Current().IsAgent() && HdUser.ClientID == User.Current().UserId)
        {
            tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE (fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@userId", HdUser.ClientID));
        }
        else if (User.Current().IsAgent())
        {
            // True when the agent lacks ViewAllTickets, which adds the team join and the
            // visibility filter below.
            bool flag = User.Current().IsInRole(Permission.ViewAllTickets) ? false : true;
            tickets = DB.ExecuteDataset("SELECT htblticket.* FROM htblticket " + (flag ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "") + "WHERE (htblticket.fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND htblticket.spam <> 1 " + (flag ? "AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid)) " : "") + "ORDER by date DESC", true, DB.NewDBParameter("@userId", HdUser.ClientID), DB.NewDBParameter("@aid", User.Current().AgentId), DB.NewDBParameter("@uid", User.Current().UserId));
        }
        else
        {
            // A non-agent viewing someone else's profile gets no tickets.
            tickets = new DataTable();
        }
    }
}
