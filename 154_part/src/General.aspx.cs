/*
 * Loads a helpdesk user record and that user's tickets into public fields when the page loads,
 * after first checking that the viewer has the ViewUsers permission. The user is found by username
 * and domain together, or by email. Tickets load only if a user row is found and the cached
 * helpdesk setup does not disable the helpdesk. Which tickets load depends on whether the viewer
 * is an agent and what permissions they hold.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Models;
using LS.Controllers;

public partial class User_Tabs_Helpdesk_General : LS.NoViewStatePage
{
    public bool Editing;
    public DataTable HdUserData = new DataTable();
    public DataTable Tickets = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        (LS.User.Current()).CheckRoleRedirect(Permission.ViewUsers);

        var username = Request["username"];
        var userdomain = Request["userdomain"];
        var email = Request["email"];

        // True only when the "edit" value is exactly "1".
        Editing = Request["edit"] == "1";

        // && binds tighter than ||, so a username with its domain, or an email on its own, is
        // enough to run the lookup.
        if (!string.IsNullOrEmpty(userdomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email))
        {
            // The @hasemailparam flag stops the email clause from matching when no email was
            // given.
            HdUserData = DB.ExecuteDataset(@"SELECT htblusers.* FROM htblusers WHERE (username = @username AND userdomain = @userdomain) 
                                OR (@hasemailparam = 1 AND LOWER(email) = @email)", true,
                DB.NewDBParameter("@username", username),
                DB.NewDBParameter("@userdomain", userdomain),
                DB.NewDBParameter("@hasemailparam", !string.IsNullOrEmpty(email)),
                DB.NewDBParameter("@email", email ?? ""));
            
            if (HdUserData.Rows.Count > 0)
            {
                // Reads the first row of the setup table held in application state; when the
                // helpdesk is disabled, Tickets stays empty.
                if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"])
                {
                    if (LS.User.Current().IsAgent() == false) // Non-agent
                    {
                        // A non-agent sees tickets only on their own record; for anyone else's
                        // record, Tickets stays empty.
                        if (HdUserData.Rows[0]["userid"].ToString() == LS.User.Current().UserId.ToString())
                        {
                            Tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE (fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@userId", HdUserData.Rows[0]["userid"]));
                        }
                    }
                    else // Agent
                    {
                        bool isLimited = LS.User.Current().IsInRole(Permission.ViewUnrelatedTickets) == false;
                        // Without ViewUnrelatedTickets, the extra join and clause keep only
                        // tickets in the agent's teams, assigned to them, raised by them, or that
                        // they subscribe to.
                        Tickets = DB.ExecuteDataset(@"SELECT htblticket.* FROM htblticket " + (isLimited ? @"INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "") + @"WHERE (htblticket.fromuserid = @fromUserId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @fromUserId)) AND htblticket.spam <> 1 " + (isLimited ? @"AND (htblticketteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentId) OR htblticket.agentid = @agentId OR htblticket.fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentId)) " : "") + @"ORDER by date DESC", true, 
                            DB.NewDBParameter("@fromUserId", HdUserData.Rows[0]["userid"]),
                            DB.NewDBParameter("@agentId", LS.User.Current().AgentId),
                            DB.NewDBParameter("@userId", LS.User.Current().UserId));
                    }
                }
            }
        }
    }
}
