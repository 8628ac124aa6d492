/*
 * Builds and renders the pop-up form used to add a helpdesk e-mail account, as a partial page
 * class that is also an IHttpHandler. __BuildControlForm2 creates the server-side HtmlForm, stores
 * it in Form2 and attaches __RenderForm2 as its render delegate. __Renderaddemailaccountfrm writes
 * fixed markup for three tabbed panels (general settings, incoming, outgoing) and places the 17
 * child controls of parameterContainer into fixed slots by index. The order of those children is
 * therefore part of the layout. Form fields that are plain HTML inputs (protocol, security,
 * aliases, Graph credentials) are posted by name rather than held as server controls.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.CustomControls;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, IHttpHandler
    {
        /// <summary>
        /// Interleaves literal HTML with parameterContainer.Controls[0] through Controls[16], so
        /// the container must hold at least 17 children in this exact order; with fewer, the first
        /// missing index throws ArgumentOutOfRangeException partway through, leaving half-written
        /// markup in __w. Reordering the children silently moves fields under the wrong labels
        /// rather than failing.
        /// </summary>
        private void __Renderaddemailaccountfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            // Opens the outer block and tab bar; the tab control written next is placed inside the
            // menuheader div opened here.
            __w.Write("\r\n       \r\n       <div class=\"scanningblock\" style=\"width:100%;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\">\r\n                <div id=\"menuheader\">\r\n                    <div>\r\n                        ");
            // The control object is passed to Write, so its string form is what reaches the page.
            // Names, Icons and Ids are parallel lists: index 1 pairs "Incoming" with
            // "email_come.png" and "emailacctab2". Each Id must match the rel of a panel div below
            // (emailacctab2 ↔ emailacctab2div).
            __w.Write(new LsTabsControl()
            {
                ID = "addemailaccountTabs",
                Selected = "General settings",
                CustomStyle = "float: left;",
                Names = new List<string>
                {
                    "General settings",
                    "Incoming",
                    "Outgoing"
                },
                Icons = new List<string>
                {
                    "email_edit.png",
                    "email_come.png",
                    "email_go.png"
                },
                Ids = new List<string>
                {
                    "emailacctab1",
                    "emailacctab2",
                    "emailacctab3"
                }
            });
            // Every image URL in this method is built by writing LS.General.PathPrefix()
            // immediately before a relative "images/..." path.
            __w.Write("\r\n                        <div>\r\n                            <img align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The balloon's rel value carries the port reference table as HTML text inside an
            // attribute, so it uses single quotes internally to avoid closing the double-quoted
            // rel. The first panel is the only one not pushed off-screen with left: -9999px,
            // matching Selected = "General settings" on the tabs.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<table class='configtable' style='white-space: nowrap;'><thead><tr><th>Protocol</th><th>No encryption port</th><th>TLS/SSL Explicit port</th><th>TLS/SSL Implicit port</th></tr></thead><tbody><tr><td>POP3</td><td>110</td><td>110</td><td>995</td></tr><tr><td>IMAP</td><td>143</td><td>143</td><td>993</td></tr><tr><td>SMTP</td><td>25 or 587</td><td>25 or 587</td><td>465</td></tr></tbody></table>\"/>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"clearall\">\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n       \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab1div\" rel=\"emailacctab1\" style=\"margin-left: 10px;\">\r\n        <table cellpadding=\"1\" cellspacing=\"0\">\r\n            <tr>\r\n                <td valign=\"top\"><label>Displayname:&nbsp;</label></td>\r\n                <td valign=\"top\">");
            // Slot 0 sits under the Displayname label.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label>E-mail address:&nbsp;</label></td>\r\n                <td valign=\"top\">");
            // Slot 1 sits under the E-mail address label.
            parameterContainer.Controls[1].RenderControl(__w);
            // The incoming panel starts off-screen rather than display:none. The noincomingmail
            // checkbox posts by name and pairs with the hidden noincomingmailmsg warning table.
            __w.Write("</td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n       \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab2div\" rel=\"emailacctab2\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"noincomingmail\" name=\"noincomingmail\"/></td>\r\n                <td><label for=\"noincomingmail\">No incoming mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"noincomingmailmsg\" style=\"display: none; padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // incomingmaildata wraps every incoming setting below, so it can be handled as one
            // block apart from the noincomingmail checkbox above it.
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>Mails to this E-mail account won't be processed.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"incomingmaildata\">\r\n            <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The gmaillesssecure help icon starts hidden (display: none); only its id
            // distinguishes it from the other help balloons.
            __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <img id=\"gmaillesssecure\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The balloon text embeds an image tag whose src is also built with the path prefix,
            // so the quoting switches to single quotes inside the double-quoted rel attribute.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://helpdesk-docs.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
            __w.Write(LS.General.PathPrefix());
            // Entries in the preset list are identified by data-id, and list position differs from
            // data-id (the second entry carries 5). Anything reading a choice must use the
            // attribute, not the index.
            __w.Write("images/google-app-password.png'/>\"/>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig\" style=\"display: none;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            // HtmlEncode escapes the label before it is written; for this literal the output is
            // unchanged, since it has no characters that need escaping.
            __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
            __w.Write(" / Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The protocol select is plain HTML, so its value is posted under the name "protocol"
            // and does not pass through parameterContainer. IMAP (value 2) is preselected.
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                        <select id=\"protocol\" name=\"protocol\" style=\"width: 180px;\">\r\n                            <option value=\"1\">POP3</option>\r\n                            <option value=\"2\" selected=\"selected\">IMAP</option>\r\n                            <option value=\"3\">Exchange (EWS)</option>\r\n                            <option value=\"4\">Microsoft Graph (REST)</option>\r\n                        </select>\r\n                        <img id=\"graphTooltipIncoming\" class=\"graphTooltip\"  width=\"16\" height=\"16\" align=\"absmiddle\" title=\"");
            // GraphTooltipContent is written straight into a double-quoted title attribute. The
            // same property is written again for the outgoing tab, so both help icons show the
            // same text.
            __w.Write(GraphTooltipContent);
            __w.Write("\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help; display: none\" >\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"incomingMailServerRow\">\r\n                    <td valign=\"top\"><label>Incoming mail server:</label></td>\r\n                    <td valign=\"top\">\r\n                        ");
            // Slots 2 and 3 share the incoming-server cell and render side by side, before the
            // hidden exchangeIMAP help icon.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n                        ");
            // Slot 3 is the second control in the incoming-server cell; whatever it renders ends
            // up on the same line as slot 2.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeIMAP\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // Security values are 0, 1 and 2 (none, explicit, implicit) and are identical for the
            // ssl and ssl2 selects. The Graph endpoint row starts hidden through its display-none
            // class.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"securityRow\">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl\" name=\"ssl\">\r\n                            <option value=\"0\">No security</option>\r\n                            <option value=\"1\">Explicit TLS/SSL</option>\r\n                            <option value=\"2\">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"display-none msGraphEndpointRow\">\r\n                    <td valign=\"top\"><label>Graph endpoint:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        ");
            // Slot 4 is the incoming Graph endpoint control.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationIncomingRow\">\r\n                    <td valign=\"top\">Authentication:&nbsp;</td>\r\n                    <td valign=\"top\">");
            // Slots 5, 6 and 7 form the incoming basic-authentication group. Rows tagged
            // basicAuthenticationIncomingRow and msGraphIncomingRow are alternative blocks, and
            // only the basic one starts visible.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationIncomingRow\">\r\n                    <td valign=\"top\"></td>\r\n                    <td valign=\"top\"><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td>");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td>");
            // Slot 7 is the incoming password.
            parameterContainer.Controls[7].RenderControl(__w);
            // The Graph client ID, tenant ID and secret are plain inputs carrying the "required"
            // class and are posted by name (clientIdIncoming, tenantIdIncoming,
            // clientSecretIncoming), outside parameterContainer.
            __w.Write("</td>\r\n                            <td class=\"frmerrorcontainer\" style=\"display: none;\">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode\" id=\"togglepassword\"/>\r\n                                <label for=\"togglepassword\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr class=\"display-none msGraphIncomingRow\">\r\n                    <td valign=\"top\" class=\"padding-top-8\">Authentication:&nbsp;</td>\r\n                    <td valign=\"top\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td>Application (client) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"clientIdIncoming\" class=\"required\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Directory (tenant) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"tenantIdIncoming\" class=\"required\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Client Secret:&nbsp;</td>\r\n                                <td><input type=\"password\" id=\"clientSecretIncoming\" name=\"clientSecretIncoming\" class=\"required\" autocomplete=\"off\"/></td>\r\n                                <td>\r\n                                    <input type=\"checkbox\" class=\"togglePasswordModeMsGraph\" id=\"togglepassword\"/>\r\n                                    <label for=\"togglepassword\">Show password</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n                    <td valign=\"top\"><label>Inbox folders:&nbsp;<br/>(separated with ';')</label></td>\r\n                    <td valign=\"top\">\r\n                        ");
            // Slots 8, 9 and 10 sit in rows with class extraimapconfig: inbox folders
            // (';'-separated), archive folder and ignored folder.
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n                        <img id=\"inboxFoldersInfo\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"/images/unknown16.png\" rel=\"1Use a normal slash to declare subfolders (not a backslash), ex: <b>Inbox/Subfolder</b>.\" align=\"absmiddle\" width=\"16\" height=\"16\">\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n                    <td><label>Archive folder:&nbsp;</label></td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n                    <td valign=\"top\"><label>Ignored folder:&nbsp;</label></td>\r\n                    <td valign=\"top\">\r\n                        ");
            // Slot 10 is the ignored-folder control, the last control slot on the incoming tab.
            parameterContainer.Controls[10].RenderControl(__w);
            // The alias table is pre-rendered with one row using index 0 (aliasemailname0,
            // aliasemail0). The hidden aliasteller field starts at 0 to match that row, so further
            // rows continue numbering from it.
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">\r\n                        <label>Aliases:&nbsp;</label>\r\n                        <br/>\r\n                        <a href=\"#\" class=\"btn\" id=\"addalias\" style=\"margin-left: -3px; margin-top: 7px;\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The outgoing panel mirrors the incoming one, with ids suffixed "2". It also starts
            // off-screen, and its nooutgoingmail checkbox pairs with the hidden nooutgoingmailmsg
            // warning.
            __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Add</a>\r\n                    </td>\r\n                    <td valign=\"top\">\r\n                        <table id=\"aliasestable\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th>Displayname</th>\r\n                                    <th>Email address</th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td>\r\n                                        <input class=\"emaildisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname0\" id=\"aliasemailname0\"/>\r\n                                    </td>\r\n                                    <td>\r\n                                        <input class=\"email\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail0\" id=\"aliasemail0\"/>\r\n                                    </td>\r\n                                </tr>\r\n                            </tbody>\r\n                        </table>\r\n                        <br class=\"clear\"/>\r\n                        <input type=\"hidden\" id=\"aliasteller\" name=\"aliasteller\" value=\"0\"/>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab3div\" rel=\"emailacctab3\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"nooutgoingmail\" name=\"nooutgoingmail\"/></td>\r\n                <td><label for=\"nooutgoingmail\">No outgoing mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"nooutgoingmailmsg\" style=\"display: none; padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // outgoingmaildata plays the same role for the outgoing settings that incomingmaildata
            // plays for the incoming ones.
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>No mails will be sent from this E-mail account.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"outgoingmaildata\">\r\n            <a href=\"#\" id=\"standardconfigparent2\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The second preset list repeats the first list's data-id values in the same order, so
            // one id means the same preset on both tabs.
            __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig2\" style=\"display: none;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
            __w.Write(" / Outlook</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // protocol2 numbers its options differently from protocol. Value 3 means Exchange
            // (EWS) on the incoming select but Microsoft Graph on this one, so the two values
            // cannot be compared directly.
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                        <select id=\"protocol2\" name=\"protocol2\">\r\n                            <option value=\"1\">SMTP</option>\r\n                            <option value=\"2\">Exchange (EWS)</option>\r\n                            <option value=\"3\">Microsoft Graph (REST)</option>\r\n                        </select>\r\n                        <img id=\"graphTooltipOutgoing\" class=\"graphTooltip\"  width=\"16\" height=\"16\" align=\"absmiddle\" title=\"");
            // Same GraphTooltipContent text as the incoming icon, written unencoded into the title
            // attribute.
            __w.Write(GraphTooltipContent);
            __w.Write("\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help; display: none\" >\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"smtpServerRow\">\r\n                    <td valign=\"top\"><label>SMTP server:</label></td>\r\n                    <td valign=\"top\">\r\n                        ");
            // Slots 11 and 12 share the SMTP-server cell, mirroring slots 2 and 3 on the incoming
            // tab.
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n                        ");
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeSMTP\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The outgoing Graph endpoint row starts hidden through display-none, like the
            // incoming one.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"securityRow2\">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl2\" name=\"ssl2\">\r\n                            <option value=\"0\">No security</option>\r\n                            <option value=\"1\">Explicit TLS/SSL</option>\r\n                            <option value=\"2\">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"display-none msGraphEndpointOutgoingRow\">\r\n                    <td valign=\"top\"><label>Graph endpoint:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        ");
            // Slot 13 is the outgoing Graph endpoint control.
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationOutgoingRow\">\r\n                    <td valign=\"top\">Authentication:&nbsp;</td>\r\n                    <td valign=\"top\">");
            // Slots 14, 15 and 16 form the outgoing basic-authentication group, mirroring slots 5
            // to 7.
            parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationOutgoingRow\">\r\n                    <td valign=\"top\"></td>\r\n                    <td valign=\"top\"><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth2\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td>");
            parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td>");
            // Slot 16 is the outgoing password and the last slot read, which is why the container
            // needs 17 children.
            parameterContainer.Controls[16].RenderControl(__w);
            // The outgoing Graph credentials post as clientIdOutgoing, tenantIdOutgoing and
            // clientSecretOutgoing. The hidden "teams" input at the end is part of the posted form
            // and is not filled by this markup.
            __w.Write("</td>\r\n                            <td class=\"frmerrorcontainer\" style=\"display: none;\">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode2\" id=\"togglepassword2\"/>\r\n                                <label for=\"togglepassword2\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr class=\"display-none msGraphOutgoingRow\">\r\n                    <td valign=\"top\" class=\"padding-top-8\"><label>Authentication:</label></td>\r\n                    <td valign=\"top\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td>Application (client) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"clientIdOutgoing\" class=\"required\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Directory (tenant) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"tenantIdOutgoing\" class=\"required\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Client Secret:&nbsp;</td>\r\n                                <td><input type=\"password\" id=\"clientSecretOutgoing\" name=\"clientSecretOutgoing\" class=\"required\" autocomplete=\"off\"/></td>\r\n                                <td>\r\n                                    <input type=\"checkbox\" class=\"togglePasswordModeMsGraph\" id=\"togglepassword2\"/>\r\n                                    <label for=\"togglepassword2\">Show password</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                \r\n            </table>\r\n        </div>\r\n    </div>\r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>\r\n   ");
        }

        /// <summary>
        /// The debugger steps over this method instead of into it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private HtmlForm __BuildControlForm2()
        {
            // Because the condition below is the constant false, htmlForm always comes from the
            // plain constructor.
            HtmlForm htmlForm;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                htmlForm = (HtmlForm)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(HtmlForm));
            }
            else
            {
                htmlForm = new HtmlForm();
            }
            // The form is stored in Form2 before it is configured, so the page field and the
            // returned value are the same object.
            this.Form2 = htmlForm;
            HtmlForm htmlForm2 = htmlForm;
            // IAttributeAccessor writes class and style as raw attributes on the rendered form
            // tag; the fixed width of 520px and min-height of 450px size the popup.
            htmlForm2.ID = "Form2";
            ((IAttributeAccessor)htmlForm2).SetAttribute("class", "frmConfigPopup");
            ((IAttributeAccessor)htmlForm2).SetAttribute("style", "width:520px; height: auto;  min-height: 450px;");
            // With a render delegate set, the form renders its contents by calling __RenderForm2
            // with the writer and the form as container, instead of rendering its children in the
            // default way.
            htmlForm2.SetRenderMethodDelegate(new RenderMethod(this.__RenderForm2));
            // Returns the same instance that was assigned to Form2, so the caller can add it to
            // the page's control tree.
            return htmlForm;
        }
    }
}
