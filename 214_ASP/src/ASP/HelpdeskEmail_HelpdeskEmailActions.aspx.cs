/*
 * Renders the HTML edit form for one helpdesk e-mail rule, chosen by the "id" request value. The
 * form holds the rule's name, its description, a stop-processing checkbox, one numbered row per
 * stored condition and one numbered row per stored action. The rule, its conditions and a union of
 * task and plain actions come from the database, while cached event types, filtered agents and
 * teams fill the option lists. Every numbered field carries a 1-based suffix, and two hidden
 * inputs at the end carry the condition and action counts, so a postback can read fields 1 to n
 * for each kind. A hidden action row with "dummy" names comes before the numbered rows, and each
 * task action runs two extra queries to split agents and teams into unselected and selected lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, IHttpHandler
    {
        /// <summary>
        /// Writes the whole rule editor straight into the writer in one pass, with no controls. The
        /// order is fixed: the rule header table, the conditions fieldset, the actions fieldset
        /// with its template row and then the stored rows, and last the two hidden count inputs.
        /// Each numbered field name depends on the loop index, so the order in which rows come back
        /// from the queries decides which suffix a stored condition or action gets on this render.
        /// </summary>
        private void __Rendereditrulefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        ");
            // The rule id from the request goes in only as a bound parameter and is never
            // concatenated into the SQL text. Rows[0] assumes exactly one rule matches. If the id
            // matches no row, the indexer throws before any markup is written, and if several rows
            // match, only the first one is shown.
            DataRow rule = LS.DB.ExecuteDataset("SELECT name, description, stopdispatching FROM htblspecialrules WHERE ruleid=@p1", LS.DB.NewDBParameter("@p1", Request["id"])).Rows[0];
            // There is no ORDER BY, so conditions appear in the order the database returns them.
            // Their numbering (conditiontype1, conditiontype2, and so on) is assigned afresh on
            // each render and is not a stored key.
            DataTable conditions = LS.DB.ExecuteDataset("SELECT type, condition, text FROM htblspecialrulesconditions WHERE ruleid=@p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            //Fetch actions
            DataTable actions = LS.DB.ExecuteDataset(
                                                    @"SELECT 6 as type, typeid as eventtypeid, NULL as typeid, taskid, minutesdelay, minutesrequired, title, description, allday, showtoteam FROM htblspecialrulestasks
                                                    WHERE ruleid=@ruleid
                                                    union
                                                    SELECT type, null, typeid, NULL, NULL, NULL, NULL, NULL, NULL, NULL FROM htblspecialrulesactions WHERE ruleid= @ruleid", LS.DB.NewDBParameter("@ruleid", Request["id"]));

            // Event types fill the task type dropdown of the template row and of every stored
            // action row. Agents are limited to active ones whose client ID is not -1. Teams are
            // sorted by name before they go into the dictionary that the team lists enumerate. All
            // three collections are built once and reused for every action row, so the loop below
            // adds no cache lookups per row.
            Dictionary<int, EventType> eventTypes = EventTypeController.GetClonedCachedEventTypes();
            Dictionary<int, Agent> agents = AgentController.GetClonedCachedAgents().AsEnumerable().Where(agent => agent.Value.Active && agent.Value.Client.ClientID != -1).ToDictionary(agent => agent.Key, agent => agent.Value);
            Dictionary<int, Team> teams = TeamController.GetClonedCachedTeams().OrderBy(team => team.Value.Name).ToDictionary(team => team.Key, team => team.Value);

            // Every value taken from the database is passed through HtmlEncode before it goes into
            // an attribute or element body, so quotes and angle brackets in a rule name cannot end
            // the value attribute early.
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"name\">Name:</label></td>\r\n                <td valign=\"top\"><input type=\"text\" id=\"name\" name=\"name\" class=\"required\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rule["name"]));
            __w.Write("\" style=\"width: 304px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"description\">Description:</label></td>\r\n                <td valign=\"top\"><textarea rows=\"2\" cols=\"50\" id=\"description\" name=\"description\" style=\"width: 304px;\">");
            __w.Write(HttpUtility.HtmlEncode(rule["description"]));
            __w.Write("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td></td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"stopdispatching\" name=\"stopdispatching\" ");
            // The cast needs stopdispatching to hold a real boolean. A DBNull in this column would
            // make the cast throw instead of rendering the checkbox unchecked.
            if ((bool)rule["stopdispatching"])
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                            <td><label for=\"stopdispatching\">Stop processing more rules</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 7px\">\r\n            <legend>Conditions</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; width: 100%;\" id=\"conditionstable\">\r\n                ");
            // Writes one condition row per stored condition. With zero conditions no row is
            // written, so no element gets the "conditiontr" id and the conditions table stays
            // empty apart from its wrapper.
            for (int i = 0; i < conditions.Rows.Count; i++)
            {
                __w.Write("\r\n                    <tr ");
                // Only the first condition row gets the "conditiontr" id. The same i == 0 test
                // further down hides that row's remove link, so the first condition has no visible
                // remove button in the markup.
                if (i == 0)
                {
                    __w.Write("id=\"conditiontr\"");
                }
                __w.Write(">\r\n                        <td class=\"conditiontd\" style=\"position: relative;\">\r\n                            <select class=\"conditiontype\" name=\"conditiontype");
                // i + 1 gives 1-based field names. For example, the third stored condition (i = 2)
                // becomes conditiontype3, conditioncondition3 and conditiontext3, which matches
                // the count written into nrofconditions at the end.
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" id=\"conditiontype");
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" style=\"width: 100px; float: left;\">\r\n                                <option value=\"1\" ");
                // The type is compared as a string, so the match works whatever numeric type the
                // column has. Only the values 1, 2, 5 and 6 have options here. A stored type with
                // any other value gets no option marked selected, and the browser then shows the
                // first option, Subject.
                if (conditions.Rows[i]["type"].ToString() == "1")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Subject</option>\r\n                                <option value=\"2\" ");
                if (conditions.Rows[i]["type"].ToString() == "2")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Description</option>\r\n                                <option value=\"5\" ");
                if (conditions.Rows[i]["type"].ToString() == "5")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">From E-mail</option>\r\n                                <option value=\"6\" ");
                if (conditions.Rows[i]["type"].ToString() == "6")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">To E-mail</option>\r\n                            </select>\r\n                            <select class=\"conditioncondition\" name=\"conditioncondition");
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" id=\"conditioncondition");
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" style=\"width: 90px; float: left; margin-left: 10px;\">\r\n                                <option value=\"1\" ");
                // The condition operator follows the same string comparison against 1 to 4. An
                // unmatched value leaves Equal showing as the default because it is the first
                // option.
                if (conditions.Rows[i]["condition"].ToString() == "1")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Equal</option>\r\n                                <option value=\"2\" ");
                if (conditions.Rows[i]["condition"].ToString() == "2")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Not Equal</option>\r\n                                <option value=\"3\" ");
                if (conditions.Rows[i]["condition"].ToString() == "3")
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Like</option>\r\n                                <option value=\"4\" ");
                if (conditions.Rows[i]["condition"].ToString() == "4")
                {
                    __w.Write("selected=\"selected\"");
                }
                // The condition text input carries the "required" class, and an error span is
                // written next to it hidden, so each row is ready to show a regex error without
                // adding markup later.
                __w.Write(">Not Like</option>\r\n                            </select>\r\n                            <input type=\"text\" class=\"conditiontext required\" name=\"conditiontext");
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" id=\"conditiontext");
                __w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                __w.Write("\" style=\"margin-left: 10px;width:400px\" value=\"");
                // The stored text is written as the value attribute after encoding. A NULL text
                // becomes an empty value because DBNull renders as an empty string through its
                // ToString.
                __w.Write(HttpUtility.HtmlEncode(conditions.Rows[i]["text"]));
                __w.Write("\"/>\r\n                            <a style=\"margin-left: 10px;");
                // Hides the remove link for the first condition row only. Rows 2 and up show their
                // minus image next to the text box.
                if (i == 0)
                {
                    __w.Write("display: none;");
                }
                // Image URLs are built by putting LS.General.PathPrefix() in front of a relative
                // path, so the icons resolve the same way whatever path this page is served under.
                __w.Write("\" href=\"#\" class=\"removeCondition btn\" title=\"remove condition\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                        </td>\r\n                        <td class=\"errorTd\">\r\n                            <span class=\"regexerror\" style=\"display: none; color: tomato\">Invalid Regex!</span>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // A single add-condition link follows the condition rows. It is written once whatever
            // the number of conditions, including zero.
            __w.Write("\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addCondition\" class=\"btn\" title=\"add condition\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Starts the actions fieldset with a template row that has display: none and uses the
            // "dummy" suffix instead of a number. Its ids and names never match a numbered field
            // such as actiontype1, and it is not counted in nrofactions, which holds only
            // actions.Rows.Count. It lists all nine action types with none preselected, and its
            // task panel defaults to 15 minutes duration and 60 minutes delay.
            __w.Write("images/plus.png\" alt=\"add condition\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 5px\">\r\n            <legend>Actions</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; width: 100%;margin-right: 25px\" id=\"actionstable\">\r\n                <tr id=\"actiontr\" style=\"display: none\">\r\n                        <td class=\"actiontd\" style=\"position: relative;\">\r\n                            <table style=\"width: 100%\">\r\n                            <tr>\r\n                                    <td valign=\"top\" style=\"width: 125px;\">\r\n                                        <select class=\"actiontype\" name=\"actiontypedummy\" id=\"actiontypedummy\" style=\"float: left; width: 320px;\">\r\n                                            <option value=\"1\">Set Ticket Type</option>\r\n                                            <option value=\"2\">Set State</option>\r\n                                            <option value=\"3\">Set Priority</option>\r\n                                            <option value=\"4\">Assign to Team</option>\r\n                                            <option value=\"5\">Assign to Agent</option>\r\n                                            <option value=\"6\">Add Event</option>\r\n                                            <option value=\"7\">Set follow up</option>\r\n                                            <option value=\"8\">Set personal</option>\r\n                                            <option value=\"9\">Assign to Agent and subscribe previous Agent</option>\r\n                                        </select>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <select class=\"actionaction\" name=\"actionactiondummy\" id=\"actionactiondummy\" style=\"float: left; width: 227px; margin-left: 10px;\" ></select>\r\n                                        <div class=\"taskconstruction\" style=\"margin-left: 10px; float: left; margin-top: -5px;\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><label><strong>Title</strong></label></td>\r\n                                                    <td>\r\n                                                        <input type=\"text\" class=\"tasktitle required\" id=\"tasktitledummy\" name=\"tasktitledummy\" style=\"width: 250px;\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td valign=\"top\"><label><strong>Description</strong></label></td>\r\n                                                    <td>\r\n                                                        <textarea cols=\"24\" rows=\"5\" class=\"taskdescription\" id=\"taskdescriptiondummy\" name=\"taskdescriptiondummy\" style=\"width: 250px\"></textarea>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><label><strong>Type</strong></label></td>\r\n                                                    <td>\r\n                                                        <select class=\"tasktypeselect\" id=\"tasktypeselectdummy\" name=\"tasktypeselectdummy\" style=\"width: 250px\">\r\n                                                            ");
            // The template task type dropdown lists every cached event type, with no selection.
            // Each option's text color comes from the event type's encoded Color value.
            foreach (EventType e in eventTypes.Values)
            {
                __w.Write("\r\n                                                                <option value=\"");
                __w.Write(e.EventTypeID);
                __w.Write("\" style=\"color: ");
                __w.Write(HttpUtility.HtmlEncode(e.Color));
                __w.Write(";\" >");
                __w.Write(HttpUtility.HtmlEncode(e.Name));
                __w.Write("</option>    \r\n                                                            ");
            }
            // The template's Duration and Minimum delay inputs are pre-filled with 15 and 60.
            // These are the same fallbacks used below for stored rows whose minutesrequired or
            // minutesdelay is NULL.
            __w.Write("\r\n                                                        </select>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"alldaydummy\"><strong>All day</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"alldaydummy\" name=\"alldaydummy\"/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"showtoteamdummy\"><strong>Show to team</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteamdummy\" name=\"showtoteamdummy\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Duration</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskrequired number required\" id=\"taskrequireddummy\" name=\"taskrequireddummy\" style=\"width: 60px;\" value=\"15\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Minimum delay</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskdelay number required\" id=\"taskdelaydummy\" name=\"taskdelaydummy\" style=\"width: 60px;\" value=\"60\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr style=\"white-space: nowrap\">\r\n                                                    <td style=\"vertical-align: top\"><label style=\"margin-top: 30px; display: inline-block\"><strong>Agent</strong></label></td>\r\n                                                    <td>\r\n                                                        <div class=\"agents\" style=\"width: 675px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div id=\"allAgents\" class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Agent"));
            __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                    ");
            // The template's unselected agent list shows every filtered agent by client name,
            // keyed by AgentID in data-id, because a template has no stored selection to leave
            // out.
            foreach (Agent agent in agents.Values)
            {
                __w.Write("\r\n                                                                                <tr data-id=\"");
                __w.Write(agent.AgentID);
                __w.Write("\">\r\n                                                                                    <td class=\"name\">");
                __w.Write(HttpUtility.HtmlEncode(agent.Client.Name));
                __w.Write("</td>\r\n                                                                                </tr>\r\n                                                                    ");
            }
            // The swap image sits between the available and selected tables. The selected table of
            // the template has an empty tbody, and its hidden agentsdummy input starts with no
            // value.
            __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                                                              ");
            __w.Write(LS.Tr.Do("Selected"));
            __w.Write("\r\n                                                             </p>\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Name"));
            __w.Write("</th>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Allow Edit"));
            // The template team block copies the agent block: every team in the available list, an
            // empty selected table, and an empty hidden teamsdummy input.
            __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"agentsHdn\" name=\"agentsdummy\"/>\r\n                                                      </div>\r\n                                                    \r\n\r\n                                                    <div class=\"teams\" style=\"margin-top: 10px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper teams\" style=\"vertical-align: top\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Team"));
            __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
            // Teams come out in the name order set when the dictionary was built. The cell color
            // is the team's encoded Color and the label is GetNameTranslation, not the raw team
            // name.
            foreach (Team team in teams.Values)
            {
                __w.Write("\r\n                                                                        <tr data-id=\"");
                __w.Write(team.TeamID);
                __w.Write("\">\r\n                                                                        <td style=\"color: ");
                __w.Write(HttpUtility.HtmlEncode(team.Color));
                __w.Write("\" class=\"name\">");
                __w.Write(HttpUtility.HtmlEncode(team.GetNameTranslation()));
                __w.Write("</td>\r\n                                                                        </tr>\r\n                                                                        ");
            }
            __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Team"));
            __w.Write("</th>\r\n                                                                    <th>");
            __w.Write(LS.Tr.Do("Allow Edit"));
            // The template follow-up panel holds two radios that share the name followuptypedummy,
            // with values 0 for Simply flagged and 1 for Delayed. Neither radio is checked, and
            // the days input is empty and enabled.
            __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                    <tbody>\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"teamsHdn\" name=\"teamsdummy\"/>\r\n                                                      </div>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                        <div class=\"followupconstruction\" style=\"margin-left: 10px;margin-top: 1px;\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptypedummy\" id=\"followuptypexdummy\" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypexdummy\">Simply flagged</label></td>\r\n                                                    <td>&nbsp;</td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypey\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptypedummy\" id=\"followuptypeydummy\"  value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypeydummy\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input class=\"number followupdays\" id=\"followupdaysdummy\" name=\"followupdaysdummy\" style=\"width: 50px;\"/>\r\n                                                        <span>days</span>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <a href=\"#\" style=\"float: right;\" class=\"removeAction btn\" title=\"remove action\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            // Writes one fully populated action row per union result row. Each row decides which
            // sub-panels are visible from its type: the action value select for most types, the
            // task panel only for type 6, and the follow-up panel only for type 7. All three
            // sub-panels are always present in the markup, so a row can switch type without new
            // markup.
            for (int i = 0; i < actions.Rows.Count; i++)
            {
                __w.Write("\r\n                <tr>\r\n                        <td class=\"actiontd\" style=\"position: relative;\">\r\n                            <table style=\"width: 100%\">\r\n                                <tr>\r\n                                    <td valign=\"top\" style=\"width: 125px;\">\r\n                                        <select class=\"actiontype\" name=\"actiontype");
                // HtmlEncode on the int i + 1 goes through its ToString, giving suffixes 1, 2, 3…
                // that line up with nrofactions.
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" id=\"actiontype");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"float: left; width: 320px;\">\r\n                                            <option value=\"1\" ");
                // The (int) unboxing cast needs the union's type column to come back as a 32-bit
                // int. The hard-coded 6 from the task query and the stored type from the actions
                // table both feed this one column. Types 1 to 9 each match one option, and any
                // other value leaves no option selected.
                if ((int)actions.Rows[i]["type"] == 1)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set Ticket Type</option>\r\n                                            <option value=\"2\" ");
                if ((int)actions.Rows[i]["type"] == 2)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set State</option>\r\n                                            <option value=\"3\" ");
                if ((int)actions.Rows[i]["type"] == 3)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set Priority</option>\r\n                                            <option value=\"4\" ");
                if ((int)actions.Rows[i]["type"] == 4)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Assign to Team</option>\r\n                                            <option value=\"5\" ");
                if ((int)actions.Rows[i]["type"] == 5)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Assign to Agent</option>\r\n                                            <option value=\"6\" ");
                if ((int)actions.Rows[i]["type"] == 6)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Add Event</option>\r\n                                            <option value=\"7\" ");
                if ((int)actions.Rows[i]["type"] == 7)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set follow up</option>\r\n                                            <option value=\"8\" ");
                if ((int)actions.Rows[i]["type"] == 8)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set personal</option>\r\n                                            <option value=\"9\" ");
                if ((int)actions.Rows[i]["type"] == 9)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Assign to Agent and subscribe previous Agent</option>\r\n                                        </select>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <select class=\"actionaction\" name=\"actionaction");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" id=\"actionaction");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"float: left; width: 227px; margin-left: 10px; ");
                // The action value select is hidden for types 6, 7 and 8. Type 6 uses the task
                // panel and type 7 uses the follow-up panel, while type 8 shows neither the select
                // nor a panel.
                if ((int)actions.Rows[i]["type"] == 7 || (int)actions.Rows[i]["type"] == 8 || (int)actions.Rows[i]["type"] == 6)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\" data-selected=\"");
                // The stored typeid goes into data-selected, and the select itself is written with
                // no options. For task rows typeid is NULL, so the attribute is empty.
                __w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["typeid"]));
                __w.Write("\"></select>\r\n                                        <div class=\"taskconstruction\" style=\"margin-left: 10px; float: left; margin-top: -5px; ");
                // The task panel is written for every row but hidden unless the type is 6, so its
                // inputs exist and post back even for non-task actions.
                if ((int)actions.Rows[i]["type"] != 6)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><label><strong>Title</strong></label></td>\r\n                                                    <td>\r\n                                                        <input type=\"text\" class=\"tasktitle required\" id=\"tasktitle");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"tasktitle");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 250px;\" value=\"");
                // Title and description are taken from the row only when the type is 6. Other rows
                // get an empty string, since their task columns are NULL.
                __w.Write(HttpUtility.HtmlEncode((int)actions.Rows[i]["type"] == 6 ? actions.Rows[i]["title"] : ""));
                __w.Write("\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td valign=\"top\"><label><strong>Description</strong></label></td>\r\n                                                    <td>\r\n                                                        <textarea cols=\"24\" rows=\"5\" class=\"taskdescription\" id=\"taskdescription");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"taskdescription");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 250px\">");
                __w.Write(HttpUtility.HtmlEncode((int)actions.Rows[i]["type"] == 6 ? actions.Rows[i]["description"] : ""));
                __w.Write("</textarea>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><label><strong>Type</strong></label></td>\r\n                                                    <td>\r\n                                                        <select class=\"tasktypeselect\" id=\"tasktypeselect");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"tasktypeselect");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 250px\">\r\n                                                            ");
                // Rebuilds the event type options for this row. The type == 6 test comes first in
                // the condition, so the cast of eventtypeid is never reached on non-task rows,
                // where that column is NULL and the cast would throw.
                foreach (EventType e in eventTypes.Values)
                {
                    __w.Write("\r\n                                                                <option value=\"");
                    __w.Write(e.EventTypeID);
                    __w.Write("\" style=\"color: ");
                    __w.Write(HttpUtility.HtmlEncode(e.Color));
                    __w.Write(";\" ");
                    if ((int)actions.Rows[i]["type"] == 6 && e.EventTypeID == (int)actions.Rows[i]["eventtypeid"])
                    {
                        __w.Write("selected=\"selected\"");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(e.Name));
                    __w.Write("</option>    \r\n                                                            ");
                }
                // The label's for attribute and the checkbox id share the same numbered suffix,
                // for example allday2, so clicking the label toggles the checkbox of that row
                // only.
                __w.Write("\r\n                                                        </select>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"allday");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\"><strong>All day</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"allday");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"allday");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" ");
                // The same short-circuit order protects the (bool) casts of allday and showtoteam,
                // which are NULL outside task rows. A task row whose allday is NULL would still
                // throw here.
                if ((int)actions.Rows[i]["type"] == 6 && (bool)actions.Rows[i]["allday"])
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"showtoteam");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\"><strong>Show to team</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteam");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"showtoteam");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" ");
                if ((int)actions.Rows[i]["type"] == 6 && (bool)actions.Rows[i]["showtoteam"])
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Duration</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskrequired number required\" id=\"taskrequired");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"taskrequired");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 60px;\" value=\"");
                // Falls back to 15 minutes of duration and 60 minutes of delay when the stored
                // value is DBNull. Non-task rows always have NULL here, so their hidden task panel
                // shows the same defaults as the template row.
                __w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["minutesrequired"] != DBNull.Value ? actions.Rows[i]["minutesrequired"] : 15));
                __w.Write("\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Minimum delay</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskdelay number required\" id=\"taskdelay");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"taskdelay");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 60px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["minutesdelay"] != DBNull.Value ? actions.Rows[i]["minutesdelay"] : 60));
                __w.Write("\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr style=\"white-space: nowrap\">\r\n                                                    <td style=\"vertical-align: top\"><label style=\"margin-top: 30px; display: inline-block\"><strong>Agent</strong></label></td>\r\n                                                    <td>\r\n                                                        <div class=\"agents\" style=\"width: 675px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div id=\"allAgents\" class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Agent"));
                __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                    ");
                // Loads the agents already chosen for this action's task, joined to the user table
                // to get a display name and ordered by that name. On non-task rows taskid is NULL,
                // and under standard SQL null comparison ruletaskid = NULL matches no row, so the
                // result is empty. This query and the team query below run once per action row.
                DataTable selectedAgents = DB.ExecuteDataset(@"SELECT htblspecialrulestaskagents.agentid, htblspecialrulestaskagents.editAllowed, htblagents.active, htblusers.name 
                                                                                                FROM htblspecialrulestaskagents 
                                                                                                JOIN htblagents ON htblagents.agentid = htblspecialrulestaskagents.agentid
                                                                                                JOIN htblusers ON htblusers.userid = htblagents.userid 
                                                                                                WHERE ruletaskid = @ruletaskid
                                                                                                ORDER BY htblusers.name", DB.NewDBParameter("@ruletaskid", actions.Rows[i]["taskid"]));
                // The available list shows each filtered agent whose AgentID does not appear in
                // the selected rows. For example, with agents 3, 5 and 8 and a task that already
                // has agent 5, only 3 and 8 are written here. The All check scans the selected
                // table once per agent.
                foreach (Agent agent in agents.Values)
                {
                    if (selectedAgents.AsEnumerable().All(selectedAgent => (int)selectedAgent["agentid"] != agent.AgentID))
                    {
                        __w.Write("\r\n                                                                                <tr data-id=\"");
                        __w.Write(agent.AgentID);
                        __w.Write("\">\r\n                                                                                    <td class=\"name\">");
                        __w.Write(HttpUtility.HtmlEncode(agent.Client.Name));
                        __w.Write("</td>\r\n                                                                                </tr>\r\n                                                                        ");
                    }
                }
                __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                                                              ");
                __w.Write(LS.Tr.Do("Selected"));
                __w.Write("\r\n                                                             </p>\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Name"));
                __w.Write("</th>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Allow Edit"));
                __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
                // The selected list comes from the query, not from the filtered agent dictionary.
                // An assigned agent who is no longer active therefore still appears here, marked
                // with the nonActive class, though that agent is kept out of the available list.
                foreach (DataRow row in selectedAgents.Rows)
                {
                    __w.Write("\r\n                                                                        <tr data-id=\"");
                    __w.Write(row["agentid"]);
                    __w.Write("\" class=\"");
                    // The active column must be a non-null boolean for this cast. The join to
                    // htblagents supplies it for each selected agent.
                    if (!(bool)row["active"])
                    {
                        __w.Write(" nonActive");
                    }
                    __w.Write("\">\r\n                                                                        <td class=\"name\">");
                    __w.Write(HttpUtility.HtmlEncode(row["name"]));
                    __w.Write("</td>\r\n                                                                        <td><input type='checkbox' class='allowEdit' ");
                    if ((bool)row["editAllowed"]) { Response.Write("checked"); }
                    __w.Write("/></td>\r\n                                                                        </tr>\r\n                                                                    ");
                }
                // The hidden agents input for this row carries only the numbered name, such as
                // agents2, and no value, so its content is not set by this render.
                __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"agentsHdn\" name=\"agents");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\"/>\r\n                                                      </div>\r\n                                                    \r\n\r\n                                                    <div class=\"teams\" style=\"margin-top: 10px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper teams\" style=\"vertical-align: top\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Team"));
                __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
                // Loads this task's selected teams with color and name, ordered by team name. As
                // with agents, a NULL taskid on non-task rows returns no rows, so every team lands
                // in the available list.
                DataTable selectedTeams = DB.ExecuteDataset(@"SELECT htblspecialrulestaskteams.TeamID, htblspecialrulestaskteams.editAllowed, htblteams.color, htblteams.teamname 
                                                                                                    FROM htblspecialrulestaskteams 
                                                                                                    JOIN htblteams on htblteams.teamid = htblspecialrulestaskteams.teamid
                                                                                                    WHERE htblspecialrulestaskteams.ruletaskid = @ruletaskid
                                                                                                    ORDER BY htblteams.teamname", DB.NewDBParameter("@ruletaskid", actions.Rows[i]["taskid"]));
                // A team goes in the available list only if its TeamID is missing from the
                // selected rows. The lookup reads the column as "teamid" while the query selects
                // TeamID, and DataRow lookups by column name here rely on a case-insensitive
                // match.
                foreach (Team team in teams.Values)
                {
                    if (selectedTeams.AsEnumerable().All(selectedTeam => (int)selectedTeam["teamid"] != team.TeamID))
                    {
                        __w.Write("\r\n                                                                        <tr data-id=\"");
                        __w.Write(team.TeamID);
                        __w.Write("\">\r\n                                                                        <td style=\"color: ");
                        __w.Write(HttpUtility.HtmlEncode(team.Color));
                        __w.Write("\" class=\"name\">");
                        __w.Write(HttpUtility.HtmlEncode(team.GetNameTranslation()));
                        __w.Write("</td>\r\n                                                                        </tr>\r\n                                                                        ");
                    }
                }
                __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Team"));
                __w.Write("</th>\r\n                                                                    <th>");
                __w.Write(LS.Tr.Do("Allow Edit"));
                __w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                    <tbody>\r\n                                                                    ");
                // Selected teams show the stored color and the raw teamname from the query, while
                // available teams show the team's Color and GetNameTranslation. The same team can
                // therefore be labeled differently depending on which list it is in.
                foreach (DataRow row in selectedTeams.Rows)
                {
                    __w.Write("\r\n                                                                        <tr data-id=\"");
                    __w.Write(row["teamid"]);
                    __w.Write("\" >\r\n                                                                        <td style=\"color: ");
                    __w.Write(HttpUtility.HtmlEncode(row["color"]));
                    __w.Write("\" class=\"name\">");
                    __w.Write(HttpUtility.HtmlEncode(row["teamname"]));
                    __w.Write("</td>\r\n                                                                        <td><input type='checkbox' class='allowEdit' ");
                    if ((bool)row["editAllowed"]) { Response.Write("checked"); }
                    __w.Write(" /></td>\r\n                                                                        </tr>\r\n                                                                    ");
                }
                // The hidden teams input is numbered like every other field of the row, for
                // example teams2 for the second action.
                __w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"teamsHdn\" name=\"teams");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\"/>\r\n                                                      </div>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                        <div class=\"followupconstruction\" style=\"margin-left: 10px;margin-top: 1px; ");
                // The follow-up panel is visible only for type 7 rows. For other types it is still
                // written, hidden, with default radio and days values.
                if ((int)actions.Rows[i]["type"] != 7)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" id=\"followuptypex");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" ");
                // && binds tighter than ||, so this reads as "type is not 7, or (typeid is -99999
                // and type is 7)". On any row that is not type 7 the first test succeeds and
                // typeid is never cast, which matters for task rows where typeid is NULL. So
                // Simply flagged is checked for every row that is not type 7 and for type 7 rows
                // with typeid -99999.
                if ((int)actions.Rows[i]["type"] != 7 || (int)actions.Rows[i]["typeid"] == -99999 && (int)actions.Rows[i]["type"] == 7)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypex");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\">Simply flagged</label></td>\r\n                                                    <td>&nbsp;</td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypey\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" id=\"followuptypey");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" ");
                // Delayed is checked only for type 7 rows whose typeid is not -99999. Together
                // with the test above, exactly one of the two radios is checked on every stored
                // row.
                if ((int)actions.Rows[i]["type"] == 7 && (int)actions.Rows[i]["typeid"] != -99999)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypey");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input ");
                // The days input is disabled exactly when Simply flagged is checked: on rows that
                // are not type 7, and on type 7 rows with typeid -99999.
                if ((int)actions.Rows[i]["type"] != 7 || (int)actions.Rows[i]["type"] == 7 && (int)actions.Rows[i]["typeid"] == -99999)
                {
                    __w.Write("disabled=\"disabled\"");
                }
                __w.Write(" class=\"number followupdays\" id=\"followupdays");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" name=\"followupdays");
                __w.Write(HttpUtility.HtmlEncode(i + 1));
                __w.Write("\" style=\"width: 50px;\" value=\"");
                // The days value falls back to 15 on rows that are not type 7. It is empty on type
                // 7 rows with typeid -99999, and otherwise it is the stored typeid itself. For
                // example, a type 7 row with typeid 3 shows 3 in the days box with Delayed
                // checked. The nested conditional checks the type before it casts typeid.
                __w.Write(((int)actions.Rows[i]["type"] != 7) ? 15 : ((int)actions.Rows[i]["typeid"] == -99999) ? "" : actions.Rows[i]["typeid"]);
                __w.Write("\"/>\r\n                                                        <span>days</span>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <a href=\"#\" style=\"float: right;\" class=\"removeAction btn\" title=\"remove action\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // One add-action link follows all action rows, written once whatever the number of
            // stored actions.
            __w.Write("\r\n\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addAction\" class=\"btn\" title=\"add action\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Writes the number of conditions actually rendered. It matches the highest condition
            // suffix, because the suffixes run from 1 to conditions.Rows.Count with no gaps.
            __w.Write("images/plus.png\" alt=\"add action\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <input id=\"nrofconditions\" name=\"nrofconditions\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(conditions.Rows.Count));
            // Writes the number of stored action rows, which leaves out the dummy template row.
            // Its value equals the highest numbered action suffix, such as 3 when three union rows
            // were rendered.
            __w.Write("\" style=\"display: none;\"/>\r\n        <input id=\"nrofactions\" name=\"nrofactions\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(actions.Rows.Count));
            __w.Write("\" style=\"display: none;\"/>\r\n    ");
        }
    }
}
