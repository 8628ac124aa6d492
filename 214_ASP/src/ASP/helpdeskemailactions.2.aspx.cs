/*
 * Renders the edit form for one existing helpdesk e-mail account as raw HTML, writing straight to
 * the HtmlTextWriter rather than through server controls. It loads the account row and its aliases
 * by the request's id. It converts the stored protocol, flag and authentication columns into local
 * values once, and those values then decide which options are selected, which boxes are checked
 * and which rows start hidden. The form has a general, an incoming and an outgoing section, each
 * tied to one tab of the tab strip through matching ids. Stored passwords and client secrets are
 * never written out; a fixed mask only marks that one exists.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.CustomControls;
using LS.Models.Helpdesk;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, IHttpHandler
    {
        /// <summary>
        /// Markup is written in document order, so the order of the Write calls is the order of the
        /// HTML. Many literals end in the middle of a tag and the next call completes the attribute
        /// or closes the tag. Moving a single call therefore splits markup in the wrong place.
        /// </summary>
        private void __RenderForm2(HtmlTextWriter __w, Control parameterContainer)
        {
            // Attribute fragments that are written only when a condition holds. Every conditional
            // Write below emits either one of these or an empty string, so the literal before it
            // must already end with the separating space.
            const string selected = "selected=\"selected\"";
            const string checkedAttr = "checked=\"checked\"";
            const string disabled = "disabled=\"disabled\"";
            // Applied as a whole style attribute, so it suits only elements whose literal has no
            // style attribute of its own. Elements that already carry a style get the bare
            // "display: none;" text inside that attribute instead, as the warning tables and
            // tooltip icons do.
            const string hiddenStyle = "style=\"display: none;\"";

            // Opens the header bar that holds the tab strip and the port help icon. No account
            // data is needed yet, so this part is written before the database is read.
            __w.Write("\r\n       \r\n       <div class=\"scanningblock\" style=\"width:100%; padding: 0px; margin-top: 6px;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\">\r\n                <div id=\"menuheader\">\r\n                    <div>\r\n                        ");
            // Names, Icons and Ids are parallel lists: entry n of each describes the same tab, so
            // all three must keep the same length and order. The ids emailacctab1 to emailacctab3
            // are the values in the rel attribute of the three section divs below. Selected names
            // the first tab, which matches the only section that is not pushed off-screen.
            __w.Write(new LsTabsControl()
            {
                ID = "addemailaccountTabs",
                Selected = "General settings",
                CustomStyle = "float: left;",
                Names = new List<string>() { "General settings", "Incoming", "Outgoing" },
                Icons = new List<string>() { "email_edit.png", "email_come.png", "email_go.png" },
                Ids = new List<string>() { "emailacctab1", "emailacctab2", "emailacctab3" }
            });
            // The help image's rel attribute holds an HTML table of default ports written inline.
            // It uses single quotes inside because the attribute itself is double-quoted, and a
            // double quote added to that text would end the attribute early.
            __w.Write("\r\n                        <div>\r\n                            <img align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<table class='configtable' style='white-space: nowrap;'><thead><tr><th>Protocol</th><th>No encryption port</th><th>TLS/SSL Explicit port</th><th>TLS/SSL Implicit port</th></tr></thead><tbody><tr><td>POP3</td><td>110</td><td>110</td><td>995</td></tr><tr><td>IMAP</td><td>143</td><td>143</td><td>993</td></tr><tr><td>SMTP</td><td>25 or 587</td><td>25 or 587</td><td>465</td></tr></tbody></table>\"/>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"clearall\">\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n\r\n    ");

            // Request["id"] is looked up across the request collections and passed as a query
            // parameter. Rows[0] takes the first matching account. When no account has that id,
            // the row collection is empty and the indexer throws, after the header markup above
            // has already been written.
            DataRow rSettings = DB.ExecuteDataset("SELECT * FROM htblemailaccounts WHERE accountid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", Request["id"]) }).Rows[0];
            // Aliases are ordered by display name, then by address. That order fixes which alias
            // becomes field 0, 1, 2 and so on in the alias table further down.
            DataTable tblAliases = DB.ExecuteDataset("SELECT * FROM htblemailaccountaliases WHERE accountid = @p1 ORDER BY displayname, email", new IDbDataParameter[] { DB.NewDBParameter("@p1", Request["id"]) });

            // The column value is unboxed as a byte first and then converted to the enum, which
            // works whatever the enum's underlying type is. The cast throws InvalidCastException
            // if the column holds another type or DBNull. A stored number with no named member
            // still converts, but then no protocol option below is marked selected.
            IncomingMailProtocol incProt = (IncomingMailProtocol)((byte)rSettings["protocol"]);
            OutgoingMailProtocol outProt = (OutgoingMailProtocol)((byte)rSettings["protocoloutgoing"]);

            // Both flags are unboxed directly, so the columns must hold real booleans; a DBNull in
            // either one throws before any section markup is written.
            bool noIncoming = (bool)rSettings["noincoming"];
            bool noOutgoing = (bool)rSettings["nooutgoing"];
            // The authentication columns are compared as text, so a numeric 1 and a boolean true
            // both count as on, since a boxed true prints as "True". Any other value counts as
            // off, including DBNull, whose text is empty.
            bool authIncoming = rSettings["authenticationincoming"].ToString() == "1" || rSettings["authenticationincoming"].ToString() == "True";
            bool authOutgoing = rSettings["authenticationoutgoing"].ToString() == "1" || rSettings["authenticationoutgoing"].ToString() == "True";

            // The general section comes first and is the one in view on load. Its two inputs are
            // filled from the account row.
            __w.Write("\r\n\r\n    <div class=\"emailacctabdiv\" id=\"emailacctab1div\" rel=\"emailacctab1\" style=\"margin-left: 10px;\">\r\n        <table cellpadding=\"1\" cellspacing=\"0\">\r\n            <tr>\r\n                <td><label>Displayname:&nbsp;</label></td>\r\n                <td><input type=\"text\" id=\"displayname2\" name=\"displayname2\" class=\"required\" style=\"width:240px\" value=\"");
            // Encoding turns quotes and angle brackets into entities, so a stored name that
            // contains a double quote cannot close the value attribute or inject markup.
            __w.Write(HttpUtility.HtmlEncode(rSettings["displayname"]));
            __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>E-mail address:&nbsp;</label></td>\r\n                <td><input type=\"text\" id=\"address2\" name=\"address2\" class=\"required email\" style=\"width:240px\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["address"]));
            // The incoming and outgoing sections start positioned far off-screen rather than with
            // display none. Only the general section is in view when the page first renders.
            __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n        \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab2div\" rel=\"emailacctab2\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">    \r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"noincomingmail\" name=\"noincomingmail\" ");
            __w.Write(noIncoming ? checkedAttr : "");
            // The warning table and the incomingmaildata block below use the same flag with
            // opposite tests, so exactly one of them starts visible. For example, with noIncoming
            // true the warning shows and all incoming server fields start hidden.
            __w.Write("/></td>\r\n                <td><label for=\"noincomingmail\">No incoming mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"noincomingmailmsg\" style=\"");
            __w.Write(!noIncoming ? "display: none;" : "");
            __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>Mails to this E-mail account won't be processed.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"incomingmaildata\" ");
            // hiddenStyle is used here because this div has no style attribute of its own.
            __w.Write(noIncoming ? hiddenStyle : "");
            __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            // The icon with id gmaillesssecure always starts hidden; nothing in this method makes
            // it visible.
            __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <img id=\"gmaillesssecure\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"");
            __w.Write(General.PathPrefix());
            // Like the port table, this balloon text is HTML inside a double-quoted attribute, so
            // it uses only single quotes. The embedded image path is built from the same path
            // prefix as the other images.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://docs.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
            __w.Write(General.PathPrefix());
            // The standard configuration list starts hidden, and each entry is identified only by
            // its data-id. The outgoing section repeats the same entries with the same data-id
            // values, so a change to one list has to be made in the other too.
            __w.Write("images/google-app-password.png'/>\"/>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig\" style=\"display: none;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            // Encoding this fixed literal leaves it unchanged, because it contains no characters
            // that need escaping.
            __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
            __w.Write(" / Outlook</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            // Option values 1 to 4 are posted as protocol3. The selected option is chosen by
            // comparing the converted enum, not the option value, so each option's value and the
            // member it is tested against sit side by side and should be changed together.
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n            <table cellpadding=\"1\" cellspacing=\"0\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                        <select id=\"protocol3\" name=\"protocol3\">\r\n                            <option value=\"1\" ");
            __w.Write(incProt == IncomingMailProtocol.POP3 ? selected : "");
            __w.Write(">POP3</option>\r\n                            <option value=\"2\" ");
            __w.Write(incProt == IncomingMailProtocol.IMAP ? selected : "");
            __w.Write(">IMAP</option>\r\n                            <option value=\"3\" ");
            __w.Write(incProt == IncomingMailProtocol.Exchange ? selected : "");
            __w.Write(">Exchange (EWS)</option>\r\n                            <option value=\"4\" ");
            __w.Write(incProt == IncomingMailProtocol.MSGraph ? selected : "");
            __w.Write(">Microsoft Graph (REST)</option>\r\n                        </select>\r\n                        <img id=\"graphTooltipIncoming\" class=\"graphTooltip\"  width=\"16\" height=\"16\" align=\"absmiddle\" title=\"");
            // The tooltip icon next to the protocol list starts visible only for MSGraph.
            // GraphTooltipContent is written as it stands into the title attribute.
            __w.Write(GraphTooltipContent);
            __w.Write("\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"");
            __w.Write(incProt != IncomingMailProtocol.MSGraph ? "display: none;" : "");
            // Four rows only apply to server-based protocols: the server row, the security row and
            // both basic authentication rows. They start hidden for MSGraph. The endpoint row and
            // the client credential row use the opposite test, so for any stored protocol exactly
            // one of the two groups is in view.
            __w.Write(" cursor: help;\" >\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"incomingMailServerRow\" ");
            __w.Write(incProt == IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td><label>Incoming mail server:</label></td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"mailserver2\" name=\"mailserver2\" style=\"width:240px\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["incomingmailserver"]));
            __w.Write("\" class=\"required\"/>\r\n                        <input type=\"text\" id=\"serverport2\" name=\"serverport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
            // The port is printed as stored. Its digits and required classes sit next to those of
            // the server name.
            __w.Write(HttpUtility.HtmlEncode(rSettings["serverport"]));
            // This hint starts hidden whatever the stored protocol is. Its rel text is HTML in the
            // same single-quote form as the other balloons.
            __w.Write("\"/>\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeIMAPedit\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"securityRow3\" ");
            __w.Write(incProt == IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl3\" name=\"ssl3\">\r\n                            <option value=\"0\" ");
            // The stored security level is compared as text with each option value 0, 1 and 2. If
            // the column holds anything else, no option is marked and the browser shows the first
            // one.
            __w.Write(rSettings["sslincoming"].ToString() == "0" ? selected : "");
            __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
            __w.Write(rSettings["sslincoming"].ToString() == "1" ? selected : "");
            __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
            __w.Write(rSettings["sslincoming"].ToString() == "2" ? selected : "");
            __w.Write(">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"msGraphEndpointRow\" ");
            __w.Write(incProt != IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Graph endpoint:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select class=\"stylish\" name=\"graphEndpointIncomingEdit\" style=\"width: 330px\">\r\n                            <option value=\"1\" ");
            // The endpoint options 1 to 5 use the same text comparison. A NULL column prints as
            // empty and matches none of them, so the first option shows.
            __w.Write(rSettings["graphendpointincoming"].ToString() == "1" ? selected : "");
            __w.Write(">Default and Government Community Cloud (GCC)</option>\r\n                            <option value=\"2\" ");
            __w.Write(rSettings["graphendpointincoming"].ToString() == "2" ? selected : "");
            __w.Write(">Department of Defense (DoD)</option>\r\n                            <option value=\"3\" ");
            __w.Write(rSettings["graphendpointincoming"].ToString() == "3" ? selected : "");
            __w.Write(">Government Community Cloud High (GCC High)</option>\r\n                            <option value=\"4\" ");
            __w.Write(rSettings["graphendpointincoming"].ToString() == "4" ? selected : "");
            __w.Write(">Germany</option>\r\n                            <option value=\"5\" ");
            __w.Write(rSettings["graphendpointincoming"].ToString() == "5" ? selected : "");
            __w.Write(">China</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationIncomingRow\" ");
            __w.Write(incProt == IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Authentication:</label></td>\r\n                    <td>\r\n                        <label><input type=\"checkbox\" id=\"authentication3\" name=\"authentication3\" ");
            // authIncoming checks this box. When it is off, the same value disables the user and
            // password inputs below and hides the show-password cell. Browsers do not submit
            // disabled inputs, so with authentication off neither field is posted.
            __w.Write(authIncoming ? checkedAttr : "");
            __w.Write("/>Server requires authentication</label>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationIncomingRow\" ");
            __w.Write(incProt == IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td></td>\r\n                    <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth3\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td><input type=\"text\" id=\"username3\" name=\"username3\" class=\"required\" value=\"");
            // The incoming user name is stored text and is written back encoded, whether or not
            // the input is disabled.
            __w.Write(HttpUtility.HtmlEncode(rSettings["usernameincoming"]));
            __w.Write("\" ");
            __w.Write(!authIncoming ? disabled : "");
            __w.Write("/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td><input type=\"password\" id=\"password3\" name=\"password3\" class=\"required\" autocomplete=\"off\" value=\"");
            // The stored password is never sent to the browser. A fixed five-asterisk mask is
            // written when one exists and an empty value when it does not. DBNull counts as none,
            // because its text is empty.
            __w.Write(rSettings["passwordincoming"].ToString() == "" ? "" : "*****");
            __w.Write("\" ");
            __w.Write(!authIncoming ? disabled : "");
            __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
            __w.Write(!authIncoming ? hiddenStyle : "");
            __w.Write(">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode3\" id=\"togglepassword3\"/>\r\n                                <label for=\"togglepassword3\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr class=\"msGraphIncomingRow\" ");
            __w.Write(incProt != IncomingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\" class=\"padding-top-8\">Authentication:&nbsp;</td>\r\n                    <td valign=\"top\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td>Application (client) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"clientIdIncoming\" class=\"required\" value=\"");
            // The client and tenant ids are ordinary stored text and are written back encoded,
            // unlike the secret below.
            __w.Write(HttpUtility.HtmlEncode(rSettings["ClientIdIncoming"]));
            __w.Write("\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Directory (tenant) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"tenantIdIncoming\" class=\"required\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["TenantIdIncoming"]));
            __w.Write("\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Client Secret:&nbsp;</td>\r\n                                <td><input type=\"password\" id=\"clientSecretIncoming\" name=\"clientSecretIncoming\" class=\"required\" autocomplete=\"off\" value=\"");
            // The client secret gets the same mask treatment as the passwords, so the page shows
            // only whether a secret is stored.
            __w.Write(rSettings["ClientSecretIncoming"].ToString() == "" ? "" : "*****");
            __w.Write("\"/></td>\r\n                                <td>\r\n                                    <input type=\"checkbox\" class=\"togglePasswordModeMsGraph\" id=\"togglepassword\"/>\r\n                                    <label for=\"togglepassword\">Show password</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
            // The three folder rows are hidden only for POP3; for IMAP, Exchange and MSGraph they
            // start visible.
            __w.Write(incProt == IncomingMailProtocol.POP3 ? hiddenStyle : "");
            __w.Write(">\r\n                    <td><label>Inbox folders&nbsp;<br/>(separated with ';')</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"inboxfolders2\" name=\"inboxfolders2\" style=\"width:240px\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["inboxfolders"]));
            __w.Write("\" class=\"required\"/>\r\n                        <img id=\"inboxFoldersInfo\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; ");
            // This hint shows only when the stored incoming server equals the host name in the
            // comparison. The check is exact, character for character and case-sensitive, so any
            // other spelling or case keeps the hint hidden.
            __w.Write(rSettings["incomingmailserver"].ToString() != "imap.gmail.com" ? "display: none;" : "");
            __w.Write("\" src=\"/images/unknown16.png\" rel=\"1Use a normal slash to declare subfolders (not a backslash), ex: <b>Inbox/Subfolder</b>.\" align=\"absmiddle\" width=\"16\" height=\"16\">\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
            __w.Write(incProt == IncomingMailProtocol.POP3 ? hiddenStyle : "");
            __w.Write(">\r\n                    <td><label>Archive folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"archivefolder2\" name=\"archivefolder2\" style=\"width:240px\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["archivefolder"]));
            __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
            __w.Write(incProt == IncomingMailProtocol.POP3 ? hiddenStyle : "");
            __w.Write(">\r\n                    <td><label>Ignored folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"ignoredfolder2\" name=\"ignoredfolder2\" style=\"width:240px\" value=\"");
            // The field labelled as the ignored folder is filled from the trashfolder column.
            __w.Write(HttpUtility.HtmlEncode(rSettings["trashfolder"]));
            __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">\r\n                        <label>Aliases:&nbsp;</label>\r\n                        <br />\r\n                        <a href=\"#\" class=\"btn\" id=\"addalias\" style=\"margin-left: -3px; margin-top: 7px;\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            // The first alias row is written outside the loop and always appears. It is filled
            // from row 0 when there is one and left blank when the account has no aliases. Unlike
            // the later rows it has no delete link, so the table always renders at least one row
            // of inputs.
            __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Add</a>\r\n                    </td>\r\n                    <td valign=\"top\">\r\n                        <table id=\"aliasestable\">\r\n\t                        <thead>\r\n\t\t                        <tr>\r\n\t\t\t                        <th>Displayname</th>\r\n\t\t\t                        <th>Email address</th>\r\n\t\t                        </tr>\r\n\t                        </thead>\r\n\t                        <tbody>\r\n\t\t                        <tr>\r\n\t\t\t                        <td>\r\n\t\t\t\t                        <input class=\"emaildisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname0\" id=\"aliasemailname0\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(tblAliases.Rows.Count > 0 ? tblAliases.Rows[0]["displayname"].ToString() : ""));
            __w.Write("\"/>\r\n\t\t\t                        </td>\r\n\t\t\t                        <td>\r\n\t\t\t\t                        <input class=\"email\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail0\" id=\"aliasemail0\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(tblAliases.Rows.Count > 0 ? tblAliases.Rows[0]["email"].ToString() : ""));
            __w.Write("\"/>\r\n\t\t\t                        </td>\r\n\t\t                        </tr>\r\n                                ");
            // The loop starts at 1 because row 0 was written above. Each later row uses its index
            // as the name and id suffix, so alias 2, for instance, is posted as aliasemailname2
            // and aliasemail2.
            for (int i = 1; i < tblAliases.Rows.Count; i++)
            {
                __w.Write("\r\n                                    <tr>\r\n\t\t\t                            <td>\r\n\t\t\t\t                            <input class=\"emaildisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname");
                __w.Write(i);
                __w.Write("\" id=\"aliasemailname");
                __w.Write(i);
                __w.Write("\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(tblAliases.Rows[i]["displayname"].ToString()));
                __w.Write("\"/>\r\n\t\t\t                            </td>\r\n\t\t\t                            <td>\r\n\t\t\t\t                            <input class=\"email\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail");
                __w.Write(i);
                __w.Write("\" id=\"aliasemail");
                __w.Write(i);
                __w.Write("\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(tblAliases.Rows[i]["email"].ToString()));
                // Only the rows written by the loop carry the delalias link.
                __w.Write("\"/>\r\n\t\t\t                            </td>\r\n                                        <td>\r\n                                            <a href=\"#\" class=\"delalias\"><img alt=\"\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/minus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/></a>\r\n                                        </td>\r\n\t\t                            </tr>\r\n                                ");
            }
            __w.Write("\r\n\t                        </tbody>\r\n                        </table>\r\n                        <br class=\"clear\"/>\r\n                        <input type=\"hidden\" id=\"aliasteller\" name=\"aliasteller\" value=\"");
            // The counter holds the number of stored aliases, not the number of rendered rows.
            // With three aliases the fields run from 0 to 2 and the counter is 3. With none, the
            // blank row 0 is still present and the counter is 0.
            __w.Write(tblAliases.Rows.Count);
            // The outgoing section mirrors the incoming one. It has its own no-server flag,
            // warning table and data block, all driven by noOutgoing with the same opposite tests.
            __w.Write("\"/>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n        \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab3div\" rel=\"emailacctab3\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"nooutgoingmail\" name=\"nooutgoingmail\" ");
            __w.Write(noOutgoing ? checkedAttr : "");
            __w.Write("/></td>\r\n                <td><label for=\"nooutgoingmail\">No outgoing mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"nooutgoingmailmsg\" style=\"");
            __w.Write(!noOutgoing ? "display: none;" : "");
            __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>No mails will be sent from this E-mail account.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"outgoingmaildata\" ");
            __w.Write(noOutgoing ? hiddenStyle : "");
            __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent2\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            // Second copy of the standard configuration list, with the same entries and data-id
            // values as the incoming one.
            __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig2\" style=\"display: none;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
            __w.Write(" / Outlook</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                         <select id=\"protocol4\" name=\"protocol4\">\r\n                             <option value=\"1\" ");
            // Outgoing option values run from 1 to 3 and are compared with OutgoingMailProtocol, a
            // separate enum from the incoming one. The numbers mean different protocols on the two
            // sides.
            __w.Write(outProt == OutgoingMailProtocol.SMTP ? selected : "");
            __w.Write(">SMTP</option>\r\n                             <option value=\"2\" ");
            __w.Write(outProt == OutgoingMailProtocol.Exchange ? selected : "");
            __w.Write(">Exchange (EWS)</option>\r\n                             <option value=\"3\" ");
            __w.Write(outProt == OutgoingMailProtocol.MSGraph ? selected : "");
            __w.Write(">Microsoft Graph (REST)</option>\r\n                         </select>\r\n                        <img id=\"graphTooltipOutgoing\" class=\"graphTooltip\"  width=\"16\" height=\"16\" align=\"absmiddle\" title=\"");
            __w.Write(GraphTooltipContent);
            __w.Write("\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"");
            __w.Write(outProt != OutgoingMailProtocol.MSGraph ? "display: none;" : "");
            __w.Write(" cursor: help;\">\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"smtpServerRow\" ");
            // As on the incoming side, the server, security and basic authentication rows start
            // hidden for MSGraph. The endpoint and client credential rows start hidden for every
            // other protocol.
            __w.Write(outProt == OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td><label>SMTP server:</label></td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"SMTPserver2\" name=\"SMTPserver2\" style=\"width:240px\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["SMTPserver"]));
            __w.Write("\" class=\"required\"/>\r\n                        <input type=\"text\" id=\"SMTPport2\" name=\"SMTPport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["SMTPport"]));
            __w.Write("\" />\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeSMTPedit\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            __w.Write(General.PathPrefix());
            // This hint starts hidden like its incoming counterpart, whatever protocol is stored.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr><td></td>\r\n                <tr id=\"securityRow4\" ");
            __w.Write(outProt == OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl4\" name=\"ssl4\">\r\n                            <option value=\"0\" ");
            // The outgoing security level uses the same text comparison against 0, 1 and 2 as the
            // incoming one, reading the ssloutgoing column.
            __w.Write(rSettings["ssloutgoing"].ToString() == "0" ? selected : "");
            __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
            __w.Write(rSettings["ssloutgoing"].ToString() == "1" ? selected : "");
            __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
            __w.Write(rSettings["ssloutgoing"].ToString() == "2" ? selected : "");
            __w.Write(">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"msGraphEndpointOutgoingRow\" ");
            __w.Write(outProt != OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Graph endpoint:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select class=\"stylish\" id=\"graphEndpointOutgoingEdit\" name=\"graphEndpointOutgoingEdit\" style=\"width: 330px\">\r\n                            <option value=\"1\" ");
            // The outgoing endpoint comes from graphendpointoutgoing, compared as text against 1
            // to 5; a value that matches none leaves the first option showing.
            __w.Write(rSettings["graphendpointoutgoing"].ToString() == "1" ? selected : "");
            __w.Write(">Default and Government Community Cloud (GCC)</option>\r\n                            <option value=\"2\" ");
            __w.Write(rSettings["graphendpointoutgoing"].ToString() == "2" ? selected : "");
            __w.Write(">Department of Defense (DoD)</option>\r\n                            <option value=\"3\" ");
            __w.Write(rSettings["graphendpointoutgoing"].ToString() == "3" ? selected : "");
            __w.Write(">Government Community Cloud High (GCC High)</option>\r\n                            <option value=\"4\" ");
            __w.Write(rSettings["graphendpointoutgoing"].ToString() == "4" ? selected : "");
            __w.Write(">Germany</option>\r\n                            <option value=\"5\" ");
            __w.Write(rSettings["graphendpointoutgoing"].ToString() == "5" ? selected : "");
            __w.Write(">China</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr  class=\"basicAuthenticationOutgoingRow\" ");
            __w.Write(outProt == OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\"><label>Authentication:</label></td>\r\n                    <td>\r\n                        <label><input type=\"checkbox\" id=\"authentication4\" name=\"authentication4\" ");
            // authOutgoing checks this box. When it is off, it disables the outgoing user and
            // password inputs and hides their show-password cell, so neither field is posted.
            __w.Write(authOutgoing ? checkedAttr : "");
            __w.Write("/>Server requires authentication</label>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"basicAuthenticationOutgoingRow\" ");
            __w.Write(outProt == OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td></td>\r\n                    <td>\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth4\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td><input type=\"text\" id=\"username4\" name=\"username4\" class=\"required\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["usernameoutgoing"]));
            __w.Write("\" ");
            __w.Write(!authOutgoing ? disabled : "");
            __w.Write("/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td><input type=\"password\" id=\"password4\" name=\"password4\" class=\"required\" autocomplete=\"off\" value=\"");
            // The outgoing password uses the same mask: five asterisks when a value is stored,
            // empty when the column is empty or DBNull.
            __w.Write(rSettings["passwordoutgoing"].ToString() == "" ? "" : "*****");
            __w.Write("\" ");
            __w.Write(!authOutgoing ? disabled : "");
            __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
            __w.Write(!authOutgoing ? hiddenStyle : "");
            __w.Write(">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode4\" id=\"togglepassword4\"/>\r\n                                <label for=\"togglepassword4\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"msGraphOutgoingRow\" ");
            __w.Write(outProt != OutgoingMailProtocol.MSGraph ? hiddenStyle : "");
            __w.Write(">\r\n                    <td valign=\"top\" class=\"padding-top-8\"><label>Authentication:</label></td>\r\n                    <td valign=\"top\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td>Application (client) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"clientIdOutgoing\" class=\"required\" value=\"");
            // The outgoing client and tenant ids are stored separately from the incoming ones and
            // are written back encoded.
            __w.Write(HttpUtility.HtmlEncode(rSettings["ClientIdOutgoing"]));
            __w.Write("\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Directory (tenant) ID:&nbsp;</td>\r\n                                <td><input type=\"text\" name=\"tenantIdOutgoing\" class=\"required\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(rSettings["TenantIdOutgoing"]));
            __w.Write("\"/></td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>Client Secret:&nbsp;</td>\r\n                                <td><input type=\"password\" id=\"clientSecretOutgoing\" name=\"clientSecretOutgoing\" class=\"required\" autocomplete=\"off\" value=\"");
            // The outgoing secret is masked the same way; encoding the mask or an empty string
            // leaves either one unchanged.
            __w.Write(HttpUtility.HtmlEncode(rSettings["ClientSecretOutgoing"].ToString() == "" ? "" : "*****"));
            // Closes the outgoing section and the form body. The teams hidden input is written
            // with no value, so it posts as empty unless something fills it in the browser.
            __w.Write("\" /></td>\r\n                                <td>\r\n                                    <input type=\"checkbox\" class=\"togglePasswordModeMsGraph\" id=\"togglepassword2\"/>\r\n                                    <label for=\"togglepassword\">Show password</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>  \r\n   ");
        }
    }
}
