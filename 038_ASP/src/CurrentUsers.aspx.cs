/*
 * Renders the helpdesk users configuration table as hand-written HTML, writing straight to the
 * response instead of using controls. Render emits a three-row header (sortable titles, filter
 * inputs pre-filled from the query string, and a spacer row), then one row per user from DsUsers
 * through WriteUserRow, then a blank row and hidden counters. WriteSortableHeader,
 * WriteFilterInput and WriteDirectoryUserLink produce repeated fragments. Every header and body
 * row carries 15 cells, so adding or removing a column means changing each row-writing section
 * together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_HelpdeskUsers_CurrentUsers : LS.NoViewStatePage
{
    /// <summary>
    /// Runs after the base initialization, so the encoding, view state and event validation values
    /// set here replace any the base class set for those same properties.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
    }

    /// <summary>
    /// Writes the whole page body itself and never calls base.Render, so any controls declared on
    /// the page are not output by this method.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // The prefix is put before every image and page URL below, so all links resolve from the
        // same root.
        string prefix = LS.General.PathPrefix();

        writer.Write("\r\n\r\n<table class=\"configtable\" id=\"tblusers\" data-ctsecret=\"");
        // The current user's config table secret goes onto the table as a data attribute,
        // HTML-encoded so it cannot break out of the attribute.
        writer.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
        writer.Write("\">\r\n    <thead>\r\n        <tr style=\"background-image: url('");
        writer.Write(prefix);
        writer.Write("images/topbar.png');\">\r\n            <th class=\"lock\"></th>\r\n            <th class=\"dummy\"></th>\r\n");
        // The sort keys match zero-based column positions (lock 0, dummy 1, Name 2, E-mail 3,
        // Username 4, Role 5, Teams 6, Active 7, Change Function 8), so keys 2, 3, 4, 7 and 8
        // address those columns.
        WriteSortableHeader(writer, "2", "Name", false);
        WriteSortableHeader(writer, "3", "E-mail", false);
        WriteSortableHeader(writer, "4", "Userdomain\\Username", false);
        writer.Write("            <th style=\"min-width: 150px;\">Role<span class=\"groupsoverride rred\" style=\"");
        // The "Overridden by Windows groups" note stays hidden unless at least one cached web role
        // has one or more members.
        if (!LS.Controllers.WebroleController.GetCachedWebRoles().Any(x => x.Value.Members.Count > 0))
        {
            writer.Write("display: none;");
        }
        writer.Write("\">&nbsp;(Overridden by Windows groups/user settings)</span></th>\r\n            <th>Teams</th>\r\n");
        WriteSortableHeader(writer, "7", "Active", false);
        WriteSortableHeader(writer, "8", "Change Function", true);
        // Six narrow untitled header cells line up with the six icon columns at the end of each
        // user row.
        for (int i = 0; i < 6; i++)
        {
            writer.Write("            <th width=\"16\"></th>\r\n");
        }
        writer.Write("        </tr>\r\n        <tr>\r\n            <th class=\"lock\">&nbsp;</th>\r\n            <th class=\"dummy\"></th>\r\n");
        // Each filter input is refilled from the query parameter of the same name, so a reloaded
        // page keeps the filters the user typed.
        WriteFilterInput(writer, "namefilter", "name");
        WriteFilterInput(writer, "emailfilter", "email");
        WriteFilterInput(writer, "usernamefilter", "username");

        writer.Write("            <th><select id=\"permissionfilter\" class=\"selectfilter\" style=\"width: 100%\">\r\n                        <option value=\"0\">None Selected...</option>\r\n");
        // A role option is marked selected when its RoleID text equals the "role" query value, for
        // example role=3 selects the role whose RoleID is 3; any other value leaves "None
        // Selected..." shown.
        foreach (KeyValuePair<int, LS.Models.WebRole> role in DsRoles)
        {
            writer.Write("                            <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(role.Value.RoleID));
            writer.Write("\" ");
            if (Request["role"] == role.Value.RoleID.ToString())
            {
                writer.Write("selected");
            }
            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(role.Value.Name));
            writer.Write("</option>\r\n");
        }
        writer.Write("                    </select>\r\n            </th>\r\n            <th>\r\n                <select class=\"selectfilter\" id=\"teamfilter\" style=\"width: 100%\">\r\n                    <option value=\"0\" >None Selected...</option>\r\n");
        // Team options come from the teamid and teamname columns of DsAllTeams, and the one whose
        // teamid matches the "team" query value is preselected.
        foreach (DataRow team in DsAllTeams.Rows)
        {
            writer.Write("                           <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(team["teamid"]));
            writer.Write("\" ");
            if (team["teamid"].ToString() == Request["team"])
            {
                writer.Write("selected");
            }
            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(team["teamname"]));
            writer.Write("</option>\r\n");
        }
        writer.Write("                </select>\r\n            </th>\r\n            <th><select class=\"selectfilter\" id=\"activefilter\" style=\"width: 50px\">\r\n                    <option value=\"-1\">Both</option>\r\n                    <option ");
        // Only "1" or "0" preselects Yes or No; any other or missing "active" value leaves the
        // first option, "Both" (-1), in effect.
        if (Request["active"] == "1")
        {
            writer.Write("selected");
        }
        writer.Write(" value=\"1\">Yes</option>\r\n                    <option ");
        if (Request["active"] == "0")
        {
            writer.Write("selected");
        }
        writer.Write(" value=\"0\">No</option>\r\n                </select>\r\n            </th>\r\n            <th>\r\n            </th>\r\n");
        // Four empty cells plus the two 16-pixel cells after them keep this filter row at 15
        // cells, matching the title row.
        for (int i = 0; i < 4; i++)
        {
            writer.Write("            <th></th>\r\n");
        }
        writer.Write("            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n        </tr>\r\n        <tr class=\"dummy\">\r\n");
        // The spacer row is 13 plain cells plus two 16-pixel cells, again 15 in total.
        for (int i = 0; i < 13; i++)
        {
            writer.Write("            <th></th>\r\n");
        }
        writer.Write("            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n");

        // Rows are written in the order DsUsers holds them; the sort and filter query values only
        // affect header markup here, not which rows appear.
        foreach (DataRow row in DsUsers.Rows)
        {
            WriteUserRow(writer, row, prefix);
        }

        // This last body row has class "dummy lock", empty cells tagged with the userid, name,
        // email and username axis names and the standard action icons, but no user data of its
        // own.
        writer.Write("            <tr class=\"dummy lock\">\r\n                <td class=\"lock\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/agent.png\" width=\"16\" height=\"16\" /></td>\r\n                <td axis=\"userid\" class=\"dummy lock\"></td>\r\n                <td axis=\"name\"></td>\r\n                <td axis=\"email\"></td>\r\n                <td axis=\"username\"></td>\r\n                <td></td>\r\n                <td class=\"lock\"><a href=\"#\" class=\"changeteams\"><img style=\"margin-left: 11px;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock\"></td>\r\n                <td class=\"lock\"></td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" class=\"dupagecopyfromagentntconfig\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/user_copy.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" class=\"transferfromagent\" title=\"Transfer to this agent\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" class=\"transferfromuser\" title=\"Transfer to this user\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/user_transfer.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock secondlast\"></td>\r\n                <td class=\"lock secondlast\"></td>\r\n                <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
        writer.Write(prefix);
        writer.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"deluser\" class=\"table-action-deletelink\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n            </tr>\r\n    </tbody>\r\n</table>\r\n\r\n<p style=\"display: none;\" id=\"countagents\">");
        // The count, license and active-agent values go into hidden paragraphs so page script can
        // read them from their element ids.
        writer.Write(HttpUtility.HtmlEncode(count.ToString()));
        writer.Write("</p>\r\n<p style=\"display: none;\" id=\"agentlicenses\">");
        // When agenttrial is true the license figure is written as "inf" rather than the
        // agentlicenses number.
        writer.Write(HttpUtility.HtmlEncode(agenttrial ? "inf" : agentlicenses.ToString()));
        writer.Write("</p>\r\n<p style=\"display: none;\" id=\"activeagents\">");
        writer.Write(HttpUtility.HtmlEncode(agentlicensesused.ToString()));
        writer.Write("</p>\r\n<div style=\"display: none;\" id=\"awaitingapprovalhidden\">\r\n    ");
        writer.Write(awaitingapproval);
        writer.Write("\r\n</div>\r\n");
    }

    /// <summary>
    /// Builds one clickable title cell; noWrap only adds white-space: nowrap so a long title such
    /// as "Change Function" stays on one line.
    /// </summary>
    private void WriteSortableHeader(HtmlTextWriter writer, string sortKey, string title, bool noWrap)
    {
        writer.Write(noWrap
            ? "            <th style=\"cursor: pointer; white-space: nowrap;\" class=\"agentsort "
            : "            <th style=\"cursor: pointer\" class=\"agentsort ");
        // When this column is the current sort, the order value is appended to the class, so
        // sort=3&order=asc gives the E-mail header the classes "agentsort sorting_asc".
        if (Request["sort"] == sortKey)
        {
            writer.Write("sorting_");
            writer.Write(HttpUtility.HtmlEncode(Request["order"]));
        }
        writer.Write("\">");
        // The title is written without encoding, so callers must pass literal text that is already
        // valid HTML, as the fixed titles in Render are.
        writer.Write(title);
        writer.Write("</th>\r\n");
    }

    private void WriteFilterInput(HtmlTextWriter writer, string id, string parameter)
    {
        writer.Write("            <th><input type=\"text\" class=\"filtercol\" id=\"");
        writer.Write(id);
        writer.Write("\" value=\"");
        // A missing query parameter produces an empty value attribute; anything present is
        // HTML-encoded before going into the attribute.
        writer.Write(HttpUtility.HtmlEncode(Request[parameter]));
        writer.Write("\"></th>\r\n");
    }

    /// <summary>
    /// Writes only the opening anchor tag; the caller writes the link text and the closing
    /// &lt;/a&gt;.
    /// </summary>
    private void WriteDirectoryUserLink(HtmlTextWriter writer, DataRow row, string prefix)
    {
        writer.Write("<a href=\"");
        writer.Write(prefix);
        writer.Write("user.aspx?username=");
        // The username is URL-encoded for the query string and then HTML-encoded for the
        // attribute, so a name containing & or a quote stays intact in the href.
        writer.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(row["username"].ToString())));
        writer.Write("&userdomain=");
        writer.Write(HttpUtility.HtmlEncode(row["userdomain"].ToString()));
        // The rel value joins the type marker "u", the domain and the username with "||", for
        // example "u||CORP||jdoe".
        writer.Write("\" class=\"popup\" rel=\"u||");
        writer.Write(HttpUtility.HtmlEncode(row["userdomain"].ToString()));
        writer.Write("||");
        writer.Write(HttpUtility.HtmlEncode(row["username"].ToString()));
        writer.Write("\">");
    }

    /// <summary>
    /// Writes one 15-cell table row for a user; the row's data decides which links, selects and
    /// icons appear in it.
    /// </summary>
    private void WriteUserRow(HtmlTextWriter writer, DataRow row, string prefix)
    {
        // A user counts as an agent exactly when agentid is not DBNull.
        bool isAgent = row["agentid"] != DBNull.Value;
        bool isDirectoryUser = row["aduser"].ToString() == "1";
        // The built-in admin needs both the ".." domain and the username "unauthenticated",
        // compared without regard to case.
        bool isBuiltInAdmin = row["userdomain"].ToString() == ".." && row["username"].ToString().ToLower() == "unauthenticated";
        // DBNull converts to an empty string, so a null username or domain counts as missing and
        // leaves hasAccount false.
        bool hasAccount = !string.IsNullOrEmpty(row["username"].ToString()) && !string.IsNullOrEmpty(row["userdomain"].ToString());

        writer.Write("            <tr ");
        // The cast of active runs only for agents because && stops early, so a DBNull active value
        // on a non-agent row is never cast.
        if (isAgent && !(bool)row["active"])
        {
            writer.Write("class=\"inactiveAgentRow\"");
        }
        writer.Write(">\r\n                <td class=\"lock\">\r\n                    <img src=\"");
        writer.Write(prefix);

        string icon;
        // Icon choice, in order: active agent gives agent.png, inactive agent gives
        // agent_disabled.png, a non-agent with both a role id and a domain gives user3.png, and
        // anything else gives user.png.
        if (isAgent && (bool)row["active"])
        {
            icon = "agent.png";
        }
        else if (isAgent)
        {
            icon = "agent_disabled.png";
        }
        else if (row["roleid"] != DBNull.Value && !string.IsNullOrEmpty(row["roleid"].ToString()) && row["userdomain"] != DBNull.Value && row["userdomain"].ToString() != "")
        {
            icon = "user3.png";
        }
        else
        {
            icon = "user.png";
        }
        writer.Write("images/");
        writer.Write(icon);
        writer.Write("\" class=\"usericon\" width=\"16\" height=\"16\" />\r\n                </td>\r\n                <td axis=\"userid\" class=\"dummy lock\">");
        // The hidden userid cell is tagged with the userid axis, the same axis name the final
        // blank row uses.
        writer.Write(HttpUtility.HtmlEncode(row["userid"]));
        writer.Write("</td>\r\n");

        // Directory users other than the built-in admin link their name and username to user.aspx
        // by domain and username; all other rows link to hduser.aspx by user id.
        if (isDirectoryUser && !isBuiltInAdmin)
        {
            writer.Write("                    <td class=\"lock uname\">");
            WriteDirectoryUserLink(writer, row, prefix);
            writer.Write(HttpUtility.HtmlEncode(row["name"]));
            writer.Write("</a></td>\r\n                    <td class=\"lock\">");
            // When no confirmed email is stored but a requested one exists, an information icon
            // carrying the user id and requested address is shown instead of the email text.
            if (row["emails"].ToString() == "" && row["requestedemail"].ToString() != "")
            {
                writer.Write("\r\n                        <img data-uid=\"");
                writer.Write(HttpUtility.HtmlEncode(row["userid"]));
                writer.Write("\" data-email=\"");
                writer.Write(HttpUtility.HtmlEncode(row["requestedemail"]));
                writer.Write("\" data-client=\"1\" class=\"validateemailrequest\" alt=\"\" src=\"");
                writer.Write(prefix);
                writer.Write("images/evinformation.png\" width=\"16\" height=\"16\" title=\"Requested email: ");
                writer.Write(HttpUtility.HtmlEncode(row["requestedemail"]));
                writer.Write("\"/>");
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(row["emails"]));
            }
            writer.Write("</td>\r\n                    <td class=\"lock\">\r\n                            ");
            WriteDirectoryUserLink(writer, row, prefix);
            writer.Write("\r\n                            ");
            writer.Write(HttpUtility.HtmlEncode(row["userdomain"]));
            writer.Write("\\");
            writer.Write(HttpUtility.HtmlEncode(row["username"]));
            writer.Write("\r\n                            </a>\r\n                    </td>\r\n");
        }
        else
        {
            writer.Write("                    <td class=\"lock uname\"><a href=\"");
            writer.Write(prefix);
            writer.Write("hduser.aspx?uid=");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" class=\"popup\" rel=\"hdu||");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" href=\"#\">");
            writer.Write(HttpUtility.HtmlEncode(row["name"]));
            writer.Write("</a></td>\r\n                    <td axis=\"email\" class=\"lock\">");
            writer.Write(HttpUtility.HtmlEncode(row["emails"]));
            writer.Write("</td>\r\n                    <td axis=\"username\" class=\"lock\">\r\n                    ");
            // The "Built-in admin" label replaces the domain and username when either the domain
            // is ".." or the username is "unauthenticated", a looser test than isBuiltInAdmin,
            // which needs both.
            if (row["userdomain"].ToString() != ".." && row["username"].ToString().ToLower() != "unauthenticated")
            {
                writer.Write(HttpUtility.HtmlEncode(row["userdomain"]));
                writer.Write("\r\n                        ");
                // The backslash is written only when a domain exists, so domain "" and username
                // "bob" display as just "bob".
                if (row["userdomain"] != DBNull.Value && row["userdomain"].ToString() != "")
                {
                    writer.Write("\\");
                }
                writer.Write(HttpUtility.HtmlEncode(row["username"]));
                writer.Write("\r\n                    ");
            }
            else
            {
                writer.Write("\r\n                            Built-in admin\r\n                    ");
            }
            writer.Write("\r\n                    </td>\r\n");
        }

        // Rows without both username and domain get an empty role cell; the built-in admin gets
        // fixed text instead of a role select.
        if (hasAccount)
        {
            if (isBuiltInAdmin)
            {
                writer.Write("                            <td class=\"lock\" style=\"white-space: nowrap;\">\r\n                                Everything Allowed\r\n                            </td>\r\n");
            }
            else
            {
                writer.Write("                            <td>\r\n                                <select class=\"permissionselect\" title=\"permissionselect\" name=\"permissionselect\" style=\"font-size:11px;width: 100%\">\r\n                                    <option value=\"0\">None selected...</option>\r\n");
                foreach (KeyValuePair<int, LS.Models.WebRole> role in DsRoles)
                {
                    writer.Write("                                        <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(role.Value.RoleID));
                    writer.Write("\" ");
                    // Role ids are compared as strings, so a DBNull roleid (empty text) matches no
                    // role and the select stays on "None selected...".
                    if (role.Value.RoleID.ToString() == row["roleid"].ToString())
                    {
                        writer.Write(" selected='selected'");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(role.Value.Name));
                    writer.Write("</option>\r\n");
                }
                writer.Write("                                </select>\r\n                            </td>\r\n");
            }
        }
        else
        {
            writer.Write("                    <td class=\"lock\"></td>\r\n");
        }

        writer.Write("                <td class=\"lock\">\r\n                    ");
        // Only agents get a team link, showing the teams column text.
        if (isAgent)
        {
            writer.Write("<a href=\"#\" class=\"changeteams\">");
            writer.Write(HttpUtility.HtmlEncode(row["teams"]));
            writer.Write("</a>");
        }
        writer.Write("\r\n                </td>\r\n                \r\n                <td class=\"lock\">");
        if (isAgent)
        {
            writer.Write("<input class=\"agentactivity\" data-id=\"");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" type=\"checkbox\" ");
            // Inside the agent branch, active is parsed from its text, so the checkbox is checked
            // only when that text is "True".
            if (bool.Parse(row["active"].ToString()))
            {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(" />");
        }
        writer.Write("</td>\r\n                <td class=\"lock\">");
        // The promote button needs an account; data-agent and the label both come from isAgent, so
        // an agent shows "Make User" with data-agent 1 and a plain user shows "Make Agent" with
        // data-agent 0.
        if (hasAccount)
        {
            writer.Write(" <a class=\"btn promote\" href=\"#\" style=\"width: 100%; box-sizing: border-box;\" data-id=\"");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" data-agent=\"");
            writer.Write(isAgent ? "1" : "0");
            writer.Write("\">");
            writer.Write(isAgent ? "Make User" : "Make Agent");
            writer.Write("</a>");
        }
        writer.Write("</td>\r\n                <td class=\"lock secondlast\">");
        // The copy-configuration and transfer-to-agent icons appear only on agent rows, while
        // transfer-to-user appears on every row.
        if (isAgent)
        {
            writer.Write(" <a href=\"#\" class=\"copyfromagent\" title=\"Copy agent configuration\"><img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/user_copy.png\" width=\"16\" height=\"16\"/></a>");
        }
        writer.Write("</td>\r\n                <td class=\"lock secondlast\">");
        if (isAgent)
        {
            writer.Write(" <a href=\"#\" class=\"transferfromagent\" title=\"Transfer to this agent\"><img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"/></a>");
        }
        writer.Write("</td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" rel=\"");
        writer.Write(HttpUtility.HtmlEncode(row["userid"]));
        writer.Write("\" class=\"transferfromuser\" title=\"Transfer to this user\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/user_transfer.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock\" >\r\n                   ");
        // The merge link appears only when the user lacks a username or domain, the same condition
        // that blanks the role cell.
        if (!hasAccount)
        {
            writer.Write("\r\n                        <a href=\"#\" class=\"mergewithaduser\" rel=\"");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" title=\"Merge with Active Directory or workgroup user\"><img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/user_win.png\"/></a>\r\n                    ");
        }
        writer.Write(" \r\n                </td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" class=\"editagentdata\" rel=\"");
        writer.Write(HttpUtility.HtmlEncode(row["userid"]));
        writer.Write("\" title=\"Edit user\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/edit.png\"/></a></td>\r\n                <td style=\"text-align: center;\" class=\"lock\">\r\n                    ");
        // The delete link is left out of the current user's own row, found by comparing user ids
        // as strings.
        if (row["userid"].ToString() != LS.User.Current().UserId.ToString())
        {
            writer.Write("\r\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"deluser\" class=\"table-action-deletelink\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                    ");
        }
        writer.Write("\r\n                </td>\r\n            </tr>\r\n");
    }
}
