/*
 * Builds four popup HTML forms for a helpdesk ticket page: pick a custom field to add, duplicate a
 * ticket, add outside users to a ticket, and add an asset to a new ticket. Each __BuildControl
 * method creates an HtmlForm, stores it in the page field of the same name, sets its id, class and
 * (for three of them) post method and multipart encoding, then attaches a render delegate. ASP.NET
 * calls that delegate when the form renders, and it writes markup straight to the writer, running
 * its database queries at that moment with ticket ids read from Request["tid"] or Request["id"].
 * Labels pass through LS.Tr.Do, and choices that depend on the viewer use LS.User.Current().
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Creates the custom-field picker form, keeps it in the customfieldselect field so page
        /// code can reach it, and routes its rendering to __Rendercustomfieldselect instead of
        /// child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomfieldselect() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

if (false) { // Mono has no HttpRuntime.WebObjectActivator
    @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
}
else {
    @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
}

            // The field must be set before the form is returned, because the page refers to this
            // form through customfieldselect.
            this.customfieldselect = @__ctrl;
            @__ctrl.ID = "customfieldselect";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // With multipart encoding a post can carry file uploads alongside ordinary fields.
            @__ctrl.Enctype = "multipart/form-data";
            // From here on the form's body comes from the delegate; anything added to its Controls
            // collection is left to that method to draw.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercustomfieldselect));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists the custom fields the ticket in Request["tid"] does not yet have, one dd element
        /// per field, with the field id in data-aid and the name followed by the label text in
        /// brackets.
        /// </summary>
        private void __Rendercustomfieldselect(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

// The hidden fieldid input is rendered empty and nothing in this method fills it.
__w.Write("\r\n<input type=\"hidden\" id=\"fieldid\" name=\"fieldid\" />\r\n");

// The NOT IN subquery drops fields already linked to the ticket, so a field attached once never
// shows again; int.Parse needs tid to be present and numeric, or it throws before any list markup
// is written.
System.Data.DataTable dt = LS.DB.ExecuteDataset("SELECT fieldid,name,type,labeltext FROM htblcustomfields WHERE fieldid NOT IN (SELECT fieldid FROM htblticketcustomfield WHERE ticketid=@tid)",
    LS.DB.NewDBParameter("@tid", int.Parse(Request["tid"]))
);

__w.Write("\r\n<dl>\r\n    ");

    // With no free fields the loop writes nothing and the dl is left empty.
    foreach(System.Data.DataRow dr in dt.Rows)
    {

__w.Write("\r\n    <dd data-aid=\"");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["fieldid"]));
__w.Write("\">\r\n        ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
__w.Write("\r\n        (");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["labeltext"]));
__w.Write(")</dd>\r\n    ");

    }

__w.Write("\r\n</dl>\r\n");

        }
        
        /// <summary>
        /// Creates the duplicate-ticket form, stores it in duplicateticketfrm and hands its
        /// rendering to __Renderduplicateticketfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlduplicateticketfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

if (false) { // Mono has no HttpRuntime.WebObjectActivator
    @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
}
else {
    @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
}

            this.duplicateticketfrm = @__ctrl;
            @__ctrl.ID = "duplicateticketfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderduplicateticketfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the duplicate-ticket popup for the ticket in Request["id"]. Fields start from
        /// the source ticket: subject, description, requester, CC users, agent, type, state,
        /// priority and team, plus follow-up for admins and the attachments to copy.
        /// </summary>
        private void __Renderduplicateticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

__w.Write("\r\n");

    // The inner join on notes with notetype 3 supplies the description text and its noteid; only
    // Rows[0] is read below, so the ticket must have such a note and a matching user row. If there
    // are several such notes, the rest are ignored.
    System.Data.DataTable dt = LS.DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.tickettypeid, htblticket.ticketstateid, htblticket.subject, htblnotes.note AS description, htblnotes.noteid, htblticket.fromuserid, htblusers.name,
                                                    htblticket.agentid, htblusers.userdomain, htblticketteam.teamid, htblticket.priority FROM htblticket INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN 
                                                    htblticketteam ON htblticket.ticketid = htblticketteam.ticketid INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid 
                                                    WHERE htblticket.ticketid = @p1 AND htblnotes.notetype = 3", LS.DB.NewDBParameter("@p1", Request["id"]));

    // An unassigned ticket's agentid is DBNull, whose ToString is empty. It is replaced in the
    // in-memory row only, so the agent list preselects the current user's agent id while the
    // ticket itself stays unchanged.
    if (dt.Rows[0]["agentid"].ToString() == "")
        dt.Rows[0]["agentid"] = LS.User.Current().AgentId;

    // Only active agents whose user id is above zero are offered, sorted by user name.
    System.Data.DataTable agentsdt = LS.DB.ExecuteDataset(@"SELECT * FROM (SELECT htblagents.agentid, htblusers.name FROM htblagents
                                                    INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblusers.userid > 0 AND active = 1 ) as results ORDER BY results.name");
    
    // Users linked to the ticket through htblticketuserrelation; each is listed below as a checked
    // box.
    System.Data.DataTable ccusersdt = LS.DB.ExecuteDataset(@"SELECT htblusers.name, htblusers.userid FROM htblticketuserrelation INNER JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @ticketid", LS.DB.NewDBParameter("@ticketid", Request["id"]));
    
    string desc = "";
    string description = dt.Rows[0]["description"].ToString();
    string fileuid = "";
    int index = 0;
    int pos;
    // Rewrites each src="cid:..." reference in the description into a link to this page's
    // getattachement action. Example: for <img src="cid:abc"> pos is 5, the id runs from 14 to the
    // quote at index2 17, giving "abc". desc gets <img src=" plus the link with the found file uid
    // and the note id, and index moves to 18, so the trailing > is appended after the loop.
    while ((pos = description.Substring(index, description.Length - index).IndexOf("src=\"cid:")) > -1) {
        // IndexOf ran on the substring starting at index, so adding index turns the match back
        // into a position in the whole description.
        pos = pos + index;
        // The offset 9 is the length of src="cid:, so the content id lies between that prefix and
        // the next double quote.
        int index2 = description.Substring(pos + 9).IndexOf('\"') + pos + 9;
        try {
            // The content id is matched together with this note's id, so an identical content id
            // on another note cannot be picked up. When the lookup throws, the empty catch leaves
            // fileuid with the value it already held.
            fileuid = LS.DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", LS.DB.NewDBParameter("@p1", description.Substring(pos + 9, index2 - pos - 9)), LS.DB.NewDBParameter("@p2", dt.Rows[0]["noteid"])).Rows[0][0].ToString();
        } catch { }
        // pos + 5 keeps the text up to and including src=" and drops cid:, the content id and its
        // closing quote, which are replaced by the link and a new quote.
        desc += description.Substring(index, pos + 5 - index) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + fileuid + "&nid=" + (dt.Rows[0]["noteid"] ?? "").ToString() + "\"";
        index = index2 + 1;
    }
    // Appends whatever follows the last match; with no match at all this copies the whole
    // description unchanged.
    desc += description.Substring(index, description.Length - index);
    // Storing the rewritten text back in the row means the textarea below shows the links and not
    // the cid references.
    dt.Rows[0]["description"] = desc;

    // Collects files attached to any note of the ticket, skipping files listed as footer
    // attachments. Grouping by fileid lists each file once, even when several notes attach it,
    // with MAX choosing one attachment id and name per file.
    System.Data.DataTable attdt = LS.DB.ExecuteDataset(@"SELECT MAX(htblattachements.attachmentid) AS attachmentid, MAX(htblattachements.filename) AS filename FROM htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE (htblnotes.ticketid = @tid) AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) GROUP BY htblattachements.fileid ORDER BY attachmentid ASC", LS.DB.NewDBParameter("@tid", Request["id"]));

__w.Write("\r\n<table cellpadding=\"1\">\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(LS.Tr.Do("Subject"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" style=\"width: 350px; padding: 3px 10px;\" value=\"");
// Subject and description are HTML encoded so quotes and angle brackets in ticket text cannot
// break the value attribute or the textarea.
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["subject"]));
__w.Write("\"\r\n                id=\"subject\" name=\"subject\" class=\"type stylish\" />\r\n        </td>\r\n    </tr>\r\n    <tr id=\"duplicatedescriptiontr\">\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(LS.Tr.Do("Description"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"duplicatedescription\" name=\"duplicatedescription\">");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["description"]));
__w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label style=\"margin-top: 5px;\">\r\n                ");
__w.Write(LS.Tr.Do("User for ticket copy"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <div id=\"clientforcopy\" style=\"float: left; margin-top: 5px; margin-bottom: 15px;\">\r\n                ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["name"]));
__w.Write("<span style=\"font-size: 11px; margin-left: 3px;\">(");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["userdomain"]));
__w.Write(")</span></div>\r\n            <a href=\"#\" id=\"changeclientforcopy\" class=\"btn\" style=\"float: left; margin-left: 5px\">\r\n                <img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/edit.png\" align=\"absbottom\" />&nbsp;");
__w.Write(LS.Tr.Do("Change user"));
__w.Write("</a>\r\n        </td>\r\n    </tr>\r\n    ");

    // The CC row is rendered only when the ticket has linked users, so a ticket without them shows
    // no empty CC section.
    if (ccusersdt.Rows.Count > 0)
    {

__w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><label>");
__w.Write(LS.Tr.Do("CC users"));
__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupccusers\">");
__w.Write(LS.Tr.Do("Unselect all"));
__w.Write("</a>\r\n                <br />\r\n                <ul style=\"list-style: none; margin: 0px; padding: 0px;\" id=\"dupccuserslist\">\r\n                    ");

                    // Each checkbox id is dupccuser plus the user id, which pairs it with its
                    // label. The same id goes into data-uid, and every box starts checked.
                    foreach (System.Data.DataRow dr in ccusersdt.Rows)
                    {

__w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input id=\"dupccuser");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
__w.Write("\" type=\"checkbox\" checked=\"checked\" data-uid=\"");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
__w.Write("\"/></td>\r\n                                <td><label for=\"dupccuser");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
__w.Write("\">");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
__w.Write("</label></td>\r\n                            </tr> \r\n                        </table>\r\n                    </li>\r\n                    ");

                    }

__w.Write("\r\n                </ul>\r\n            </td>\r\n        </tr>\r\n    ");

    }

__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"agentforcopy\">\r\n                ");
__w.Write(LS.Tr.Do("Agent for ticket copy"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"agentforcopy\" name=\"agentforcopy\" class=\"selectp\">\r\n                <option value=\"0\">");
__w.Write(LS.Tr.Do("None selected"));
__w.Write("...</option>\r\n                ");

                // The first option, value 0, stands for no agent. Each active agent follows, and
                // the one whose id matches the ticket's agent, or the current agent filled in
                // above, is marked selected.
                foreach (System.Data.DataRow dr in agentsdt.Rows) {

__w.Write("\r\n                <option value=\"");
__w.Write(dr["agentid"]);
__w.Write("\" ");
// Both sides are compared as strings, so the test does not depend on how the column types are
// boxed.
if (dt.Rows[0]["agentid"].ToString() == dr["agentid"].ToString()) {
__w.Write("selected=\"selected\"\r\n                    ");
}
__w.Write(">\r\n                    ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
__w.Write("</option>\r\n                ");

                }

__w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"type\">\r\n                ");
__w.Write(LS.Tr.Do("Type"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"type\" name=\"type\" class=\"selectp\">\r\n                ");

                LS.Models.Helpdesk.TicketType t;
                // Ticket types come from a cached set. The (int) cast below needs tickettypeid to
                // hold a non-null int; a DBNull there would throw InvalidCastException.
                foreach (KeyValuePair<int, LS.Models.Helpdesk.TicketType> de in LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes()) {
                    t = de.Value;

__w.Write("\r\n                <option style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/icons/");
__w.Write(t.Icon);
__w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\"\r\n                    value=\"");
__w.Write(t.TicketTypeID);
__w.Write("\" ");
if (t.TicketTypeID == (int)dt.Rows[0]["tickettypeid"]) {
__w.Write("selected=\"selected\" ");
}
__w.Write(">\r\n                    ");
__w.Write(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(LS.User.Current().Lang)));
__w.Write("</option>\r\n                ");

                }

__w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"state\">\r\n                ");
__w.Write(LS.Tr.Do("State"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"state\" name=\"state\" class=\"selectp\">\r\n                ");

                LS.Models.Helpdesk.State s;
                // The same selection scheme as the type list, matching each cached state against
                // the ticket's ticketstateid and colouring the option with the state's colour.
                foreach (KeyValuePair<int, LS.Models.Helpdesk.State> de in LS.Controllers.Helpdesk.StateController.GetClonedCachedStates()) {
                    s = de.Value;

__w.Write("\r\n                <option style=\"color: ");
__w.Write(System.Web.HttpUtility.HtmlEncode(s.Color));
__w.Write(";\" value=\"");
__w.Write(s.StateID);
__w.Write("\" ");
if (s.StateID == (int)dt.Rows[0]["ticketstateid"]) {
__w.Write("selected=\"selected\"");
}
__w.Write(">\r\n                    ");
__w.Write(System.Web.HttpUtility.HtmlEncode(s.GetNameTranslation(LS.User.Current().Lang)));
__w.Write("</option>\r\n                ");

                }

__w.Write("\r\n\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"priority\">\r\n                ");
__w.Write(LS.Tr.Do("Priority"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"priority\" name=\"priority\" class=\"selectp\">\r\n                ");

                LS.Models.Helpdesk.Priority p;
                // Priority names go through LS.Strings.UCaseFirst before encoding, and the
                // ticket's priority column must hold an int for the cast to succeed.
                foreach (KeyValuePair<int, LS.Models.Helpdesk.Priority> de in LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities()) {
                    p = de.Value;

__w.Write("\r\n                <option value=\"");
__w.Write(System.Web.HttpUtility.HtmlEncode(p.PriorityID));
__w.Write("\" style=\"color: ");
__w.Write(System.Web.HttpUtility.HtmlEncode(p.Color));
__w.Write(";\"\r\n                    ");
if (p.PriorityID == (int)dt.Rows[0]["priority"]) {
__w.Write("selected=\"selected\"");
}
__w.Write(">\r\n                    ");
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(p.GetNameTranslation(LS.User.Current().Lang))));
__w.Write("</option>\r\n                ");

                }

__w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
__w.Write(LS.Tr.Do("Team"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"team\" name=\"team\" class=\"selectp\">\r\n                ");

                LS.Models.Helpdesk.Team tm;
                foreach (KeyValuePair<int, LS.Models.Helpdesk.Team> de in LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams()) {
                    tm = de.Value;

__w.Write("\r\n                <option value=\"");
__w.Write(tm.TeamID);
__w.Write("\" style=\"color: ");
__w.Write(System.Web.HttpUtility.HtmlEncode(tm.Color));
__w.Write(";\"\r\n                    ");
// teamid comes from a LEFT OUTER JOIN, so a ticket without a team gives DBNull. That case is
// checked before the cast, leaving every team unselected.
if (dt.Rows[0]["teamid"] != DBNull.Value && tm.TeamID == (int)dt.Rows[0]["teamid"]) {
__w.Write("selected=\"selected\"\r\n                    ");
}
__w.Write(">\r\n                    ");
__w.Write(System.Web.HttpUtility.HtmlEncode(tm.GetNameTranslation(LS.User.Current().Lang)));
__w.Write("</option>\r\n                ");

                }

__w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");

    // The follow-up row is written only for users in the Admin role; other users' copies get no
    // followuptype field at all.
    if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin))
    {

__w.Write("\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"followup\">");
__w.Write(LS.Tr.Do("Follow up"));
// The option values are -3 none, 0 today, 7, 15 and 30 days, -1 no date and -2 custom.
__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"followuptype\" name=\"followuptype\" class=\"selectp\" style=\"float: left;\">\r\n                    <option value=\"-3\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/blank.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
__w.Write(LS.Tr.Do("None"));
__w.Write("</option>\r\n                    <option value=\"0\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_red.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
__w.Write(LS.Tr.Do("Today"));
__w.Write("</option>\r\n                    <option value=\"7\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_orange.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">7 ");
__w.Write(LS.Tr.Do("days"));
__w.Write("</option>\r\n                    <option value=\"15\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_yellow.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">15 ");
__w.Write(LS.Tr.Do("days"));
__w.Write("</option>\r\n                    <option value=\"30\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_yellow.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">30 ");
__w.Write(LS.Tr.Do("days"));
__w.Write("</option>\r\n                    <option value=\"-1\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_blue.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
__w.Write(LS.Tr.Do("No date"));
__w.Write("</option>\r\n                    <option value=\"-2\" style=\"background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write("images/flag_purple.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
__w.Write(LS.Tr.Do("Custom..."));
// The custom-days table starts hidden, and custfol starts at 7.
__w.Write("</option>\r\n                </select>\r\n                <table id=\"followuptable\" style=\"display: none; float: left; margin-left: 10px;\">\r\n                    <tr>\r\n                        <td>\r\n                            <label>\r\n                                ");
__w.Write(LS.Tr.Do("Follow up within"));
__w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"text\" class=\"number stylish required\" id=\"custfol\" name=\"custfol\" style=\"width: 50px;\" value=\"7\" />\r\n                        </td>\r\n                        <td>\r\n                            <label>\r\n                                ");
__w.Write(LS.Tr.Do("days"));
__w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"hidden\" id=\"followupdate\" />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    ");

    }

__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
__w.Write(LS.Tr.Do("Included attachments"));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupattach\">");
__w.Write(LS.Tr.Do("Unselect all"));
__w.Write("</a>\r\n            <br />\r\n            <ul id=\"dupattachtbl\" style=\"list-style: none; margin: 0px; padding: 0px;\">\r\n                ");

                    // Every attachment box starts checked, with its attachment id in data-id and
                    // in the element id dupattachid plus that id.
                    foreach (System.Data.DataRow dr in attdt.Rows) {

__w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" data-id=\"");
__w.Write(dr["attachmentid"]);
__w.Write("\" id=\"dupattachid");
__w.Write(dr["attachmentid"]);
__w.Write("\" checked=\"checked\" />\r\n                                </td>\r\n                                <td>\r\n                                    <label for=\"dupattachid");
__w.Write(dr["attachmentid"]);
__w.Write("\">\r\n                                        <img align=\"absbottom\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/");
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetIcon(dr["filename"].ToString())));
__w.Write("\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["filename"]));
__w.Write("\r\n                                    </label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </li>\r\n                ");

                    }

// clientforcopydata starts with the source ticket's requester user id. dupattach and dupccusers
// are written empty, and nothing in this method fills them.
__w.Write("\r\n            </ul>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"clientforcopydata\" name=\"clientforcopydata\" value=\"");
__w.Write(dt.Rows[0]["fromuserid"]);
__w.Write("\" />\r\n<input type=\"hidden\" id=\"dupattach\" name=\"dupattach\" />\r\n<input type=\"hidden\" id=\"dupccusers\" name=\"dupccusers\" />\r\n");

        }
        
        /// <summary>
        /// Creates the add-outside-users form, stores it in addfromoutsidefrm, limits its width to
        /// 500px and hands rendering to __Renderaddfromoutsidefrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdfromoutsidefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

if (false) { // Mono has no HttpRuntime.WebObjectActivator
    @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
}
else {
    @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
}

            this.addfromoutsidefrm = @__ctrl;
            @__ctrl.ID = "addfromoutsidefrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "max-width: 500px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddfromoutsidefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Shows who is already on the ticket in Request["id"], then offers checkboxes for people
        /// who wrote notes on it but are neither the requester, a linked user nor an agent.
        /// </summary>
        private void __Renderaddfromoutsidefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

__w.Write("\r\n");

    // Current users are note authors who are either the ticket's requester or linked through
    // htblticketuserrelation. A linked user who has never written a note on the ticket is
    // therefore left out, since the query starts from htblnotes.
    System.Data.DataTable curusr = LS.DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email FROM htblnotes INNER JOIN 
                                                        htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid 
                                                        WHERE htblnotes.ticketid = @p1 AND (htblticket.fromuserid = htblnotes.userid OR htblusers.userid IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1))",
                                                    LS.DB.NewDBParameter("@p1", Request["id"]));

    // The exclusions here are the other side of the query above, with agents also removed, so one
    // author cannot appear in both lists. DISTINCT collapses many notes by one author into one
    // row.
    System.Data.DataTable newusr = LS.DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email
                                                        FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid INNER JOIN 
                                                        htblusers ON htblusers.userid = htblnotes.userid 
                                                        WHERE htblticket.ticketid = @p1 AND htblticket.fromuserid <> htblnotes.userid AND htblnotes.userid NOT IN 
                                                        (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1)
                                                        AND htblnotes.userid NOT IN (SELECT userid FROM htblagents)",
                                                        LS.DB.NewDBParameter("@p1", Request["id"]));

__w.Write("\r\n<p>\r\n    <b>\r\n        ");
__w.Write(LS.Tr.Do("Current users"));
__w.Write(":</b></p>\r\n<ul style=\"margin: 0px;\">\r\n    ");

    // Each entry carries rel="hdu||" plus the user id together with the popup class.
    foreach(System.Data.DataRow r in curusr.Rows)
    {

__w.Write("\r\n        <li style=\"padding-top: 3px;\" class=\"popup\" rel=\"hdu||");
__w.Write(r["userid"]);
__w.Write("\">\r\n            <span>");
__w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
__w.Write("</span>\r\n            <br />\r\n            <span style=\"color: #888;\">");
__w.Write(System.Web.HttpUtility.HtmlEncode(r["email"]));
__w.Write("</span>\r\n        </li>\r\n    ");

    }

__w.Write("\r\n</ul>\r\n<br />\r\n<p>\r\n    <b>\r\n        ");
// More than one unrecognized user gives the plural wording, and zero or one gives the singular.
__w.Write(newusr.Rows.Count > 1 ? LS.Tr.Do("Add these unrecognized users to the ticket") : LS.Tr.Do("Add this unrecognized user to the ticket"));
__w.Write("?</b></p>\r\n<table style=\"margin-left: 20px; width: 480px;\">\r\n    <tbody>\r\n        ");

        // Every candidate starts checked, and the id outsideuser plus the user id links each
        // checkbox to its label.
        foreach (System.Data.DataRow r in newusr.Rows)
        {

__w.Write("\r\n        <tr class=\"popup\" rel=\"hdu||");
__w.Write(r["userid"]);
__w.Write("\">\r\n            <td valign=\"top\">\r\n                <input checked=\"checked\" type=\"checkbox\" id=\"outsideuser");
__w.Write(r["userid"]);
__w.Write("\" data-uid=\"");
__w.Write(r["userid"]);
__w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <label for=\"outsideuser");
__w.Write(r["userid"]);
__w.Write("\">\r\n                    <span>");
__w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
__w.Write("</span>\r\n                    <br />\r\n                    <span style=\"color: #888;\">");
__w.Write(System.Web.HttpUtility.HtmlEncode(r["email"]));
__w.Write("</span>\r\n                </label>\r\n            </td>\r\n        </tr>\r\n        ");

        }

// cctoadd is written empty, and this method never sets its value.
__w.Write("\r\n    </tbody>\r\n</table>\r\n<input type=\"hidden\" id=\"cctoadd\" name=\"cctoadd\" />\r\n");

        }
        
        /// <summary>
        /// Creates the add-asset form for a new ticket and stores it in addassetnewticketfrm.
        /// Unlike the other three, it sets no Method or Enctype, so the HtmlForm defaults apply;
        /// its size comes from inline min-height and width, and its body comes from
        /// __Renderaddassetnewticketfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdassetnewticketfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

if (false) { // Mono has no HttpRuntime.WebObjectActivator
    @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
}
else {
    @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
}

            this.addassetnewticketfrm = @__ctrl;
            @__ctrl.ID = "addassetnewticketfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "min-height: 350px; width: 440px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddassetnewticketfrm));
            return @__ctrl;
        }
    }
}
