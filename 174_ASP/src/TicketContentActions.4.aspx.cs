/*
 * Builds the page's control tree and renders the markup for the dialog that deletes an agent team.
 * __BuildControlTree sets page-level options, adds fifteen server forms as child controls in a
 * fixed order, and installs __Render__control1 as the page's render delegate. __Renderdelteamfrm
 * writes the delete-team form body. It lists every cached team except the one named by the
 * request's "id" value as possible replacements. When ReturnList is not empty, it also lists the
 * configurations that use the team being deleted.
 */
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Writes the body straight to the writer rather than through child controls, so the output
        /// depends only on the cached teams, Request["id"] and ReturnList at render time.
        /// </summary>
        private void __Renderdelteamfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <p style=\"width: 400px;\">All tickets with this state will change to the following state:</p>\r\n        \r\n                ");

            // The id is parsed inside the lambda, once per cached team, and ToDictionary forces
            // that work here. If "id" is missing or not an integer, int.Parse throws while
            // rendering. If the cache is empty, int.Parse is never called and the table is empty.
            // For example, with teams 1, 2 and 3 and id=2, rows are written for teams 1 and 3.
            Dictionary<int, Team> teams = TeamController.GetClonedCachedTeams().Where(x => x.Key != int.Parse(Request["id"])).ToDictionary(x => x.Key, x => x.Value);

            __w.Write("\r\n        \r\n                <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                    <table id=\"replacementTeamsTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                        ");
            // Each team gets one table row, with its id in data-id and its colour in both the
            // inline style and data-color.
            foreach (Team team in teams.Values)
            {
                __w.Write("\r\n                            <tr data-id=\"");
                // The cast to object selects the HtmlEncode(object) overload so the integer TeamID
                // can be encoded without a separate ToString call.
                __w.Write(HttpUtility.HtmlEncode((object)team.TeamID));
                __w.Write("\" style=\"color: ");
                __w.Write(HttpUtility.HtmlEncode(team.Color));
                __w.Write(";\" data-color=\"");
                __w.Write(HttpUtility.HtmlEncode(team.Color));
                __w.Write("\">\r\n                                <td>");
                __w.Write(HttpUtility.HtmlEncode(team.Name));
                __w.Write("</td>\r\n                            </tr>\r\n                        ");
            }
            __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n            <td valign=\"top\">\r\n                ");

            // The warning block is rendered only when ReturnList holds at least one entry. With an
            // empty list, the second cell stays empty and only the replacement list appears.
            if (ReturnList.Count > 0) //Make sure we have ticket types that will be affected
            {
                __w.Write("\r\n                    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                        <tr>\r\n                            <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this agent team is used in the following configurations. The agent team will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");

                // Items are dynamic, so Image, Title, Link and Data are bound at run time. A
                // missing member, or a Data value whose elements are not KeyValuePair<int,
                // string>, throws during rendering instead of at compile time.
                foreach (dynamic item in ReturnList) //This will iterate through each ticketype/source/status/priority
                {
                    __w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(item.Image));
                    __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
                    __w.Write(HttpUtility.HtmlEncode(item.Title));
                    __w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
                    // PathPrefix is written unencoded and the item's Link is encoded and appended
                    // directly, so Link is treated as a path relative to that prefix.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(HttpUtility.HtmlEncode(item.Link));
                    __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\">\r\n                                                        ");

                    // Each entry becomes one list item whose key goes in data-id and whose value
                    // is shown as the label.
                    foreach (KeyValuePair<int, string> configName in item.Data)
                    {
                        __w.Write("\r\n                                                            <li data-id=\"");
                        __w.Write(HttpUtility.HtmlEncode((object)configName.Key));
                        __w.Write("\">\r\n                                                                <label>");
                        __w.Write(HttpUtility.HtmlEncode(configName.Value));
                        __w.Write("</label>\r\n                                                            </li>\r\n                                                        ");
                    }

                    __w.Write("\r\n                                                    </ul>\r\n                                                </li>\r\n                                        ");
                }

                __w.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
            }

            // The hidden newid input is written with no value, so a posted newid is empty unless
            // something on the client fills it before submit.
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");
        }

        /// <summary>
        /// Runs while the page is constructed. It sets page options first, then adds the forms,
        /// then replaces default child rendering with a custom render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(configuration_ticketcontent_ticketcontentactions_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing is carried between requests in a hidden field, so every
            // form's content is rebuilt on each request.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is initialized here, before any form is built, so culture-dependent
            // formatting inside the form builders uses the request's culture.
            this.InitializeCulture();

            // AddParsedSubObject appends to the page's Controls collection, so the call order
            // below fixes the index of each form among the page's children.
            HtmlForm frmchangetypes = __BuildControlfrmchangetypes();
            ((IParserAccessor)__ctrl).AddParsedSubObject(frmchangetypes);
            HtmlForm addtickettype = __BuildControladdtickettype();
            ((IParserAccessor)__ctrl).AddParsedSubObject(addtickettype);
            HtmlForm form1 = __BuildControlForm1();
            ((IParserAccessor)__ctrl).AddParsedSubObject(form1);
            HtmlForm form2 = __BuildControlForm2();
            ((IParserAccessor)__ctrl).AddParsedSubObject(form2);
            HtmlForm form3 = __BuildControlForm3();
            ((IParserAccessor)__ctrl).AddParsedSubObject(form3);
            HtmlForm typefieldform = __BuildControltypefieldform();
            ((IParserAccessor)__ctrl).AddParsedSubObject(typefieldform);
            HtmlForm frmchangetemplatetext = __BuildControlfrmchangetemplatetext();
            ((IParserAccessor)__ctrl).AddParsedSubObject(frmchangetemplatetext);
            HtmlForm addtemplatefrm = __BuildControladdtemplatefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(addtemplatefrm);
            HtmlForm addvaluefrm = __BuildControladdvaluefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(addvaluefrm);
            HtmlForm deltickettypefrm = __BuildControldeltickettypefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(deltickettypefrm);
            HtmlForm addtemplatecategoryfrm = __BuildControladdtemplatecategoryfrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(addtemplatecategoryfrm);
            HtmlForm addsourcefrm = __BuildControladdsourcefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(addsourcefrm);
            HtmlForm delsourcefrm = __BuildControldelsourcefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(delsourcefrm);
            HtmlForm delticketstatefrm = __BuildControldelticketstatefrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(delticketstatefrm);
            HtmlForm delpriorityfrm = __BuildControldelpriorityfrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(delpriorityfrm);
            // The delete-team form is the last child added. Reordering these calls changes which
            // index each form occupies.
            HtmlForm delteamfrm = __BuildControldelteamfrm();
            ((IParserAccessor)__ctrl).AddParsedSubObject(delteamfrm);

            // From here on the page renders through __Render__control1 instead of the default loop
            // over its child controls, so that method decides where each form appears in the
            // output.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }
    }
}
