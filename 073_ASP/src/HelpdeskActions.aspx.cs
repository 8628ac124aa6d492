/*
 * Builds two popup forms for the helpdesk actions page: the assign-ticket form and the
 * change-types form. Each is an HtmlForm whose inner markup is written by a render delegate
 * instead of by child controls. RenderAssignTicketForm reads the me, id and action request values
 * and queries active agents from the database. It checks each listed agent against the cached
 * agent dictionary and against the running sessions in application state to decide whether that
 * agent shows as online. It then writes an agent picker, optionally split into "My teams" and "All
 * agents" tabs, and, for agents allowed to assign, tables for choosing a subscriber type. It ends
 * with three hidden inputs whose values are decided from the ticket's current agent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;
using LS.WS;

public partial class helpdesk_HelpdeskActions
{
	/// <summary>
	/// Creates the assign-ticket popup form and stores it in the frmAssignTicket field, so other
	/// code on the page can reach the same instance. Its body is produced later, during rendering,
	/// by RenderAssignTicketForm.
	/// </summary>
	protected HtmlForm BuildAssignTicketForm()
	{
		HtmlForm form = new HtmlForm();
		frmAssignTicket = form;
		form.ID = "frmAssignTicket";
		form.Attributes["class"] = "frmConfigPopup";
		// With a render delegate set, the HtmlForm still writes its own form tag, but the content
		// between the tags comes from RenderAssignTicketForm when the page renders, not from any
		// child controls added to the form.
		form.SetRenderMethodDelegate(RenderAssignTicketForm);
		return form;
	}

	/// <summary>
	/// Writes the whole popup body straight to the writer. Every value that comes from database
	/// rows goes through HtmlEncode or UrlEncode before output. The method decides what to show
	/// from three request values: me, id and action.
	/// </summary>
	private void RenderAssignTicketForm(HtmlTextWriter __w, Control parameterContainer)
	{
		__w.Write("\r\n");
		// The agent picker is written only when me is missing or is anything other than "1". A
		// value of "1" skips the lists entirely, and the hidden inputs at the end then carry the
		// assignee.
		if (Request["me"] == null || Request["me"] != "1")
		{
			// Administrators get a filter that only excludes users with id 0 or below. Everyone
			// else gets an inner join on htblagentteam, restricted to agents who share at least
			// one team with the current agent, whose id is passed as @aid. The fragment is spliced
			// into the query right after the htblticket join, so it has to supply its own WHERE,
			// and the rest of the query continues with AND.
			string rightsFilter = LS.User.Current().IsInRole(Permission.Administrator) ? "WHERE htblusers.userid > 0 " : "INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN\r\n                                                                                  (SELECT DISTINCT teamid\r\n                                                                                    FROM          htblagentteam AS htblagentteam_1\r\n                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ";
			// The left join on htblticket can repeat an agent once per ticket. GROUP BY on the
			// selected columns folds those repeats into one row per agent, and the outer query
			// sorts the result by display name.
			DataTable dtteam = DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n                                    FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid " + rightsFilter + " AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n                                    ORDER BY results.dname", DB.NewDBParameter("@aid", LS.User.Current().AgentId));
			// Returns the same columns and order as the team query, but for every active agent
			// with no team filter. It is the reference list that the team list is measured
			// against.
			DataTable dta = DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n                                    FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n                                    ORDER BY results.dname", DB.NewDBParameter("@aid", LS.User.Current().AgentId));
			// Keyed by agent id and used only to check whether a row's agent exists in the cache.
			// A row whose id is missing from the cache gets no status dot at all.
			Dictionary<int, Agent> agents = AgentController.GetClonedCachedAgents();
			// The running sessions in application state are scanned for each row. An agent counts
			// as online when any session's AgentId matches that agent.
			Dictionary<string, WebUser> users = (Dictionary<string, WebUser>)Application["runningSessions"];
			// The tab strip and team list appear only when the team query returned fewer rows than
			// the all-agents query. For example, an agent whose teams hold 5 of 12 active agents
			// sees both tabs. For an administrator the two queries apply the same conditions, so
			// the counts match and only the single full list is written.
			if (dtteam.Rows.Count < dta.Rows.Count)
			{
				__w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px;\">\r\n        <div id=\"SelectServerTab\">\r\n                <div id=\"menuheader\">\r\n                        <div id=\"selectserverd\">\r\n                            <div style=\"display: inline-block;\" id=\"teamagents\" class=\"selectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"/></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
				__w.Write(LS.Tr.Do("My teams", Tr.TranslationEncoding.HTML));
				__w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"/></div>\r\n                            </div>\r\n                            <div style=\"display: inline-block;\" id=\"allagents\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"/></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
				__w.Write(LS.Tr.Do("All agents", Tr.TranslationEncoding.HTML));
				__w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"/></div>\r\n                            </div>\r\n                        </div>\r\n                </div>\r\n        </div>\r\n    </div>\r\n    <div id=\"agentslist1\">\r\n        <div id=\"usersearch2\">\r\n            <input id=\"usertxt2\" type=\"text\" />\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <ul id=\"selectagent2\">\r\n            \r\n            ");
				// Writes one list item per team agent. The agent id goes into data-aid, which
				// identifies the agent chosen from the list.
				foreach (DataRow dr in dtteam.Rows)
				{
					// The agent id column is parsed as an int twice, once for the lookup and once
					// for the fetch. A value that does not parse as an int throws here and stops
					// the render.
					Agent curagent = agents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agents[int.Parse(dr["agentid"].ToString())] : null;
					bool online = curagent != null && users.Values.Any(z => z.AgentId == curagent.AgentID);
					__w.Write("\r\n                <li data-aid=\"");
					__w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
					__w.Write("\" style=\"position: relative;\">\r\n                    <span>\r\n                        ");
					// When the user row has no stored image, the thumbnail URL is built from the
					// username and domain, with the GetUserImageVersion result appended. When an
					// image is stored, the thumbnail is requested by display name instead.
					if (dr["img"].ToString() == "")
					{
						__w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("Thumbnail.aspx?user=");
						__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
						__w.Write("&domain=");
						__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
						__w.Write("&amp;size=25");
						// Whatever GetUserImageVersion returns is written directly after size=25
						// inside the src attribute, with no separator added here.
						__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()));
						__w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
					}
					else
					{
						__w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("Thumbnail.aspx?user=");
						__w.Write(HttpUtility.UrlEncode(dr["dname"].ToString()));
						__w.Write("&amp;size=25\" alt=\"\" hspace=\"6\"  width=\"25\" height=\"25\" />\r\n                        ");
					}
					// The green or grey dot is drawn only for agents found in the cache. A cached
					// agent with no matching session gets the grey "Offline" dot.
					if (curagent != null)
					{
						__w.Write("\r\n                            <img alt=\"\" src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("images/dot_");
						__w.Write(online ? "green" : "grey");
						__w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
						__w.Write(online ? LS.Tr.Do("Online", Tr.TranslationEncoding.HTML) : LS.Tr.Do("Offline", Tr.TranslationEncoding.HTML));
						__w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
					}
					__w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 55px; width: 190px;\">\r\n                        ");
					__w.Write(HttpUtility.HtmlEncode(dr["dname"]));
					__w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
					// Runs one count query per listed agent, counting every ticket assigned to
					// that agent whose ticketstateid is not 1. A list of 12 agents therefore
					// issues 12 extra queries on top of the two list queries.
					__w.Write(DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());
					__w.Write("</b>\r\n                    </span>\r\n                </li>\r\n            ");
				}
				__w.Write("\r\n        </ul>\r\n    </div>\r\n");
			}
			// The all-agents list is always written while the picker is shown. When the team tabs
			// exist, it starts hidden so that the team list is the first view.
			__w.Write("\r\n    <div id=\"agentslist2\" ");
			if (dtteam.Rows.Count < dta.Rows.Count)
			{
				__w.Write("style=\"display: none;\"");
			}
			__w.Write(">\r\n        <div id=\"usersearch\">\r\n            <input id=\"usertxt\" type=\"text\" />\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <ul id=\"selectagent\">\r\n            ");
			// Produces the same list item markup as the team loop, one item per row of the
			// all-agents query, with the same online and ticket count rules.
			foreach (DataRow dr in dta.Rows)
			{
				Agent curagent = agents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agents[int.Parse(dr["agentid"].ToString())] : null;
				bool online = curagent != null && users.Values.Any(z => z.AgentId == curagent.AgentID);
				__w.Write("\r\n                <li data-aid=\"");
				__w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
				__w.Write("\" style=\"position: relative;\">\r\n                    <span>\r\n                        ");
				if (dr["img"].ToString() == "")
				{
					__w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
					__w.Write(LS.General.PathPrefix());
					__w.Write("Thumbnail.aspx?user=");
					__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
					__w.Write("&domain=");
					__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
					__w.Write("&amp;size=25");
					__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()));
					__w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
				}
				else
				{
					__w.Write("\r\n                            <img id=\"userPicture\" src=\"");
					__w.Write(LS.General.PathPrefix());
					__w.Write("Thumbnail.aspx?user=");
					__w.Write(HttpUtility.UrlEncode(dr["dname"].ToString()));
					__w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n                        ");
				}
				if (curagent != null)
				{
					__w.Write("\r\n                            <img alt=\"\" src=\"");
					__w.Write(LS.General.PathPrefix());
					__w.Write("images/dot_");
					__w.Write(online ? "green" : "grey");
					__w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
					__w.Write(online ? LS.Tr.Do("Online", Tr.TranslationEncoding.HTML) : LS.Tr.Do("Offline", Tr.TranslationEncoding.HTML));
					__w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
				}
				__w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 55px; width: 190px;\">\r\n                        ");
				__w.Write(HttpUtility.HtmlEncode(dr["dname"]));
				__w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
				// Like the team list, this issues a separate count query for each agent row.
				__w.Write(DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());
				__w.Write("</b>\r\n                    </span>\r\n                </li>\r\n            ");
			}
			__w.Write("\r\n        </ul>\r\n    </div>\r\n");
		}
		// The ticket's current agent id as text. It is "0" when no id is in the request. Otherwise
		// it is the agentid column of that ticket, where an empty string or "0" later counts as
		// having no agent.
		string currentagentid = Request["id"] == null ? "0" : DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
		// Despite its name, this is true when there is no ticket id at all, or when the ticket has
		// an agent other than the current user. For example, with the current agent at 7, a ticket
		// agent of 12 gives true. A ticket agent of 7, "0" or an empty string gives false.
		bool ticketunassigned = Request["id"] == null || currentagentid != "" && currentagentid != "0" && currentagentid != LS.User.Current().AgentId.ToString();
		// The subscriber tables are written only for the assigntickets action, and only when the
		// current user holds the CanAssignAndTransferTickets permission. Without either, only the
		// hidden inputs below are written.
		if (Request["action"] == "assigntickets" && LS.User.Current().IsInRole(Permission.CanAssignAndTransferTickets))
		{
			__w.Write("\r\n<br class=\"clear\" />\r\n");
			// The "Set self as subscriber type" table follows the same me rule as the agent
			// picker, so it is left out when assigning to oneself.
			if (Request["me"] == null || Request["me"] != "1")
			{
				__w.Write("\r\n    <div style=\"float: left; ");
				// The right border is written only when the second table will be placed beside
				// this one, so that it separates the two floated blocks.
				if (ticketunassigned)
				{
					__w.Write("border-right: solid 1px #ccc; border-color: var(--border-input); ");
				}
				// The attribute value contains long runs of spaces and line breaks. Browsers treat
				// these as ordinary whitespace in the style text, so the rendered margins are
				// unaffected.
				__w.Write("margin-top: 7px;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                           margin-bottom: 3px;\">\r\n        <p style=\"margin-bottom: 0px; margin-top: 0px; margin-left: 10px; font-weight: bold;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                      padding-right: 5px;\">\r\n            ");
				__w.Write(LS.Tr.Do("Set self as subscriber type", Tr.TranslationEncoding.HTML));
				// Each cell carries a data-type number: 1 for secondary agent, 2 for internal
				// notes only, 3 for view only, and 0 for no subscription. The cell highlighted on
				// load should match the subscr hidden value written at the end.
				__w.Write("</p>\r\n        <table style=\"white-space: nowrap; margin-left: 25px; background-color: var(--surface-overlay);\">\r\n            <tr>\r\n                <td title=\"");
				__w.Write(LS.Tr.Do("Secondary agent", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"");
				// When the ticket already belongs to the current agent, the "Secondary agent" cell
				// is highlighted. Otherwise "Don't subscribe" is highlighted, as decided at the
				// mirrored check further down. Exactly one of the two is highlighted on load.
				if (currentagentid != LS.User.Current().AgentId.ToString())
				{
					__w.Write("color: var(--text-primary);");
				}
				else
				{
					__w.Write("color: var(--global-white-100); background-color: #3399FF;");
				}
				__w.Write("\" data-type=\"1\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Secondary agent", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
				__w.Write(LS.Tr.Do("Limited to internal notes", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: var(--text-primary);\" data-type=\"2\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Limited to internal notes", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
				__w.Write(LS.Tr.Do("Can only view ticket", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: var(--text-primary)\" data-type=\"3\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Can only view ticket", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
				__w.Write(LS.Tr.Do("Don't subscribe", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: ");
				// This is the inverse of the check on the "Secondary agent" cell. With the current
				// agent at 7 and the ticket agent at 12, this cell gets the blue highlight and
				// subscr is written as "0".
				if (currentagentid == LS.User.Current().AgentId.ToString())
				{
					__w.Write("var(--text-primary); ");
				}
				else
				{
					__w.Write("var(--global-white-100); background-color: #3399FF;");
				}
				__w.Write("\" data-type=\"0\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Don't subscribe", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
			}
			// The second table concerns the agent currently on the ticket. It is shown only when
			// ticketunassigned is true, and in it the "Secondary agent" cell, data-type 1, is
			// always highlighted, which matches subscr2 being "1" in that case.
			if (ticketunassigned)
			{
				// As in the first table, the long whitespace inside the style value does not
				// change the rendered layout.
				__w.Write("\r\n<div style=\"float: left; margin-top: 7px; margin-bottom: 3px;\">\r\n    <p style=\"margin-bottom: 0px; margin-top: 0px; padding-left: 5px; margin-right: 10px;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                       font-weight: bold;\">\r\n        ");
				__w.Write(LS.Tr.Do("Set current agent as subscriber", Tr.TranslationEncoding.HTML));
				__w.Write(":</p>\r\n    <table style=\"white-space: nowrap; margin-left: 25px; background-color: var(--surface-overlay);\">\r\n        <tr>\r\n            <td title=\"");
				__w.Write(LS.Tr.Do("Secondary agent", Tr.TranslationEncoding.HTML));
				__w.Write("\" data-type=\"1\" class=\"subscriptionitempop2\" style=\"color: var(--global-white-100); background-color: #39f;\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Secondary agent", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
				__w.Write(LS.Tr.Do("Limited to internal notes", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: var(--text-primary);\" data-type=\"2\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Limited to internal notes", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
				__w.Write(LS.Tr.Do("Can only view ticket", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: var(--text-primary);\" data-type=\"3\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Can only view ticket", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
				__w.Write(LS.Tr.Do("Don't subscribe", Tr.TranslationEncoding.HTML));
				__w.Write("\" style=\"color: var(--text-primary);\" data-type=\"0\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
				__w.Write(LS.General.PathPrefix());
				__w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
				__w.Write(LS.Tr.Do("Don't subscribe", Tr.TranslationEncoding.HTML));
				__w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
			}
		}
		// The agentid hidden input is always written. Its value is either prefilled below or left
		// without a value attribute.
		__w.Write("\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" ");
		// The value is filled with the current agent's id whenever the me parameter is present in
		// the request. When it is not filled, the agentid field is posted empty.
		if (Request["me"] != null || Request["me"] == "1")
		{
			__w.Write("value=\"");
			__w.Write(LS.User.Current().AgentId);
			__w.Write("\"");
		}
		__w.Write("/>\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"");
		// Set to "1" when the ticket's agent is the current user, and "0" otherwise. This matches
		// the data-type of the cell highlighted on load in the self-subscription table: 1 for
		// secondary agent, 0 for don't subscribe.
		__w.Write(currentagentid == LS.User.Current().AgentId.ToString() ? "1" : "0");
		__w.Write("\" />\r\n<input type=\"hidden\" id=\"subscr2\" name=\"subscr2\" value=\"");
		// Mirrors ticketunassigned. The value "1" matches the pre-highlighted "Secondary agent"
		// cell of the second table. When that table is not shown, the value is "0".
		__w.Write(ticketunassigned ? "1" : "0");
		__w.Write("\" />\r\n");
	}

	/// <summary>
	/// Creates the change-types popup form and stores it in the frmchangetypes field. It posts as
	/// multipart/form-data, so the posted content can include file fields, and its height is capped
	/// at 500px.
	/// </summary>
	protected HtmlForm BuildChangeTypesForm()
	{
		HtmlForm form = new HtmlForm();
		frmchangetypes = form;
		form.ID = "frmchangetypes";
		form.Method = "post";
		form.Enctype = "multipart/form-data";
		form.Attributes["class"] = "frmConfigPopup";
		form.Attributes["style"] = "max-height: 500px;";
		// As with the assign-ticket form, the inner markup is written by the delegate,
		// RenderChangeTypesForm, at render time. Any child controls added to the form are not
		// rendered.
		form.SetRenderMethodDelegate(RenderChangeTypesForm);
		return form;
	}
}
