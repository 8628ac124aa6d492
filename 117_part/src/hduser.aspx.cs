/*
 * Shows a helpdesk user's page. It reads edit mode and the uid from the request, loads a clone of
 * the cached client and that client's description, then fills tickets with their non-spam tickets,
 * newest first. A non-agent gets tickets only on their own page. An agent gets the client's
 * tickets, limited by team, assignment and subscription unless they hold the scope-overwrite
 * permission. Any other viewer gets an empty table.
 */
using System;
using System.Data;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Enums;
using LS.Models.Helpdesk;
using LS.WS.Search;
using Client = LS.Models.Helpdesk.Client;
using ClientBaseModel = LS.Models.BaseModels.Client;

public partial class hduser : LS.NoViewStatePage
{
    public bool editing = false;
    public Client HdUser;
    public DataTable tickets = new DataTable();
    public string Description = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        if (Request["edit"] == "1")
        {
            editing = true;
        }

        if (!String.IsNullOrEmpty(Request["uid"]))
        {
            // int.Parse throws on a uid that is not a whole number; with no uid at all, HdUser
            // stays null and nothing is loaded.
            HdUser = ClientController.GetCachedClient(int.Parse(Request["uid"])).Clone();
        }

        if (HdUser != null)
        {
            Description = DB.ExecuteScalar("SELECT Description FROM htblusers WHERE userid = @userId", DB.NewDBParameter("@userId", HdUser.ClientID)).ToString();

            // Scenario when the current client views their own client page that are not an agent
            if (!LS.User.Current().IsAgent() && HdUser.ClientID == LS.User.Current().UserId)
            {
                // A ticket counts as the user's when they raised it or are linked to it through
                // htblticketuserrelation.
                tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE (fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@userId", HdUser.ClientID));

                return;
            }

            // Scenario when an agent views a client page
            if (LS.User.Current().IsAgent())
            {
                bool isAgentManager;
                
                // The flag is true when the agent lacks the overwrite permission, which is the
                // case that gets the team and assignment restriction.
                isAgentManager = !LS.User.Current().IsInRole(Permission.FilterTicketScopeOverwrite);

                // In the restricted case a ticket must also belong to one of the agent's teams, be
                // assigned to the agent, be raised by the viewing user, or have the agent as a
                // subscriber.
                tickets = DB.ExecuteDataset("SELECT htblticket.* FROM htblticket "
                    + (isAgentManager ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "")
                    + "WHERE (htblticket.fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND htblticket.spam <> 1 "
                    + (isAgentManager ? "AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid)) " : "")
                    + "ORDER by date DESC",
                    true,
                    DB.NewDBParameter("@userId", HdUser.ClientID),
                    DB.NewDBParameter("@aid", LS.User.Current().AgentId),
                    DB.NewDBParameter("@uid", LS.User.Current().UserId));

                return;
            }

            // Something strange is going on!
            tickets = new DataTable();
        }
    }
}
