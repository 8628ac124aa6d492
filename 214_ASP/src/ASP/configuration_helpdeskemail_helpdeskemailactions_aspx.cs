/*
 * Builds the helpdesk e-mail rule popup. One method writes the markup of a rule form directly to
 * an HtmlTextWriter: a name, a description, a stop-processing flag, a fieldset of conditions and a
 * fieldset of actions. Another creates the editrulefrm HtmlForm, sets how it posts, and hands its
 * inner rendering to a delegate. The rule markup mixes fixed HTML with values read during the
 * render from cached event types, agents and teams, so each request shows what those caches hold
 * at that moment. Each condition and action row is written once, with names and ids ending in 1,
 * and two hidden counters start at 1 to match.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.Linq;
    using LS;
    using LS.Controllers;
    using LS.Data;
    using LS.Models;
    
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        /// <summary>
        /// Writes the add-rule form content in one pass of Write calls. The sequence of calls is
        /// the sequence of the HTML, so moving a call moves its markup and can leave tags
        /// unbalanced. String pieces often stop mid-attribute, such as an open src=", and the next
        /// Write completes them. Any edit must keep each split attribute and each open tag paired
        /// across neighbouring calls.
        /// </summary>
        private void __RenderfrmAddRule(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Writes the name, description and stop-processing rows, then the first condition row.
            // Only the name input and the condition text carry the class required; the description
            // does not. The option values, not their positions, are what the select posts:
            // choosing From E-mail sends 5, not 3, and choosing Like sends 3. The remove link
            // starts hidden and its image src is left open for the path prefix that follows.
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"name\">Name</label></td>\r\n                <td valign=\"top\"><input type=\"text\" id=\"name\" name=\"name\" class=\"required stylish\" style=\"width: 300px;\"/></td" +
                    ">\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"description\">Descripti" +
                    "on</label></td>\r\n                <td valign=\"top\"><textarea rows=\"2\" cols=\"50\" id=\"description\" name=\"descr" +
                    "iption\" class=\"stylish\" style=\"width: 300px;\"></textarea></td>\r\n            </tr>\r\n            <tr>\r\n              " +
                    "  <td></td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n        " +
                    "                    <td><input type=\"checkbox\" id=\"stopdispatching\" name=\"stopdispatching\"/></td>\r\n  " +
                    "                          <td><label for=\"stopdispatching\">Stop processing more rules</label></td>\r\n     " +
                    "                   </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n   " +
                    "     </table>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 7px\">\r\n            <legend>Conditions" +
                    "</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12p" +
                    "x; margin-top: 5px; width: 100%;\" id=\"conditionstable\">\r\n                <tr id=\"conditiontr\">\r\n            " +
                    "        <td class=\"conditiontd\" style=\"position: relative;\">\r\n                        <select class=\"conditi" +
                    "ontype\" name=\"conditiontype1\" id=\"conditiontype1\" style=\"width: 100px; float: left;\">\r\n               " +
                    "             <option value=\"1\">Subject</option>\r\n                            <option value=\"2\">Descript" +
                    "ion</option>\r\n                            \r\n                            \r\n                            <optio" +
                    "n value=\"5\">From E-mail</option>\r\n                            <option value=\"6\">To E-mail</option>\r\n     " +
                    "                   </select>\r\n                        <select class=\"conditioncondition\" name=\"conditionco" +
                    "ndition1\" id=\"conditioncondition1\" style=\"width: 90px; float: left; margin-left: 10px;\">\r\n                 " +
                    "           <option value=\"1\">Equal</option>\r\n                            <option value=\"2\">Not Equal</optio" +
                    "n>\r\n                            <option value=\"3\">Like</option>\r\n                            <option value=\"4\">Not Like" +
                    "</option>\r\n                        </select>\r\n                        <input type=\"text\" class=\"conditiontext r" +
                    "equired\" name=\"conditiontext1\" id=\"conditiontext1\" style=\"margin-left: 10px;width:400px\"/>\r\n               " +
                    "         <a style=\"margin-left: 10px;display: none;\" href=\"#\" class=\"removeCondition btn\" title=\"remove co" +
                    "ndition\"><img src=\"");
            // Completes the src with the prefix returned by LS.General.PathPrefix. If that returns
            // "/app/", the image becomes "/app/images/minus.png". The same prefix pattern repeats
            // for every image below.
            __w.Write(LS.General.PathPrefix());
            // Closes the condition row and adds an error cell whose "Invalid Regex!" span starts
            // with display:none, so the markup alone never shows it. Then opens the add-condition
            // link, whose image src again waits for the prefix.
            __w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                    </td>\r\n        " +
                    "            <td class=\"errorTd\">\r\n                        <span class=\"regexerror\" style=\"display: none; c" +
                    "olor: tomato\">Invalid Regex!</span>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        " +
                    "    <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: " +
                    "-4px;\" href=\"#\" id=\"addCondition\" class=\"btn\" title=\"add condition\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Closes the conditions fieldset and writes the first action row. Action type values
            // run 1 to 9 and are posted as written. The actionaction select is written with no
            // options, since nothing in this method adds any. The task block is hidden by default.
            // It holds a required title, a description and the task type select, whose options
            // come from the loop that follows.
            __w.Write("images/plus.png\" alt=\"add condition\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 5px\">\r\n            <legend>Actions</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; margin-right: 25px; width: 100%;\" id=\"actionstable\">\r\n                <tr id=\"actiontr\">\r\n                    <td class=\"actiontd\" style=\"position: relative;\">\r\n                        <table style=\"width: 100%;\">\r\n                            <tr>\r\n                                <td valign=\"top\" style=\"width: 125px;\">\r\n                                    <select class=\"actiontype\" name=\"actiontype1\" id=\"actiontype1\" style=\"width:320px\">\r\n                                        <option value=\"1\">Set Ticket Type</option>\r\n                                        <option value=\"2\">Set State</option>\r\n                                        <option value=\"3\">Set Priority</option>\r\n                                        <option value=\"4\">Assign to Team</option>\r\n                                        <option value=\"5\">Assign to Agent</option>\r\n                                        <option value=\"6\">Add Event</option>\r\n                                        <option value=\"7\">Set follow up</option>\r\n                                        <option value=\"8\">Set personal</option>\r\n                                        <option value=\"9\">Assign to Agent and subscribe previous Agent</option>\r\n                                    </select>\r\n                                </td>\r\n                                <td valign=\"top\">\r\n                                    <select class=\"actionaction\" name=\"actionaction1\" id=\"actionaction1\" style=\"float: left; margin-left: 10px;\"></select>\r\n                                    <div class=\"taskconstruction dynBlock\" style=\"display: none; margin-left: 10px; margin-top: -5px;\">\r\n                                        <table style=\"width: 100%\">\r\n                                            <tr>\r\n                                                <td style=\"width: 105px;\"><label><strong>Title</strong></label></td>\r\n                                                <td>\r\n                                                    <input type=\"text\" class=\"tasktitle required stylish\" id=\"tasktitle1\" name=\"tasktitle1\" style=\"width: 250px;\"/>\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td valign=\"top\" style=\"width: 105px;\"><label><strong>Description</strong></label></td>\r\n                                                <td>\r\n                                                    <textarea cols=\"24\" rows=\"5\" class=\"taskdescription stylish\" id=\"taskdescription1\" name=\"taskdescription1\" style=\"width: 250px\"></textarea>\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td style=\"white-space: nowrap;width: 105px;\"><label><strong>Type</strong></label></td>\r\n                                                <td>\r\n                                                    <select class=\"tasktypeselect stylish\" id=\"tasktypeselect1\" name=\"tasktypeselect1\" style=\"width: 250px\">\r\n                                                         ");
            // Adds one option per cached event type, reading the Values of the cloned cache in
            // their enumeration order with no sorting step. An empty cache leaves the task type
            // select with no options, so no type can be chosen.
            foreach (LS.Models.Helpdesk.EventType s in LS.Controllers.Helpdesk.EventTypeController.GetClonedCachedEventTypes().Values) {
                __w.Write("\r\n                                                            <option value=\"");
                // The option value is the event type id, run through HtmlEncode like the other
                // data values here. A quote or angle bracket in the data is written as an entity
                // instead of ending the attribute or tag.
                __w.Write(System.Web.HttpUtility.HtmlEncode(s.EventTypeID));
                __w.Write("\" style=\"color: ");
                // The color lands inside style="color: ...;". HTML encoding keeps it inside the
                // attribute, but the browser still reads the decoded text as a CSS value.
                __w.Write(System.Web.HttpUtility.HtmlEncode(s.Color));
                __w.Write(";\">");
                // Uses the event type name, HTML-encoded, as the visible option text.
                __w.Write(System.Web.HttpUtility.HtmlEncode(s.Name));
                __w.Write("</option>    \r\n                                                        ");
            }
            // Closes the type select and writes the rest of the task block. It has an All day
            // checkbox, a Visible to all agents checkbox, Duration with a default of 15 minutes
            // and Minimum delay with a default of 60 minutes. Both numbers carry the number and
            // required classes. Then it opens the agent picker's available-agents table up to its
            // header cell.
            __w.Write("\r\n                                                    </select>\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td style=\"white-space: nowrap;width: 105px;\"><label for=\"allday1\"><strong>All day</strong></label></td>\r\n                                                <td style=\"white-space: nowrap;\">\r\n                                                    <input type=\"checkbox\" class=\"allday\" id=\"allday1\" name=\"allday1\"/>\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td style=\"white-space: nowrap;width: 105px;\"><label for=\"showtoteam1\"><strong>Visible to all agents</strong></label></td>\r\n                                                <td style=\"white-space: nowrap;\">\r\n                                                    <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteam1\" name=\"showtoteam1\"/>\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td style=\"white-space: nowrap;width: 105px;\"><label><strong>Duration</strong></label></td>\r\n                                                <td style=\"white-space: nowrap;\">\r\n                                                    <input type=\"text\" class=\"taskrequired number required stylish\" id=\"taskrequired1\" name=\"taskrequired1\" style=\"width: 60px;\" value=\"15\"/>&nbsp;minutes\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td style=\"white-space: nowrap;width: 105px;\"><label><strong>Minimum delay</strong></label></td>\r\n                                                <td style=\"white-space: nowrap;\">\r\n                                                    <input type=\"text\" class=\"taskdelay number required stylish\" id=\"taskdelay1\" name=\"taskdelay1\" style=\"width: 60px;\" value=\"60\"/>&nbsp;minutes\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr style=\"white-space: nowrap;width: 105px;\">\r\n                                                <td style=\"vertical-align: top\"><label style=\"margin-top: 30px; display: inline-block\"><strong>Agents</strong></label></td>\r\n                                                <td>\r\n                                                    <div class=\"agents tableMultiselect-container\">\r\n                                                      <div class=\"tableMultiselect-wrapper\">\r\n                                                        <div id=\"allAgents\" class=\"tableMultiselect-scroll\">\r\n                                                          <table class=\"selectable tableMultiselect\">\r\n                                                            <thead>\r\n                                                              <tr>\r\n                                                                <th>");
            // Header text comes from LS.Tr.Do. Every translated label in this method uses the same
            // encoding argument and an empty argument array.
            __w.Write(LS.Tr.Do("Agent", (LS.Tr.TranslationEncoding)1, new object[0]));
            // Closes the header and opens the body that receives one row per listed agent.
            __w.Write("</th>\r\n                                                                </tr>\r\n                                                              </thead>\r\n                                                            <tbody>\r\n                                                              ");
            // Builds the agent list from the cloned agent cache. Where keeps only some pairs, then
            // ToDictionary rebuilds a dictionary with the same keys and values, and the loop reads
            // its Values. ToDictionary throws ArgumentException if a key appears twice in the
            // filtered pairs. There is no ordering step.
            foreach (LS.Models.Helpdesk.Agent ah in System.Linq.Enumerable.ToDictionary<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>, int, LS.Models.Helpdesk.Agent>(System.Linq.Enumerable.Where<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>>(System.Linq.Enumerable.AsEnumerable<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>>(LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents()), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>, bool>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent> agent) => {
                // An agent is listed only when Active is true and its Client.ClientID is not -1.
                // For example, an active agent whose client id is 7 is listed. An inactive agent
                // is skipped, and so is an active one whose client id is -1.
                return (agent.Value.Active && !(agent.Value.Client.ClientID == -1));
            })))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>, int>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent> agent) => {
                // Keeps the cache's key as the dictionary key, so the rebuilt dictionary is keyed
                // like the cache.
                return agent.Key;
            }))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent>, LS.Models.Helpdesk.Agent>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Agent> agent) => {
                // Keeps the agent object itself as the value, with nothing copied or transformed
                // here.
                return agent.Value;
            })))).Values) {
                // Each listed agent becomes one row of the available table.
                __w.Write("\r\n                                                                    <tr data-id=\"");
                // data-id stores the agent id on the row, the only link in the markup between a
                // row and its agent, since the visible cell holds just a name.
                __w.Write(ah.AgentID);
                __w.Write("\">\r\n                                                                        <td class=\"name\">");
                // Shows the name of the agent's client, HTML-encoded, rather than a field of the
                // agent itself.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ah.Client.Name));
                __w.Write("</td>\r\n                                                                    </tr>\r\n                                                                ");
            }
            // Closes the available-agents table and starts the swap image between the available
            // and selected lists.
            __w.Write("\r\n                                                              </tbody>\r\n                                                            </table>\r\n                                                          </div>\r\n                                                        </div>\r\n                                                      <img src=\"");
            // Prefixes the swap image path the same way as the other images.
            __w.Write(LS.General.PathPrefix());
            // Opens the selected-agents side, starting with its title paragraph.
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                      <div class=\"tableMultiselect-wrapper\">\r\n                                                        <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                                                          ");
            // Translated title shown above the agents already picked.
            __w.Write(LS.Tr.Do("Selected", (LS.Tr.TranslationEncoding)1, new object[0]));
            // Opens the selected-agents table and its header. There are two columns: the name and
            // an allow-edit column.
            __w.Write("\r\n                                                         </p>\r\n                                                        <div class=\"tableMultiselect-scroll\">\r\n                                                          <table class=\"selecteds tableMultiselect\">\r\n                                                            <thead>\r\n                                                              <tr>\r\n                                                                <th>");
            // Header for the name column of picked agents.
            __w.Write(LS.Tr.Do("Name", (LS.Tr.TranslationEncoding)1, new object[0]));
            __w.Write("</th>\r\n                                                                <th>");
            // Header for the column that marks whether a picked agent may edit.
            __w.Write(LS.Tr.Do("Allow Edit", (LS.Tr.TranslationEncoding)1, new object[0]));
            // The selected table's body is written empty. The hidden input agentsHdn, named
            // agents1, is also written with no value, so a form posted without changes sends it
            // empty. Then the team picker opens with its own available table.
            __w.Write("</th>\r\n                                                                </tr>\r\n                                                              </thead>\r\n                                                            <tbody>\r\n                                                              </tbody>\r\n                                                            </table>\r\n                                                         </div>\r\n                                                        </div>\r\n                                                      <input type=\"hidden\" class=\"agentsHdn\" name=\"agents1\"/>\r\n                                                      </div>\r\n                                                    \r\n\r\n                                                    <div class=\"teams tableMultiselect-container\" style=\"margin-top: 10px;\">\r\n                                                      <div class=\"tableMultiselect-wrapper\" style=\"vertical-align: top\">\r\n                                                        <div class=\"tableMultiselect-scroll\">\r\n                                                          <table class=\"selectable tableMultiselect\">\r\n                                                            <thead>\r\n                                                              <tr>\r\n                                                                <th>");
            // Translated header of the available-teams column.
            __w.Write(LS.Tr.Do("Team", (LS.Tr.TranslationEncoding)1, new object[0]));
            // Opens the body that receives one row per team.
            __w.Write("</th>\r\n                                                                </tr>\r\n                                                              </thead>\r\n                                                            <tbody>\r\n                                                              ");
            // Sorts the cloned team cache by team Name with OrderBy, so teams named Support and
            // Billing come out with Billing first. It then copies the sorted pairs into a
            // dictionary with the same keys and values and reads its Values. Unlike the agent
            // list, no team is filtered out.
            foreach (LS.Models.Helpdesk.Team aj in System.Linq.Enumerable.ToDictionary<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>, int, LS.Models.Helpdesk.Team>(((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>>)(System.Linq.Enumerable.OrderBy<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>, string>(((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>>)(LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams())), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>, string>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team> team) => {
                // The sort key is the Name property, compared by the default string comparer,
                // which follows the current culture.
                return team.Value.Name;
            })))))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>, int>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team> team) => {
                // Keeps the cache's key as the dictionary key.
                return team.Key;
            }))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team>, LS.Models.Helpdesk.Team>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.Team> team) => {
                // Keeps the team object itself as the value.
                return team.Value;
            })))).Values) {
                // Each team becomes one row of the available-teams table.
                __w.Write("\r\n                                                                    <tr data-id=\"");
                // data-id carries the team id so a row can be matched to its team.
                __w.Write(aj.TeamID);
                // Opens the name cell, whose text color is set inline from the team.
                __w.Write("\">\r\n                                                                        <td style=\"color: ");
                // Team color, HTML-encoded, placed in the cell's style attribute as a CSS color
                // value.
                __w.Write(System.Web.HttpUtility.HtmlEncode(aj.Color));
                // Closes the style attribute and gives the cell the same name class as the agent
                // rows.
                __w.Write("\" class=\"name\">");
                // The visible text is GetNameTranslation called with a null language. The sort
                // above used Name, so when translations differ from Name the listed order need not
                // be alphabetical in the shown text.
                __w.Write(System.Web.HttpUtility.HtmlEncode(aj.GetNameTranslation(default(System.Nullable<LS.Enums.Language>))));
                // Closes the team row before the next iteration.
                __w.Write("</td>\r\n                                                                    </tr>\r\n                                                                 ");
            }
            // Closes the available-teams table and starts the swap image for the team picker.
            __w.Write("\r\n                                                              </tbody>\r\n                                                            </table>\r\n                                                          </div>\r\n                                                        </div>\r\n                                                      <img src=\"");
            // Prefixes the team picker's swap image path.
            __w.Write(LS.General.PathPrefix());
            // Opens the selected-teams table header, with a team column and an allow-edit column.
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                      <div class=\"tableMultiselect-wrapper\">\r\n                                                        <div class=\"tableMultiselect-scroll\">\r\n                                                          <table class=\"selecteds tableMultiselect\">\r\n                                                            <thead>\r\n                                                              <tr>\r\n                                                                <th>");
            // Header of the picked-team column.
            __w.Write(LS.Tr.Do("Team", (LS.Tr.TranslationEncoding)1, new object[0]));
            __w.Write("</th>\r\n                                                                <th>");
            // Header of the allow-edit column for picked teams.
            __w.Write(LS.Tr.Do("Allow Edit", (LS.Tr.TranslationEncoding)1, new object[0]));
            // Closes the empty selected-teams body and writes the hidden teamsHdn input named
            // teams1 with no value. Then the task block ends. The follow-up block starts hidden
            // and has two radios sharing the name followuptype1: value 0, Simply flagged, checked
            // by default, and value 1, Delayed. A disabled day field defaults to 15, and browsers
            // do not submit disabled fields. The row ends with the remove-action link.
            __w.Write("</th>\r\n                                                                </tr>\r\n                                                              </thead>\r\n                                                                <tbody>\r\n                                                              </tbody>\r\n                                                            </table>\r\n                                                         </div>\r\n                                                        </div>\r\n                                                      <input type=\"hidden\" class=\"teamsHdn\" name=\"teams1\"/>\r\n                                                      </div>\r\n                                                </td>\r\n                                            </tr>\r\n                                            \r\n                                        </table>\r\n                                    </div>\r\n                                    <div class=\"followupconstruction dynBlock\" style=\"display: none; margin-left: 10px; float: left; margin-top: 1px;\">\r\n                                        <table>\r\n                                            <tr>\r\n                                                <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype1\" id=\"followuptypex1\" checked=\"checked\" value=\"0\"/></td>\r\n                                                <td><label class=\"followuptypexlabel\" for=\"followuptypex1\">Simply flagged</label></td>\r\n                                                <td>&nbsp;</td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input class=\"followuptypey\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype1\" id=\"followuptypey1\" value=\"1\"/></td>\r\n                                                <td><label class=\"followuptypeylabel\" for=\"followuptypey1\">Delayed</label></td>\r\n                                                <td>\r\n                                                    <input disabled=\"disabled\" class=\"number followupdays\" id=\"followupdays1\" name=\"followupdays1\" style=\"width: 50px;\" value=\"15\"/>\r\n                                                    <span>days</span>\r\n                                                </td>\r\n                                            </tr>\r\n                                        </table>\r\n                                    </div>\r\n                                </td>\r\n                                <td valign=\"top\">\r\n                                    <a href=\"#\" style=\"float: right;\" class=\"removeAction btn\" title=\"remove action\"><img src=\"");
            // Prefixes the remove-action image path.
            __w.Write(LS.General.PathPrefix());
            // Closes the action row and table, then opens the add-action link.
            __w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addAction\" class=\"btn\" title=\"add action\"><img src=\"");
            // Prefixes the add-action image path.
            __w.Write(LS.General.PathPrefix());
            // Ends the actions fieldset. nrofconditions and nrofactions both start at 1, matching
            // the single condition row and single action row written above. They are text inputs
            // hidden with display:none, and such inputs are still submitted with the form.
            __w.Write("images/plus.png\" alt=\"add action\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <input id=\"nrofconditions\" name=\"nrofconditions\" value=\"1\" style=\"display: none;\"/>\r\n        <input id=\"nrofactions\" name=\"nrofactions\" value=\"1\" style=\"display: none;\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the editrulefrm HtmlForm, stores it in the page field, sets its id, method,
        /// encoding and attributes, and attaches its content renderer. DebuggerNonUserCode marks it
        /// as non-user code, so debuggers set to Just My Code step over it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControleditrulefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                // The form is created with the parameterless HtmlForm constructor.
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The field is set before configuration so page code using editrulefrm refers to this
            // same instance.
            this.editrulefrm = @__ctrl;
            // Server-side id of the form; client-side ids of controls inside it are derived from
            // naming containers, not from this string alone.
            @__ctrl.ID = "editrulefrm";
            // The form submits by POST, so its fields travel in the request body rather than the
            // query string.
            @__ctrl.Method = "post";
            // multipart/form-data sends each field as a separate part, the encoding browsers need
            // in order to upload file inputs.
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "min-width: 800px;");
            // When the form renders, ASP.NET calls __Rendereditrulefrm with the writer and this
            // form in place of rendering child controls. The form still writes its own opening and
            // closing form tags around that output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditrulefrm));
            // Returns the configured form so the caller can place it in the page's control tree.
            return @__ctrl;
        }
    }
}
