/*
 * Builds the popup forms of the helpdesk actions page by writing their HTML directly: a template
 * picker, a footer editor, an agent picker for subscriptions, a custom follow-up input and the
 * add-template form. Each __BuildControl method creates an HtmlForm, stores it in the page field
 * of the same name, sets its attributes and registers the matching __Render method as its render
 * delegate, so the form's inner markup is produced only when the form renders. The render methods
 * read the current user, the session, the request and the database through the LS helpers, and
 * pass translated labels from LS.Tr.Do into the markup. Database values and request values are
 * HTML- or URL-encoded before output, and edit controls appear only for agents with the Templates
 * permission or for admins.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace ASP {
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        
        /// <summary>
        /// Writes the template selector: a category dropdown, a search box and a list of every
        /// cached template, with each list item tagged by its category so page script can show only
        /// the chosen category's items.
        /// </summary>
        private void __Renderselecttemplatefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div>\r\n    ");
            // Categories are sorted by Name and put into a new dictionary, which the option loop
            // below enumerates to produce the dropdown.
            Dictionary<int, LS.Models.Helpdesk.TemplateCategory> clonedTemplateCategories =
                        LS.Controllers.Helpdesk.TemplateCategoryController.GetClonedCachedTemplateCategories()
                            .OrderBy(key => key.Value.Name).ToDictionary(key => key.Key, key => key.Value);
            // The cached templates are copied into a new dictionary and then sorted by the
            // parameterless GetNameTranslation; the loop below sorts them again by the current
            // user's language.
            Dictionary<int, LS.Models.Helpdesk.Template> clonedTemplates =
                        new Dictionary<int, LS.Models.Helpdesk.Template>(LS.Controllers.Helpdesk.TemplateController.GetCachedTemplates())
                            .OrderBy(key => key.Value.GetNameTranslation()).ToDictionary(key => key.Key, key => key.Value);

            __w.Write("\r\n    <table style=\"width: 98%; border-bottom: 1px solid #ccc;\">");
            __w.Write("\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templateca" +
                    "tegoryselect\">\r\n                    ");
            __w.Write(LS.Tr.Do("Category"));
            __w.Write(":</label>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <sele" +
                    "ct id=\"templatecategoryselect\">\r\n                    ");
            // The last chosen category is kept in the session; with no stored value the default is
            // "0", which marks no option as selected unless a category has ID 0.
            string selected = (Session["hdtemplatescategory"] == null) ? "0" : Session["hdtemplatescategory"].ToString();

            foreach (KeyValuePair<int, LS.Models.Helpdesk.TemplateCategory> category in clonedTemplateCategories) {
                __w.Write("\r\n                    <option style=\"background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/card-export.png); background-repeat: no-repeat; background-position-y: cen" +
                        "ter; padding-left: 20px; margin-left: 5px;\"\r\n                        value" +
                        "=\"");
                __w.Write(category.Value.TemplateCatergoryID);
                __w.Write("\" ");
                // The match is a string comparison, so the ID is turned into text first; for
                // example, session value "4" selects only the category whose ID is 4.
                if (category.Value.TemplateCatergoryID.ToString() == selected) { __w.Write("selected=\"selected\""); }
                __w.Write(">\r\n                        ");
                // Category names are HTML-encoded because they come from stored data and are
                // written as option text.
                __w.Write(HttpUtility.HtmlEncode(category.Value.Name));
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>");
            __w.Write("\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templatefi" +
                    "lter\">\r\n                    ");
            __w.Write(LS.Tr.Do("Search"));
            __w.Write(":</label>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <input id=\"templatefilter\" type=\"text\" style=\"margin-bottom: 7px; float: left; width: 252px;\"\r\n                    class=\"stylish\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<ul id=\"selecttemplatelist\" style=\"float: left; width: 90%; height: 350px; margin: 0px; padding: 0px 0px 0px 20px; overflow-y: auto; overflow-x: hidden;\">\r\n    ");
            // Sorts by the name translation for the current user's Lang when the template has one,
            // and falls back to the plain Name otherwise, so each user sees the list in the order
            // of their own language.
            foreach (KeyValuePair<int, LS.Models.Helpdesk.Template> template in clonedTemplates.OrderBy(x => x.Value.NameTranslations
                                                                      .ContainsKey(LS.User.Current()
                                                                          .Lang)
                                                                      ? x.Value.NameTranslations[
                                                                          LS.User.Current().Lang]
                                                                      : x.Value.Name)) {
                // Every item starts hidden; the class written next joins "selectatemplate" and the
                // category ID, for example "selectatemplate4" for category 4, which lets script
                // reveal one category's items at a time.
                __w.Write("\r\n    <li style=\"display: none;\" data-templateid=\"");
                __w.Write(template.Value.TemplateID);
                __w.Write("\" class=\"selectatemplate");
                __w.Write(template.Value.Category.TemplateCatergoryID);
                __w.Write("\">\r\n        <span title=\"");
                // The translated name is written twice, once HTML-encoded as the tooltip and once
                // as the visible text.
                __w.Write(HttpUtility.HtmlEncode(template.Value.GetNameTranslation(LS.User.Current().Lang)));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(template.Value.GetNameTranslation(LS.User.Current().Lang)));
                __w.Write("</span>\r\n        ");
                // Delete, translate and edit links are written only for agents who hold the
                // Templates permission, or for any admin whether agent or not; the same check
                // guards the Add new button below.
                if ((LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.Templates)) ||
                    LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) {
                    __w.Write("\r\n            <a class=\"deletetemplate\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    __w.Write("\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\">\r\n            </a>\r\n            <a style=\"margin-right: 5px" +
                            ";\" class=\"altertextlanguages\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    // The data-type value "template" tells the translate link which kind of text
                    // the data-id belongs to.
                    __w.Write("\" data-type=\"template\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" src" +
                            "=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/translate.png\" alt=\"lang\">\r\n            </a>\r\n            <a style=\"margin-r" +
                            "ight: 5px;\" class=\"edittemplate\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    __w.Write("\">\r\n                <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=" +
                            "\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/edit.png\" />\r\n            </a>\r\n        ");
                }
                __w.Write("\r\n    </li>\r\n    ");
            }
            __w.Write("\r\n</ul>\r\n");
            if ((LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.Templates)) ||
                LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) {
                __w.Write("\r\n    <div style=\"margin-left: 20px; margin-top: 10px; float: left;\">\r\n        <a " +
                        "href=\"#\" class=\"btn\" id=\"newticktemplate\">\r\n            <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
                __w.Write(LS.Tr.Do("Add new"));
                __w.Write("</a>\r\n    </div>\r\n");
            }
            // The templateid field is written empty here and is meant to be filled with the picked
            // template's ID before the form is posted.
            __w.Write("\r\n<input type=\"hidden\" name=\"templateid\" id=\"templateid\" value=\"\" />" +
                    "\r\n<input type=\"hidden\" value=\"");
            // The clientid from the request is echoed back HTML-encoded, or as an empty value when
            // the request has none, so it travels with the form post.
            __w.Write(HttpUtility.HtmlEncode(Request["clientid"] ?? ""));
            __w.Write("\" name=\"clientid\"/>\r\n");
        }

        /// <summary>
        /// Creates the footer editor form as a multipart post with the popup class, stores it in
        /// changefooterfrm and hands its inner markup to __Renderchangefooterfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::System.Web.UI.HtmlControls.HtmlForm __BuildControlchangefooterfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // The condition is the constant false, so this branch never runs and the form is
            // always made with new HtmlForm().
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.changefooterfrm = @__ctrl;
            @__ctrl.ID = "changefooterfrm";
            @__ctrl.Method = "post";
            ((global::System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            // Multipart encoding lets the form carry file uploads as well as the footer text.
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderchangefooterfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Loads the current agent's footer HTML, rewrites each embedded image reference of the
        /// form src="cid:..." into a link to this page's getfooterattachement action, and writes
        /// the result into an encoded textarea for editing.
        /// </summary>
        private void __Renderchangefooterfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Reads the footer of the agent record that matches the current user's AgentId.
            string footer = LS.DB.ExecuteScalar("SELECT footer FROM htblagents WHERE agentid = @agentId",
                    LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).ToString();
            string newfooter = "";
            string fileUID = "";
            int indexStart = 0;
            int srcindex;
            // Each pass looks for the next src="cid: after indexStart and converts the position it
            // finds from relative to absolute; the loop ends when no further match exists.
            while ((srcindex = footer.Substring(indexStart, footer.Length - indexStart).IndexOf(@"src=""cid:")) >
                   -1) {
                srcindex = srcindex + indexStart;
                // 9 is the length of src="cid:, so the content ID starts at srcindex + 9 and
                // quoteIndex is its closing quote; imageindex is the tag's closing '>', used to
                // look backwards for an alt attribute.
                int quoteIndex = footer.Substring(srcindex + 9).IndexOf('"') + srcindex + 9;
                int imageindex = footer.Substring(srcindex + 9).IndexOf(">") + srcindex + 9;
                int altindex = footer.Substring(0, imageindex).LastIndexOf("alt=\"");
                // With no alt attribute the alt text is empty; otherwise it is the text between
                // alt=" and the next quote.
                string alt = (altindex == -1) ? "" : footer.Substring(altindex + 5, footer.Substring(altindex + 5).IndexOf('"'));
                // imgName holds the alt text when present, else the content ID itself.
                string imgName = (alt == "")
                    ? footer.Substring(srcindex + 9, quoteIndex - srcindex - 9)
                    : alt;
                // fileUID is reset for each image, so if the lookup below finds no row and throws,
                // the link is written with an empty fileuid instead of the previous image's.
                fileUID = "";
                try {
                    // Maps the content ID to a stored file's uid through the footer attachment
                    // table, limited to rows of the current user.
                    fileUID = LS.DB.ExecuteDataset(
                            "select uid from htblfiles inner join htblfooterattachements on htblfooterattachements.fileid = htblfiles.fileid where htblfooterattachements.contentid = @contentId AND htblfooterattachements.userid = @userId",
                            LS.DB.NewDBParameter("@contentId", footer.Substring(srcindex + 9, quoteIndex - srcindex - 9)),
                            LS.DB.NewDBParameter("@userId", LS.User.Current().UserId)).Rows[0][0]
                        .ToString();
                } catch { }
                // Copies the text up to and including src=", then the download URL and a closing
                // quote; the original cid value and its quote are skipped by moving indexStart
                // past quoteIndex. Example: for <img src="cid:abc" alt="logo"> the content ID is
                // abc, quoteIndex is 17, and the text from index 18, " alt="logo">", is kept by
                // the final append.
                newfooter += footer.Substring(indexStart, (srcindex + 5) - indexStart) + LS.General.PathPrefix() +
                             "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=" + fileUID + "\"";
                indexStart = (quoteIndex + 1);
            }
            // Appends whatever follows the last rewritten reference, or the whole footer when it
            // has no cid images.
            newfooter += footer.Substring(indexStart, footer.Length - indexStart);

            __w.Write("\r\n    <textarea id=\"footertext\" name=\"footertext\" cols=\"110\" rows=\"10\"" +
                    " data-encode=\"1\">");
            // The rewritten footer is HTML-encoded so the markup shows as text inside the textarea
            // rather than being parsed.
            __w.Write(HttpUtility.HtmlEncode(newfooter));
            // footertextEncoded is written empty; only the textarea carries the footer when the
            // page loads.
            __w.Write("</textarea>\r\n    <input type=\"hidden\" id=\"footertextEncoded\" name=\"footer" +
                    "textEncoded\" />\r\n");
        }

        /// <summary>
        /// Creates the subscription form with the popup class, stores it in frmAddSubscription and
        /// hands its inner markup to __RenderfrmAddSubscription.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddSubscription() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // Like the other builders, this branch is never taken because its condition is the
            // constant false.
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmAddSubscription = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            @__ctrl.ID = "frmAddSubscription";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddSubscription));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes an agent picker with two lists, agents of the current agent's teams and all
        /// active agents, each row showing avatar, online dot, name and open ticket count; a hidden
        /// agentid field carries the pick.
        /// </summary>
        private void __RenderfrmAddSubscription(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Lists every distinct active agent linked to a user with userid above 0, ordered by
            // display name; when the action is addsubscription it also leaves out the agent
            // assigned to ticket Request["id"] and agents already subscribed to it.
            var users = LS.DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n" +
                                     "                                                FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid\r\n" +
                                     "                                                WHERE htblusers.userid > 0 AND htblagents.active = 1 " +
                                     (Request["action"] == "addsubscription"
                                         ? "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) " +
                                           "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) "
                                         : "") +
                                     "GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname",
                    LS.DB.NewDBParameter("@p1", Request["id"]));
            // The same list restricted to agents who share at least one team with the current
            // agent, including the current agent, with the same exclusions for addsubscription.
            var teammembers = LS.DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n" +
                                                "                                                FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid INNER JOIN htblagentteam ON htblagents.agentid = htblagentteam.agentid\r\n" +
                                                "                                                WHERE htblusers.userid > 0 AND htblagents.active = 1 AND htblagentteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentid)" +
                                                (Request["action"] == "addsubscription"
                                                    ? "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) " +
                                                      "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) "
                                                    : "") +
                                                "GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname",
                    LS.DB.NewDBParameter("@p1", Request["id"]), LS.DB.NewDBParameter("@agentid", LS.User.Current().AgentId));
            var clonedAgents = LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
            // Online status is judged from the application-wide runningSessions dictionary: an
            // agent counts as online when any stored WebUser has that AgentId.
            var onlineAgents = (Dictionary<string, LS.Models.WebUser>)Application["runningSessions"];

            // The team tab and team list appear only when the team list is shorter than the full
            // list. Example: 3 team members out of 10 agents give both tabs with the team list
            // shown, while 10 of 10 give just the full list.
            if (teammembers.Rows.Count < users.Rows.Count) {
                __w.Write("\r\n    <div style=\"margin-bottom: 4px;margin-top: 4px;border-bottom: 1px solid #C9C9C9;\">\r\n        <div style=\"display: inline-block; vertical-align: bottom;\" id=\"teamagents\" class=\"selectedtab\">\r\n            <div style=\"float: left; margin-left: 4px;\">\r\n                <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                    width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabbackw.png);                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                <a href=\"#\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(LS.Tr.Do("My teams"));
                __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                " +
                        "<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n        </div>\r\n        <div style=\"display: inline-block; vertical-align: bottom;\" id=\"allagents\" class=\"unselectedtab\">\r\n            <div style=\"float: left; margin-left: 4px;\">\r\n                <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                    width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabback.png);\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                <a href=\"#\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(LS.Tr.Do("All agents"));
                __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n            " +
                        "    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n        </div>\r\n    </div>\r\n    <div id=\"agentslist1\">\r\n        <div id=\"usersearch2\">\r\n            <input id=\"usertxt2\" type=\"text\" style=\"margin-left: 3px;\" />\r\n        </div>\r\n        <br/>\r\n        <dl id=\"selectagent2\">\r\n            ");
                // Team member rows are written the same way as the all-agents rows further down.
                foreach (DataRow user in teammembers.Rows) {
                    // Looks up the cached agent record for the row's agentid, or null when the
                    // cache has no entry for it.
                    LS.Models.Helpdesk.Agent curagent = clonedAgents.ContainsKey(int.Parse(user["agentid"].ToString())) ? clonedAgents[int.Parse(user["agentid"].ToString())] : null;
                    bool online = onlineAgents.Values.Any(z => z.AgentId == curagent.AgentID);

                    __w.Write("\r\n                <dd data-aid=\"");
                    __w.Write(HttpUtility.HtmlEncode(user["agentid"]));
                    __w.Write("\" style=\"position: relative;\">\r\n                    <span>\r\n                 " +
                            "       ");
                    // With no stored image the thumbnail is requested by username and domain plus
                    // a version suffix from GetUserImageVersion; otherwise it is requested by
                    // display name.
                    if (user["img"].ToString() == "") {
                        __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(user["username"].ToString()));
                        __w.Write("&domain=");
                        __w.Write(HttpUtility.UrlEncode(user["userdomain"].ToString()));
                        __w.Write("&amp;size=25");
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user["userdomain"].ToString(), user["username"].ToString()));
                        __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
                    } else {
                        __w.Write("\r\n                            <img id=\"userPicture\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(user["dname"].ToString()));
                        __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n     " +
                                "                   ");
                    }

                    // The online dot is drawn only for agents found in the cached agent list.
                    if (curagent != null) {
                        __w.Write("\r\n                            <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/dot_");
                        __w.Write(online ? "green" : "grey");
                        __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                        __w.Write(online ? LS.Tr.Do("Online") : LS.Tr.Do("Offline"));
                        __w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
                    }

                    __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 55px; width: 190px;\">\r\n                        ");
                    __w.Write(HttpUtility.HtmlEncode(user["dname"]));
                    __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
                    // Each row runs its own count of the agent's tickets whose ticketstateid is
                    // not 1.
                    __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", LS.DB.NewDBParameter("@p1", user["agentid"])).ToString());
                    __w.Write("</b>\r\n                    </span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }
            __w.Write("\r\n<div id=\"agentslist2\" ");
            // The full list is hidden at first whenever the team tabs were written, so the team
            // list is what opens by default.
            if (teammembers.Rows.Count < users.Rows.Count) { __w.Write("style=\"display: none;\""); }
            __w.Write(">\r\n    <div id=\"usersearch\">\r\n        <input id=\"usertxt\" type=\"text\" />\r" +
                    "\n    </div>\r\n    <br/>\r\n    <dl id=\"selectagent\">\r\n        ");
            // Writes every agent from the unrestricted query, row by row in the same layout as the
            // team list.
            foreach (DataRow user in users.Rows) {
                LS.Models.Helpdesk.Agent curagent = clonedAgents.ContainsKey(int.Parse(user["agentid"].ToString())) ? clonedAgents[int.Parse(user["agentid"].ToString())] : null;
                bool online = onlineAgents.Values.Any(z => z.AgentId == curagent.AgentID);

                __w.Write("\r\n            <dd data-aid=\"");
                __w.Write(HttpUtility.HtmlEncode(user["agentid"]));
                __w.Write("\" style=\"position: relative;\">\r\n                <span>\r\n                    " +
                        "");
                if (user["img"].ToString() == "") {
                    __w.Write("\r\n                        <img id=\"userPicture\" class=\"avatar\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.UrlEncode(user["username"].ToString()));
                    __w.Write("&domain=");
                    __w.Write(HttpUtility.UrlEncode(user["userdomain"].ToString()));
                    __w.Write("&amp;size=25");
                    __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user["userdomain"].ToString(), user["username"].ToString()));
                    __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                    ");
                } else {
                    __w.Write("\r\n                        <img id=\"userPicture\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.UrlEncode(user["dname"].ToString()));
                    __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r" +
                            "\n                    ");
                }

                if (curagent != null) {
                    __w.Write("\r\n                        <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/dot_");
                    __w.Write(online ? "green" : "grey");
                    __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                    __w.Write(online ? LS.Tr.Do("Online") : LS.Tr.Do("Offline"));
                    __w.Write("\" width=\"9\" height=\"9\"/>\r\n                    ");
                }

                __w.Write("\r\n                </span>\r\n                <span style=\"position: absolute; top: 8px; left: 55px; width: 190px;\">\r\n                    ");
                __w.Write(HttpUtility.HtmlEncode(user["dname"]));
                __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                            ");
                // The same per-row count of tickets whose ticketstateid is not 1 is run again for
                // each row of this list.
                __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", LS.DB.NewDBParameter("@p1", user["agentid"])).ToString());
                __w.Write("</b>\r\n                </span>\r\n            </dd>\r\n        ");
            }
            // agentid is written empty; picking a row is expected to fill it with that row's
            // data-aid value.
            __w.Write("\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
        }

        /// <summary>
        /// Creates the custom follow-up form with the popup class, stores it in
        /// frmAddCustomFollowup and hands its inner markup to __RenderfrmAddCustomFollowup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddCustomFollowup() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmAddCustomFollowup = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            @__ctrl.ID = "frmAddCustomFollowup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddCustomFollowup));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes one row asking for a number of days within which to follow up; the input's digits
        /// and required classes mark it for client-side checks, and followupdate is written empty.
        /// </summary>
        private void __RenderfrmAddCustomFollowup(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
            __w.Write(LS.Tr.Do("Follow up within"));
            __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" class=\"di" +
                    "gits stylish required\" id=\"custfol\" name=\"custfol\" style=\"width: 50px;\" />\r\n      " +
                    "  </td>\r\n        <td>\r\n            <label>\r\n                ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"hidden\" id=\"foll" +
                    "owupdate\" />\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }

        /// <summary>
        /// Creates the add-template form as a multipart post with the popup class, stores it in
        /// addtemplatefrm and registers __Renderaddtemplatefrm to write its contents.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // This branch is likewise never taken, since its condition is the constant false.
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.addtemplatefrm = @__ctrl;
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.ID = "addtemplatefrm";
            ((global::System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));
            return @__ctrl;
        }
    }
}
