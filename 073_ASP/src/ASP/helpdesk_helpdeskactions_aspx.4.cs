/*
 * Renders the markup of several popup forms for a helpdesk actions page, writing HTML straight to
 * an HtmlTextWriter. Each __BuildControl method creates a post HtmlForm with multipart encoding
 * and the frmConfigPopup class, and hands its body to a matching __Render method through a render
 * delegate. The agent-selection renderer runs two agent queries, compares their row counts to
 * decide whether to show "My teams" and "All agents" tabs, and marks each agent online or offline
 * from a session dictionary kept in application state. The other renderers build a first-visit
 * email and language form and a ticket-number prompt, reading the current user and cached
 * languages.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Data;
    using System.Collections.Generic;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.Controllers;
    using LS.Models;
    using LS.Controllers.Helpdesk;
    using LS.Helpers;
    using LS.Enums;
    using LS.Controllers.Settings;
    using LS.Models.Helpdesk;
    using LS.Classes;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        /// <summary>
        /// Writes the agent picker: an optional team-limited list, a full agent list, a table of
        /// three subscription types and two hidden inputs. Both lists use the same row markup,
        /// which has an avatar, an optional online dot, the agent's name and a count of that
        /// agent's tickets. The team list and its tabs appear only when the team query returns
        /// fewer rows than the full query.
        /// </summary>
        private void __RenderfrmSelectSubscriber(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Picks the filter for the first query. A user with ManageTeamSupport keeps only the
            // userid > 0 test, so the first query then covers the same rows as the full query. Any
            // other user is limited to active agents who share at least one team with the current
            // agent, found through htblagentteam and the @aid parameter.
            string str = ((LS.User.Current().IsInRole(LS.Enums.Permission.ManageTeamSupport)) ? "WHERE htblusers.userid > 0 " : "INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN\r\n                                                                                  (SELECT DISTINCT teamid\r\n                                                                                    FROM          htblagentteam AS htblagentteam_1\r\n                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ");
            // DISTINCT plus GROUP BY collapse the LEFT OUTER JOIN on htblticket to one row per
            // agent. Without them an agent with five tickets would appear five times. The @aid
            // parameter is always passed, even when the chosen filter does not use it.
            DataTable myDataTable = LS.DB.ExecuteDataset("SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid " + str + " AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@aid", LS.User.Current().AgentId)
                    });
            // The full list of active agents, with the same columns and ordering as the first
            // query but no team filter and no parameters.
            DataTable datatable = LS.DB.ExecuteDataset("SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC", new System.Data.IDbDataParameter[] {
                    });
            // Cached agents keyed by agent id. A row's agent is looked up here only to decide
            // whether a status dot is drawn and to match it against running sessions.
            System.Collections.Generic.Dictionary<int, LS.Models.Helpdesk.Agent> agents = LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
            // Sessions held in application state. Only their AgentId values are read below, to
            // decide online status.
            System.Collections.Generic.Dictionary<string, LS.Models.WebUser> runningSessions = (System.Collections.Generic.Dictionary<string, LS.Models.WebUser>)this.Application["runningSessions"];
            // The team section appears only when the current user sees fewer agents than exist.
            // For example, 3 team agents against 10 active agents shows the tabs and the team
            // list. With ManageTeamSupport both counts match, so this block is skipped and only
            // the full list is written.
            if ((myDataTable.Rows.Count < datatable.Rows.Count)) {
                // The myteamstab tab starts with the selected class and allagentstab with the
                // unselected class. This matches the full list being hidden by default in this
                // case.
                __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\" style=\"margin-left: 6px; position: relative; height: 30px;\">\r\n                <div id=\"menuheader\">\r\n                    <div>\r\n                        <div id=\"selectserverd\" style=\"float: left;\">\r\n                            <div style=\"width: 2px; float: left;\">\r\n                            </div>\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"myteamstab\" class=\"selectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                                        width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabbackw.png);\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                     border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\">");
                __w.Write(LS.Tr.Do("My teams", LS.Tr.TranslationEncoding.Mixed, new object[0]));
                __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                            </div>\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"allagentstab\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                                        width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabback.png);\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\">");
                __w.Write(LS.Tr.Do("All agents", LS.Tr.TranslationEncoding.Mixed, new object[0]));
                __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                // The team list uses the ids usertxt2 and selectsub2, so its search box and list
                // stay apart from usertxt and selectsub in the full list below.
                __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"clearall\">\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br />\r\n\r\n    <div id=\"myteamsselect\">\r\n        <div id=\"usersearch2\">\r\n            <input id=\"usertxt2\" type=\"text\"/>\r\n        </div>\r\n        <dl id=\"selectsub2\">\r\n            ");
                foreach (System.Data.DataRow dataRow in myDataTable.Rows) {
                    // The agentid column is parsed as an int for both the lookup and the index. An
                    // agent missing from the cache gives null, and null turns off both the online
                    // check and the status dot.
                    LS.Models.Helpdesk.Agent curagent = (agents.ContainsKey(int.Parse(dataRow["agentid"].ToString())) ? agents[int.Parse(dataRow["agentid"].ToString())] : null);
                    // An agent counts as online when any running session has the same AgentId.
                    // This scans every session for every row, so the work grows with rows times
                    // sessions.
                    bool isOnline = curagent != null && runningSessions.Values.Any(z => z.AgentId == curagent.AgentID);
                    __w.Write("\r\n                <dd data-aid=\"");
                    // data-aid carries the agent id on each entry, HTML-encoded. It is the value
                    // that identifies which agent a row stands for.
                    __w.Write(HttpUtility.HtmlEncode(dataRow["agentid"]));
                    __w.Write("\" style=\"position: relative;\">\r\n                     <span>\r\n                        ");
                    // With an empty img column, the avatar is requested from Thumbnail.aspx by
                    // URL-encoded username and domain at size 25, followed by the suffix that
                    // GetUserImageVersion returns. Otherwise it is requested by the dname value.
                    if ((dataRow["img"].ToString() == "")) {
                        __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(dataRow["username"].ToString()));
                        __w.Write("&domain=");
                        __w.Write(HttpUtility.UrlEncode(dataRow["userdomain"].ToString()));
                        __w.Write("&amp;size=25");
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dataRow["userdomain"].ToString(), dataRow["username"].ToString()));
                        __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
                    }
                    else {
                        __w.Write("\r\n                            <img id=\"userPicture\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(dataRow["dname"].ToString()));
                        __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n                        ");
                    }
                    // The dot image name is built from the online flag, giving dot_green.png or
                    // dot_grey.png. The tooltip is the translated "Online" or "Offline" to match.
                    if ((curagent != null)) {
                        __w.Write("\r\n                            <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/dot_");
                        __w.Write(isOnline ? "green" : "grey");
                        __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                        __w.Write(isOnline ? LS.Tr.Do("Online", LS.Tr.TranslationEncoding.Mixed, new object[0]) : LS.Tr.Do("Offline", LS.Tr.TranslationEncoding.Mixed, new object[0]));
                        __w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
                    }
                    __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 70px; width: 175px;\">\r\n                        ");
                    // The display name is HTML-encoded before output.
                    __w.Write(HttpUtility.HtmlEncode(dataRow["name"]));
                    __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
                    // One scalar query per listed agent counts that agent's tickets whose
                    // ticketstateid is not 1. Ten agents in the list means ten extra database
                    // round trips. The result is written as text through ToString.
                    __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@p1", dataRow["agentid"])
                    }).ToString());
                    __w.Write("</b>\r\n                    </span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }
            __w.Write("\r\n<div id=\"allagentsselect\" style=\"");
            // The full list is hidden only when the user lacks ManageTeamSupport and the team list
            // is shorter. For example, 3 of 10 agents gives display: none, while a team that
            // covers all 10 agents leaves the full list visible with no tabs.
            if ((!LS.User.Current().IsInRole(LS.Enums.Permission.ManageTeamSupport) && (myDataTable.Rows.Count < datatable.Rows.Count))) {
                __w.Write("display: none;");
            }
            __w.Write("\">\r\n    <div id=\"usersearch\">\r\n        <input id=\"usertxt\" type=\"text\"/>\r\n    </div>\r\n    <dl id=\"selectsub\">\r\n        ");
            // Repeats the team-list row markup for every active agent. Only the container ids
            // differ: allagentsselect, usertxt and selectsub.
            foreach (System.Data.DataRow dataRow in datatable.Rows) {
                LS.Models.Helpdesk.Agent curagent = (agents.ContainsKey(int.Parse(dataRow["agentid"].ToString())) ? agents[int.Parse(dataRow["agentid"].ToString())] : null);
                bool isOnline = curagent != null && runningSessions.Values.Any(z => z.AgentId == curagent.AgentID);
                __w.Write("\r\n            <dd data-aid=\"");
                __w.Write(HttpUtility.HtmlEncode(dataRow["agentid"]));
                __w.Write("\" style=\"position: relative;\">\r\n                <span>\r\n                    ");
                if ((dataRow["img"].ToString() == "")) {
                    __w.Write("\r\n                        <img id=\"userPicture\" class=\"avatar\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.UrlEncode(dataRow["username"].ToString()));
                    __w.Write("&domain=");
                    __w.Write(HttpUtility.UrlEncode(dataRow["userdomain"].ToString()));
                    __w.Write("&amp;size=25");
                    __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dataRow["userdomain"].ToString(), dataRow["username"].ToString()));
                    __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                    ");
                }
                else {
                    __w.Write("\r\n                        <img id=\"userPicture\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.UrlEncode(dataRow["dname"].ToString()));
                    __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n                    ");
                }
                if ((curagent != null)) {
                    __w.Write("\r\n                        <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/dot_");
                    __w.Write(isOnline ? "green" : "grey");
                    __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                    __w.Write(isOnline ? LS.Tr.Do("Online", LS.Tr.TranslationEncoding.Mixed, new object[0]) : LS.Tr.Do("Offline", LS.Tr.TranslationEncoding.Mixed, new object[0]));
                    __w.Write("\" width=\"9\" height=\"9\"/>\r\n                    ");
                }
                __w.Write("\r\n                </span>\r\n                <span style=\"position: absolute; top: 8px; left: 70px; width: 175px;\">\r\n                    ");
                __w.Write(HttpUtility.HtmlEncode(dataRow["name"]));
                __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                            ");
                // Same per-agent open-ticket count as in the team list, so the full list adds one
                // query per active agent.
                __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", new System.Data.IDbDataParameter[] {
                    LS.DB.NewDBParameter("@p1", dataRow["agentid"])
                }).ToString());
                __w.Write("</b>\r\n                </span>\r\n            </dd>\r\n        ");
            }
            // Each subscription option cell has the subscriptionitempop class and a data-type of
            // 1, 2 or 3: secondary agent, limited to internal notes, or view only. Only the first
            // option is styled with the highlighted background.
            __w.Write("\r\n    </dl>   \r\n</div>\r\n<div style=\"margin-top: 7px; margin-bottom: 3px; float: left;\">\r\n    <table style=\"white-space: nowrap; margin-left: 25px; background-color: var(--surface-overlay);\">\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\" data-type=\"1\" class=\"subscriptionitempop\" style=\"color: var(--global-white-100); background-color: #39f;\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\" style=\"color: var(--text-primary);\" data-type=\"2\" class=\"subscriptionitempop\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\" style=\"color: var(--text-primary);\" data-type=\"3\" class=\"subscriptionitempop\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            // The hidden agentid starts empty and subscr starts at 1, the data-type of the
            // highlighted secondary-agent option. These are the fields that a posted form would
            // carry for the chosen agent and subscription type.
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"1\" />\r\n");
        }
        
        /// <summary>
        /// Creates the email and language form. The new form is stored in the submitemailfrm field
        /// before its properties are set, so the page holds the same instance that the render
        /// delegate fills.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlsubmitemailfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Keeps a page-level reference so other page code can reach this form through the
            // submitemailfrm field.
            this.submitemailfrm = @__ctrl;
            @__ctrl.ID = "submitemailfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Multipart encoding is set along with post, the same pairing every form builder here
            // uses.
            @__ctrl.Enctype = "multipart/form-data";
            // With a render method delegate the form writes its body through
            // __Rendersubmitemailfrm rather than rendering child controls, so all of its content
            // is the markup written there.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendersubmitemailfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a welcome line with the current user's display name, an email input marked with
        /// the email and required classes, and a language drop-down built from the cached language
        /// list.
        /// </summary>
        private void __Rendersubmitemailfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td colspan=\"3\">\r\n            <span>\r\n                ");
            __w.Write(LS.Tr.Do("Welcome", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\r\n                ");
            // Written as is, with no encoding, unlike the agent names in the picker.
            __w.Write(LS.User.Current().Displayname);
            __w.Write(".</span><br />\r\n            <span>\r\n                ");
            __w.Write(LS.Tr.Do("Before you can proceed we need to know a few things of you", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write(".</span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td colspan=\"3\">\r\n            <div class=\"lijntje\" style=\"margin: 10px 0\">\r\n            </div>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td style=\"padding-right: 50px;\">\r\n            <span>\r\n                ");
            __w.Write(LS.Tr.Do("Email", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("</span>\r\n        </td>\r\n        <td colspan=\"2\">\r\n            <input id=\"email\" name=\"email\" class=\"email required\" type=\"text\" style=\"width: 300px;\"\r\n                autocomplete=\"off\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n        </td>\r\n    </tr>\r\n    <tr>       \r\n        <td>\r\n            ");
            __w.Write(LS.Tr.Do("Language", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write("\r\n        </td>\r\n        <td>\r\n            <select id=\"language\" name=\"language\">                \r\n                ");
            // The default language is fetched once before the loop. Each option's Code is compared
            // to its Code.
            LS.Models.LanguageModel defaultLanguage = LS.Controllers.TranslationController.GetDefaultLanguage();
            // Reads the cached language dictionary and keeps only enabled entries. If no language
            // is enabled, the select is written with no options.
            foreach (KeyValuePair<int, LS.Models.LanguageModel> item in ((System.Collections.Generic.Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
            {
                __w.Write("\r\n                <option value=\"");
                // The option value is the language Id, while the selected mark below is decided by
                // Code. For example, a language with Id 3 and the same Code as the default is
                // written as value 3 and selected.
                __w.Write(item.Value.Id);
                __w.Write("\" ");
                // Only the language whose Code equals the default's gets selected; if none
                // matches, the browser shows the first option.
                if (item.Value.Code == defaultLanguage.Code)
                {
                    __w.Write("selected=\"selected\"\r\n                    ");
                }
                __w.Write(">\r\n                    ");
                __w.Write(item.Value.Name);
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        /// <summary>
        /// Builds the ticket-number form. Unlike the other builders it sets no ID and stores the
        /// form in no field, so it can be reached only through the control it returns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // The form's body comes solely from __Render__control2 through this delegate.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a labelled text input named ticknr with the required class, asking for a ticket
        /// number.
        /// </summary>
        private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label for=\"ticknr\">\r\n                ");
            __w.Write(LS.Tr.Do("Ticket number", LS.Tr.TranslationEncoding.Mixed, new object[0]));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" class=\"required\" id=\"ticknr\" name=\"ticknr\" />\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        /// <summary>
        /// Builds the template-selection form with the same post, multipart and popup class
        /// settings, plus a fixed 550px width set through the style attribute. It is stored in
        /// selecttemplatefrm, and its body comes from __Renderselecttemplatefrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlselecttemplatefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.selecttemplatefrm = @__ctrl;
            @__ctrl.ID = "selecttemplatefrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 550px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselecttemplatefrm));
            return @__ctrl;
        }
    }
}
