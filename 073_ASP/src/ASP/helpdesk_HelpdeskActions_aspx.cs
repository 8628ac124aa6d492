/*
 * Renders the edit form for one helpdesk ticket as HTML, written straight to the response writer.
 * The method loads the ticket row once and reuses it in every section. Each section appears only
 * when the current user holds the matching permission: ticket type, state, priority, team,
 * assigned agent, service-level agreement and subscribers. Custom fields are pulled in by running
 * this page's own getcustfields action in the middle of the table. The form ends with hidden
 * inputs, such as ticket id, subscriber lists and custom fields, which are posted along with the
 * visible fields.
 */
using System;
using System.Data;
using System.Linq;

namespace ASP {

public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
    
    /// <summary>
    /// Writes the form into __w; parameterContainer is not read here. The request must carry the
    /// ticket id in "id", and every section reads that id again from the request rather than from
    /// the loaded row.
    /// </summary>
    private void __Renderedittickfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n        ");
        
        // The CASE picks the deadline by resolvecalc: 0 uses slainitial, anything else uses
        // slaresolved, and GETDATE() is subtracted from it. SQL Server returns a datetime
        // difference as a datetime counted from 1900-01-01, which is decoded further down. The
        // LEFT JOIN can yield one row per team or a null teamid; Rows[0] takes the first row and
        // throws when no ticket matches the id.
        System.Data.DataRow ticket = LS.DB.ExecuteDataset("SELECT htblticket.*, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() ELSE htblticket.slaresolved - GETDATE() END AS slatime, \r\n                                                    htblticket.resolvecalc AS slatype, htblticketteam.teamid FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid WHERE htblticket.ticketid = @p1", new System.Data.IDbDataParameter[] {
                    LS.DB.NewDBParameter("@p1", base.Request["id"])}).Rows[0];
        
        __w.Write("\r\n        <input type=\"hidden\" name=\"sendingNote\" value=\"");
        // Encodes the comparison result, so the hidden field holds the text "True" or "False"
        // depending on whether the request had sendingNote=1.
        __w.Write(System.Web.HttpUtility.HtmlEncode((object)(Request["sendingNote"] == "1")));
        __w.Write("\"/>\r\n        <div style=\"display: inline-block; margin-bottom: 20px;\">\r\n            <input type=\"text\" style=\"width: 0; height: 0; border: none; visibility:hidden\" />\r\n            <table data-tick=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["id"]));
        __w.Write("\" id=\"newtickettable\">\r\n                ");
        // Without the TicketType permission, the else branch writes the current type as a hidden
        // input instead, so ttype is posted either way.
        if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketType)) {
            __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <label for=\"type\">");
            __w.Write(LS.Tr.Do("Type"));
            __w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n                                <select id=\"ttype\" name=\"ttype\" style=\"float: left;\" class=\"selectp\">\r\n                                    ");
            // Iterates the cached ticket types, which the controller returns as a cloned
            // dictionary; only its values are used.
            foreach (LS.Models.Helpdesk.TicketType TT in LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes().Values) {
                // Disabled types are skipped unless they are the ticket's current type, so a
                // ticket whose type was later disabled still shows and keeps that type as the
                // selected option.
                if (TT.Enabled || TT.TicketTypeID == (int)ticket["tickettypeid"]) {
                    __w.Write("\r\n                                            <option style=\"background-image: url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(TT.Icon));
                    __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\"\r\n                                                ");
                    // Exactly one option carries selected: the one whose id equals the ticket's
                    // tickettypeid.
                    if (TT.TicketTypeID == (int)ticket["tickettypeid"]) {
                        __w.Write(" selected=\"selected\"");
                    }
                    __w.Write(" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(TT.TicketTypeID));
                    __w.Write("\">\r\n                                                ");
                    // Type, state, priority and team names come from the translation for the
                    // current user's language, get their first letter upper-cased and are
                    // HTML-encoded.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(TT.GetNameTranslation(LS.User.Current().Lang))));
                    __w.Write("\r\n                                            </option>\r\n                                            ");
                }
            }
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n                        </tr>\r\n                        ");
        }
        else {
            // The hidden input repeats the id and name of the select above, so the posted field
            // name is the same whether or not the user may change the type.
            __w.Write("\r\n                           <input type=\"hidden\"id=\"ttype\" name=\"ttype\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((int)ticket["tickettypeid"]));
            __w.Write("\">\r\n                       ");
        }
        
        // The state row needs TicketChangeState plus either ChangeStateEveryTicket or being the
        // assigned agent. With neither of the last two, the row is left out entirely and no state
        // field is posted.
        if ( LS.User.Current().IsInRole(LS.Enums.Permission.TicketChangeState))
               { 
                    // Both ids are compared as strings, so an unassigned ticket, whose agentid
                    // converts to an empty string, never matches the current agent.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ChangeStateEveryTicket) || LS.User.Current().AgentId.ToString() == ticket["agentid"].ToString())
                    { 
            __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <label for=\"state\">\r\n                                    ");
            __w.Write(LS.Tr.Do("State"));
            __w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n                                ");
            // With closing=1 in the request, the state is shown as fixed text for the cached
            // Closed state, and a hidden input posts the state value instead of a select.
            if (Request["closing"] == "1")
                            {
            LS.Models.Helpdesk.State state = LS.Controllers.Helpdesk.StateController.GetCachedState((int)LS.Enums.TicketState.Closed); 
            __w.Write("\r\n                                    <span style=\"color: ");
            // In dark mode the same CSS variable replaces the state's own colour; the priority and
            // team options below follow the same rule.
            __w.Write(LS.User.Current().DarkMode ? "var(--global-white-80)" : state.Color);
            __w.Write(";\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(state.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("</span>\r\n                                    <input type=\"hidden\" id=\"state\" name=\"state\" value=\"1\"/>\r\n                                ");
            }
                                                else
                                                {
            __w.Write("\r\n\r\n                                <select id=\"state\" name=\"state\" class=\"selectp\">\r\n                                    ");
            // Otherwise a select lists every cached state, disabled or not, since there is no
            // Enabled filter here as there is for types.
            foreach ( LS.Models.Helpdesk.State S in LS.Controllers.Helpdesk.StateController.GetClonedCachedStates().Values){
            __w.Write("\r\n                                    <option style=\"color: ");
            __w.Write(LS.User.Current().DarkMode ? "var(--global-white-80)" : S.Color );
            __w.Write(";\"\r\n                                        ");
            // The option that matches the ticket's ticketstateid is marked selected.
            if ((Request["closing"] != "1" && S.StateID == (int)ticket["ticketstateid"]) || (Request["closing"] == "1" && S.StateID == (int)LS.Enums.TicketState.Closed)) __w.Write(" selected=\"selected\"");  
            __w.Write(" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(S.StateID ));
            __w.Write("\">\r\n                                        ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(S.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("\r\n                                    </option>\r\n                                    ");
            }
            __w.Write("\r\n                                </select>\r\n                                ");
            }
            __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
            }
        }
        
                       // The priority row depends only on the TicketChangePriority permission,
                       // with no check against the assigned agent or team.
                       if ( LS.User.Current().IsInRole(LS.Enums.Permission.TicketChangePriority))
                       {
            __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <label for=\"priority\">\r\n                                    ");
            __w.Write(LS.Tr.Do("Priority"));
            __w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n                                <select id=\"priority\" name=\"priority\" class=\"selectp\">\r\n                                    ");
            foreach (LS.Models.Helpdesk.Priority pr in LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities().Values){
            __w.Write("\r\n                                    <option style=\"color: ");
            __w.Write(LS.User.Current().DarkMode ? "var(--global-white-80)" : pr.Color );
            __w.Write(";\"\r\n                                        ");
            // Selects the option that matches the ticket's priority column, cast to int.
            if (pr.PriorityID == (int)ticket["priority"]) __w.Write(" selected=\"selected\""); 
            __w.Write(" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(pr.PriorityID ));
            __w.Write("\">\r\n                                        ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(pr.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("\r\n                                    </option>\r\n                                    ");
            }
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n                        </tr>\r\n                        ");
        }
        
        // The two htblagentteam lookups count rows for the current agent in the ticket's team; the
        // second also requires webroleid 2. A lookup passes when it finds at least one row. Each
        // evaluation runs its own query, and short-circuiting skips the later queries once an
        // earlier test settles the result.
        if ( LS.User.Current().IsInRole(LS.Enums.Permission.TicketChangeTeam) && (
                            LS.User.Current().IsInRole(LS.Enums.Permission.ChangeEveryTicket) || 
                            LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE teamid = @teamId AND agentid = @agentId", LS.DB.NewDBParameter("@teamId", ticket["teamid"]), LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0) ||
                            LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE teamid = @teamId AND agentid = @agentId AND webroleid = 2", LS.DB.NewDBParameter("@teamId", ticket["teamid"]), LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0)
                        {
            __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <label for=\"team\">\r\n                                    ");
            __w.Write(LS.Tr.Do("Team"));
            __w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n                                <select id=\"team\" name=\"team\" class=\"selectp\">\r\n                                    ");
            // Teams are sorted by their name in the user's language, falling back to Name when no
            // translation exists for that language. The sorted pairs are rebuilt into a dictionary
            // before the values are enumerated.
            foreach (LS.Models.Helpdesk.Team T in LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams().OrderBy(kvp => kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) ? kvp.Value.NameTranslations[LS.User.Current().Lang] : kvp.Value.Name).ToDictionary(x => x.Key, x => x.Value).Values)
                                        {
            __w.Write("\r\n                                    <option style=\"color: ");
            __w.Write(LS.User.Current().DarkMode ? "var(--global-white-80)" : T.Color );
            __w.Write(";\"\r\n                                        ");
            // The cast of teamid needs a non-null value from the join, so rendering this row
            // assumes the ticket has a team.
            if (T.TeamID == (int)ticket["teamid"]) { 
            __w.Write(" selected=\"selected\"\r\n                                        ");
            } 
            __w.Write(" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(T.TeamID));
            __w.Write("\">\r\n                                        ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(T.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n                        </tr>\r\n                        ");
        }
        
        // Either permission shows the agent row. The Unassign and Select agent links always appear
        // in it, while Set self depends on TicketSetSelf alone.
        if ( LS.User.Current().IsInRole(LS.Enums.Permission.TicketReassign) || LS.User.Current().IsInRole(LS.Enums.Permission.TicketSetSelf))
                        {
            __w.Write("\r\n                            <tr>\r\n                                <td valign=\"top\">\r\n                                    <label for=\"agent\">");
            __w.Write(LS.Tr.Do("Agent"));
            __w.Write(":</label>\r\n                                </td>\r\n                                <td>\r\n                                    ");
            // The -10 start value is always overwritten, because TryParse sets i to 0 when it
            // fails. For example, a null agentid converts to "", so i becomes 0 and the cached
            // agent is looked up with id 0.
            int i = -10; int.TryParse(ticket["agentid"].ToString(), out i);
                                            LS.Models.Helpdesk.Agent A = LS.Controllers.Helpdesk.AgentController.GetCachedAgent(i); 
            __w.Write("\r\n                                        <table>\r\n                                            <tr>\r\n                                                <td>\r\n                                                    <div id=\"agentselecteddiv\">");
            // The assigned agent's client name is shown only when the cache returned an agent for
            // i.
            if (A != null) { 
            __w.Write("<span>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(A.Client.Name));
            __w.Write("</span>");
            } 
            __w.Write("</div>\r\n                                                    <div id=\"agentselectdiv\">\r\n                                                        <a class=\"delassigned btn\" href=\"#\" ");
            // The Unassign link is rendered but hidden when there is no assigned agent, so it
            // exists in the page for later display.
            if (A == null) { 
            __w.Write("style=\"display: none;\"");
            } 
            __w.Write("><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/agent--minus.png\" align=\"absbottom\"/>&nbsp;");
            __w.Write(LS.Tr.Do("Unassign"));
            __w.Write("</a>\r\n                                                        <a id=\"agentassignbtn\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/agent.png\" align=\"absbottom\"/>&nbsp;");
            __w.Write(LS.Tr.Do("Select agent"));
            __w.Write("</a>\r\n                                                        ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketSetSelf)){ 
            __w.Write("\r\n                                                            <a id=\"assigntoselfeddit\" class=\"btn\" ");
            // Set self is hidden when the ticket is already assigned to the current agent, which
            // is decided by the parsed i.
            if (i == LS.User.Current().AgentId) __w.Write("style=\"display: none;\""); 
            __w.Write("><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/user--arrow.png\" align=\"absbottom\"/>&nbsp;");
            __w.Write(LS.Tr.Do("Set self"));
            __w.Write("</a>\r\n                                                        ");
            }
            __w.Write("\r\n                                                    </div>\r\n                                                </td>\r\n                                            </tr>\r\n                                        </table>\r\n                                </td>\r\n                            </tr>\r\n                        ");
}
            // Closes the agent row, then adds a row of four empty cells with the id whiterow; it
            // is written for every user, whatever the permissions above.
            __w.Write("\r\n                        <tr style=\"color: white;\" id=\"whiterow\">\r\n                            <td>\r\n                                &nbsp;\r\n                            </td>\r\n                            <td>\r\n                                &nbsp;\r\n                            </td>\r\n                            <td>\r\n                                &nbsp;\r\n                            </td>\r\n                            <td>\r\n                                &nbsp;\r\n                            </td>\r\n                        </tr>\r\n                \r\n                ");
            // Server.Execute runs this page's getcustfields action for the same ticket id within
            // the current request, writing its output to the response at this point, inside the
            // still-open table.
            base.Server.Execute(((string)(LS.General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getcustfields&ticketid=" + Request["id"]))); 
            __w.Write("\r\n            </table>\r\n        </div>\r\n        <div style=\"display: inline-block; vertical-align: top;\">\r\n            ");
            // The SLA fieldset shows for TicketChangeSla holders, or for agents holding web role 2
            // in the ticket's team, found by a separate query against htblagentteam.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketChangeSla)
                    || LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2 AND webroleid = 2", LS.DB.NewDBParameter("@p1", LS.User.Current().AgentId), LS.DB.NewDBParameter("@p2", ticket["teamid"])).Rows.Count > 0) 
                { 
            __w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    ");
            __w.Write(LS.Tr.Do("Service-level agreement"));
            __w.Write("</b></legend>\r\n                <table width=\"100%\" id=\"secondtickettable\" style=\"margin-top: 5px;\">\r\n                    ");
            // The current-SLA display, the new-time picker and the Remove SLA option appear only
            // when the ticket already has an SLA name. Create custom SLA is shown in both cases.
            if (ticket["slaname"].ToString() != "")
                        {
            __w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\" style=\"margin-bottom: 10px;\">\r\n                            <label>\r\n                                ");
            __w.Write(LS.Tr.Do("Current SLA"));
            __w.Write(":</label>\r\n                        </td>\r\n                        <td valign=\"top\" style=\"margin-bottom: 10px;\">\r\n                            ");
            // Subtracting 1900-01-01 turns the SQL difference into a TimeSpan, and neg is -1 when
            // the deadline has passed. The parts of a negative TimeSpan are negative, so
            // multiplying by neg makes them positive for display. Red is used when overdue, or
            // when under 31 minutes remain: 0d 0h 20m is red, 0d 2h 15m is not. For example, 3
            // hours overdue gives Hours -3, neg -1, and shows "- 0d 3h 0m" in red.
            TimeSpan t = (DateTime)ticket["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000"); int neg = t.Ticks < 0 ? -1 : 1; string color = ((t.Days * neg == 0 && t.Hours * neg == 0 && t.Minutes * neg < 31) || neg == -1 ? "var(--text-danger)" : "var(--text-primary)");
            __w.Write("\r\n                            <span title=\" ");
            // bool.Parse needs the text "True" or "False", as a SQL bit column gives. False means
            // the initial-response deadline is counted and gives that tooltip; true means the
            // resolve deadline.
            __w.Write(!bool.Parse(ticket["slatype"].ToString()) ? LS.Tr.Do("Initial response time") : LS.Tr.Do("Resolve time"));
            __w.Write("\"\r\n                                style=\"color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(color));
            __w.Write(";\">\r\n                                ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(ticket["slaname"].ToString()));
            __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\"\r\n                                    src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The same flag picks the icon: clock_green for initial response,
            // alarm-clock-select-remain for resolve.
            __w.Write(!bool.Parse(ticket["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain");
            __w.Write(".png\"\r\n                                    width=\"16\" height=\"16\" /><b style=\"margin-right: 2px;\">");
            __w.Write((neg < 0 ? "- " : "") + (t.Days * neg) + "d " + (t.Hours * neg) + "h " + (t.Minutes * neg) + "m");
            __w.Write("</b></span>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <td>\r\n                            </td>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n                            <label style=\"margin-left: 10px;\">\r\n                                <input type=\"checkbox\" id=\"changeslatime\" name=\"changeslatime\" style=\"margin-top: 2px\" />&nbsp;");
            __w.Write(LS.Tr.Do("New SLA time"));
            __w.Write(":</label>\r\n                        </td>\r\n                        <td>\r\n                            &nbsp;\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <br class=\"clear\" />\r\n                <div id=\"changeslatimeinput\" style=\"margin-left: 45px;\">\r\n                    <select class=\"selectp2\" name=\"sladay\" id=\"sladay\" data-width=\"65px\">\r\n                        ");
            // Day options run from 0 to 30 with 1 preselected, so an untouched picker posts one
            // day, zero hours and zero minutes.
            for (int i = 0; i < 31; i++) { 
            __w.Write("\r\n                        <option value=\"");
            __w.Write(i);
            __w.Write("\" ");
            if (i == 1) __w.Write("selected=\"selected\" "); 
            __w.Write(">\r\n                            ");
            __w.Write(i);
            __w.Write("</option>\r\n                        ");
            } 
            __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2\" name=\"slahour\" id=\"slahour\" data-width=\"65px\">\r\n                        ");
            // Hour options run 0 to 23 and minute options 0 to 59 below, with no preselection, so
            // both post 0 unless changed.
            for (int i = 0; i < 24; i++) { 
            __w.Write("\r\n                        <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                            ");
            __w.Write(i);
            __w.Write("</option>\r\n                        ");
            } 
            __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        ");
            __w.Write(LS.Tr.Do("hours"));
            __w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2\" name=\"slaminute\" id=\"slaminute\" data-width=\"65px\">\r\n                        ");
            for (int i = 0; i < 60; i++) { 
            __w.Write("\r\n                        <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                            ");
            __w.Write(i);
            __w.Write("</option>\r\n                        ");
            } 
            __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        ");
            __w.Write(LS.Tr.Do("minutes"));
            // Opens a new table inside the SLA branch for the Remove SLA checkbox; the closing tag
            // written after the branch ends whichever table is open at that point.
            __w.Write("</span>\r\n                </div>\r\n                <br class=\"clear\" />\r\n                <table>\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n                            <label style=\"margin-left: 10px;\">\r\n                                <input type=\"checkbox\" id=\"removeticketsla\" name=\"removeticketsla\" style=\"margin-top: 2px\" />&nbsp;");
            __w.Write(LS.Tr.Do("Remove SLA"));
            __w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            &nbsp;\r\n                        </td>\r\n                    </tr>\r\n                    ");
            } 
            __w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n                            <label style=\"margin-left: 10px;\">\r\n                                <input type=\"checkbox\" id=\"customticketsla\" name=\"customticketsla\" style=\"margin-top: 2px\" />&nbsp;");
            __w.Write(LS.Tr.Do("Create custom SLA"));
            __w.Write(":</label>\r\n                        </td>\r\n                        <td>\r\n                            &nbsp;\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <table id=\"customticketslainput\" style=\"margin-left: 45px;\">\r\n                    <tr>\r\n                        <td>\r\n                            ");
            __w.Write(LS.Tr.Do("Name"));
            // The custom SLA name input starts with the translated text "Custom SLA".
            __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"text\" id=\"slaname\" name=\"slaname\" class=\"stylish\" value=\"");
            __w.Write(LS.Tr.Do("Custom SLA"));
            __w.Write("\"\r\n                                style=\"width: 198px;\" />\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            ");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Hours")));
            // The hours select posts 0 for calendar hours and 1 for business hours.
            __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                            <select class=\"selectp\" name=\"hours\" id=\"hours\">\r\n                                <option value=\"0\">");
            __w.Write(LS.Tr.Do("Calendar hours"));
            __w.Write("</option>\r\n                                <option value=\"1\">");
            __w.Write(LS.Tr.Do("Business hours"));
            __w.Write("</option>\r\n                            </select>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            ");
            __w.Write(LS.Tr.Do("Initial response time"));
            // The initial-response picker uses the fields sladay1, slahour1 and slaminute1, with
            // the same ranges and one-day default as the new-SLA-time picker.
            __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                            <div class=\"slashuve\">\r\n                                <select class=\"selectp2\" id=\"sladay1\" name=\"sladay1\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 31; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\" ");
            if (i == 1) __w.Write("selected=\"selected\" "); 
            __w.Write(">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("\r\n                                </span>\r\n                                <select class=\"selectp2\" id=\"slahour1\" name=\"slahour1\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 24; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("hours"));
            __w.Write("\r\n                                </span>\r\n                                <select class=\"selectp2\" id=\"slaminute1\" name=\"slaminute1\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 60; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("minutes"));
            __w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            ");
            __w.Write(LS.Tr.Do("Resolve time"));
            // The resolve-time picker repeats that pattern with the suffix 2, giving the fields
            // sladay2, slahour2 and slaminute2.
            __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                            <div class=\"slashuve\">\r\n                                <select class=\"selectp2\" id=\"sladay2\" name=\"sladay2\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 31; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\" ");
            if (i == 1) __w.Write("selected=\"selected\" "); 
            __w.Write(">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("\r\n                                </span>\r\n                                <select class=\"selectp2\" id=\"slahour2\" name=\"slahour2\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 24; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("hours"));
            __w.Write("\r\n                                </span>\r\n                                <select class=\"selectp2\" id=\"slaminute2\" name=\"slaminute2\" data-width=\"65px\">\r\n                                    ");
            for (int i = 0; i < 60; i++) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(i);
            __w.Write("\">\r\n                                        ");
            __w.Write(i);
            __w.Write("</option>\r\n                                    ");
            } 
            __w.Write("\r\n                                </select>\r\n                                <span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                    ");
            __w.Write(LS.Tr.Do("minutes"));
            __w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <label style=\"font-weight: normal;\" for=\"nowdate\">\r\n                                ");
            __w.Write(LS.Tr.Do("Use now as start date"));
            // The "use now as start date" checkbox is rendered already checked.
            __w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"checkbox\" checked=\"checked\" id=\"nowdate\" name=\"nowdate\" />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </fieldset>\r\n            <br class=\"clear\" />\r\n            ");
            }
                // The subscribers section depends only on the Subscribers permission and runs its
                // own query for the ticket id from the request.
                if ( LS.User.Current().IsInRole(LS.Enums.Permission.Subscribers))
                {
            __w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    ");
            __w.Write(LS.Tr.Do("Subscribers"));
            __w.Write("</b></legend>\r\n                ");
            // Inner joins keep only subscribers whose agent and user rows exist, returning each
            // one's user name, agent id and subscription type.
            System.Data.DataTable subscribers = LS.DB.ExecuteDataset("SELECT htblusers.name, htblagents.agentid, htblticketsubscribers.type FROM htblticketsubscribers \r\n                                                                        INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN \r\n                                                                        htblusers ON htblusers.userid = htblagents.userid \r\n                                                                        WHERE htblticketsubscribers.ticketid = @p1", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@p1", Request["id"])});
                
            __w.Write("\r\n                <table id=\"editfrmsubscriberstable\" width=\"540\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th width=\"222\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
            __w.Write(LS.Tr.Do("Agent"));
            __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
            __w.Write(LS.Tr.Do("Secondary agent"));
            __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
            __w.Write(LS.Tr.Do("Internal notes only"));
            __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
            __w.Write(LS.Tr.Do("Watch Only"));
            __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                &nbsp;\r\n                            </th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                        ");
            foreach (DataRow row in subscribers.Rows) {
            // Each row carries the agent id and type as data attributes. The three icon cells
            // carry types 1, 2 and 3, and the delete cell carries type 0.
            __w.Write("\r\n                        <tr data-aid=\"");
            __w.Write(row["agentid"]);
            __w.Write("\" data-type=\"");
            __w.Write(row["type"]);
            __w.Write("\">\r\n                            <td style=\"white-space: nowrap;\">\r\n                                ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"].ToString()));
            __w.Write("\r\n                            </td>\r\n                            <td style=\"text-align: center; ");
            // The icon cell that matches the row's type is drawn at full opacity and the other two
            // at 25 percent, so the active subscription type can be seen at a glance.
            if (row["type"].ToString() != "1"){
            __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
            }
            __w.Write("\" data-type=\"1\" class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center; ");
            if (row["type"].ToString() != "2"){
            __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
            }
            __w.Write("\" data-type=\"2\" class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center; ");
            if (row["type"].ToString() != "3"){
            __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
            }
            __w.Write("\" data-type=\"3\" class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center;\" data-type=\"0\" class=\"remeditfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/delete.png\" width=\"10\" height=\"10\" />\r\n                            </td>\r\n                        </tr>\r\n                        ");
            } 
            // The add row is rendered hidden with data-type 1, and only its type-1 icon starts at
            // full opacity, matching that default.
            __w.Write("\r\n                        <tr id=\"addsubscriptiontr\" data-type=\"1\" style=\"display: none;\">\r\n                            <td style=\"white-space: nowrap;\">\r\n                                <select>\r\n                                    <option value=\"\">\r\n                                    ");
            __w.Write(LS.Tr.Do("None selected"));
            __w.Write("...</option>\r\n                                    ");
            foreach (LS.Models.Helpdesk.Agent A in LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents().Values)
                                        {
            // The agent list for a new subscriber holds only active agents whose client id is
            // above zero.
            if (A.Active && A.Client.ClientID > 0) { 
            __w.Write("\r\n                                            <option value=\"");
            __w.Write(A.AgentID );
            __w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(A.Client.Name));
            __w.Write("</option>\r\n                                        ");
            } 
             } 
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n                            <td style=\"text-align: center;\" data-type=\"1\" class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center; opacity: 0.25; filter: alpha(opacity=25);\" data-type=\"2\"\r\n                                class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center; opacity: 0.25; filter: alpha(opacity=25);\" data-type=\"3\"\r\n                                class=\"editfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td style=\"text-align: center;\" data-type=\"0\" class=\"remeditfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/delete.png\" width=\"10\" height=\"10\" />\r\n                            </td>\r\n                        </tr>\r\n                    </tbody>\r\n                </table>\r\n                <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                    <a style=\"margin-left: 3px; margin-top: -4px;\" href=\"#\" id=\"addeditfrmsubscriber\"\r\n                        class=\"btn\" title=\"");
            __w.Write(LS.Tr.Do("add subscriber"));
            __w.Write("\">\r\n                        <img src=\"");
            __w.Write(LS.General.PathPrefix() );
            __w.Write("images/plus.png\" alt=\"");
            __w.Write(LS.Tr.Do("add subscriber"));
            __w.Write("\" /></a>\r\n                </div>\r\n            </fieldset>\r\n            ");
            }
            // The two subscriber fields start empty, and the tid field repeats the encoded ticket
            // id from the request.
            __w.Write("\r\n        </div>\r\n        <br class=\"clear\" />\r\n        <input type=\"hidden\" name=\"editfrmsubscribers\" id=\"editfrmsubscribers\" value=\"\" />\r\n        <input type=\"hidden\" name=\"editfrmsubscribersremove\" id=\"editfrmsubscribersremove\" value=\"\" />\r\n        <input type=\"hidden\" name=\"tid\" id=\"tid\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["id"]));
            // The custom-field inputs start empty and the agent input starts at -2; these values
            // are what the form posts unless they are changed before submit.
            __w.Write("\" />\r\n        <div style=\"display: none;\" id=\"ticketisbeingedited\">\r\n        </div>\r\n        <input type=\"hidden\" id=\"customfields\" name=\"customfields\" />\r\n        <input type=\"hidden\" id=\"customfieldsIndependant\" name=\"customfieldsIndependant\" />\r\n        <input type=\"hidden\" id=\"deletedCustomFields\" name=\"deletedCustomFields\" />\r\n        <input type=\"hidden\" id=\"agent\" name=\"agent\" value=\"-2\"/>\r\n        ");
        }
    }
}
