/*
 * Builds the popup forms for creating and editing email templates and writes their HTML straight
 * into the response. Each __BuildControl method gets an HtmlForm from CreateForm, stores it in the
 * page's matching field, sets its post and multipart attributes, and registers a render delegate.
 * When the page renders, that delegate writes the form body with HtmlTextWriter. The add form
 * writes empty inputs. The two edit forms first read the template whose id comes from the request
 * and fill the inputs from the database rows. The main edit form also turns inline "cid:" image
 * sources into attachment download links.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using LS.Enums;
    using LS.Extensions;
    
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Every form builder below gets its HtmlForm instance from here, so how forms are created
        /// can be changed in one place.
        /// </summary>
        private static HtmlForm CreateForm() {
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                return (HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(HtmlForm));
            }
            // Plain construction is the path that runs, so each call returns a new, separate
            // HtmlForm.
            return new HtmlForm();
        }
        
        /// <summary>
        /// Creates the form for adding a new template. The form instance is kept in the
        /// addtemplatefrm field and is also returned to the caller. Its content comes from
        /// __Renderaddtemplatefrm rather than from child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControladdtemplatefrm() {
            HtmlForm form = CreateForm();
            // The field is set before the form is configured. Any later reference through
            // addtemplatefrm therefore points at the same object whose properties are set below.
            addtemplatefrm = form;
            form.ID = "addtemplatefrm";
            form.Method = "post";
            // Multipart encoding lets the post carry file parts as well as the plain text fields.
            form.Enctype = "multipart/form-data";
            form.Attributes["class"] = "frmConfigPopup";
            form.Attributes["style"] = "max-width: 940px;";
            // With a render delegate set, the form writes its body by calling
            // __Renderaddtemplatefrm at render time, inside the form tag it writes itself.
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddtemplatefrm));
            return form;
        }
        
        /// <summary>
        /// Writes the blank add-template markup. Name is empty, and both checkboxes start checked.
        /// One select option is written per ReplyType member. The states, types and priorities
        /// tables are left empty, and the hidden inputs have no value. No database read happens
        /// here, so this form does not depend on any request id.
        /// </summary>
        private void __Renderaddtemplatefrm(HtmlTextWriter writer, Control container) {
            writer.Write(" \r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px;\">\r\n            <tr>\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" style=\"width: 650px;\" class=\"required\"/></td>\r\n            </tr>\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" checked=\"checked\" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"enabled\">Enabled</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"addnotehistory\" name=\"addnotehistory\" checked=\"checked\" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"addnotehistory\">Add note history</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>Auto-reply options:</td>\r\n                <td>\r\n                    <select id=\"autoreplyoptions\" name=\"autoreplyoptions\" style=\"width: auto;\">\r\n                        ");
            // Enum.GetValues lists the members in order of their underlying values. The options
            // appear in that order, with each label taken from the GetDescription extension.
            foreach (ReplyType replyType in Enum.GetValues(typeof(ReplyType))) {
                // The default value is the zero value, so a member equal to zero is never offered.
                // If ReplyType has no zero member, nothing is skipped.
                if (replyType == default(ReplyType)) {
                    continue;
                }
                writer.Write("\r\n                            <option value=\"");
                // The option value is the integer behind the enum member. The select therefore
                // posts a number, not the member name.
                writer.Write((int)replyType);
                writer.Write("\" >");
                writer.Write(replyType.GetDescription());
                writer.Write("</option>\r\n                        ");
            }
            writer.Write("\r\n                    </select>\r\n                    <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"autoreplyinfo\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;display: none\" src=\"");
            // The image path starts with the prefix from LS.General.PathPrefix(), so the icon
            // resolves under the application's own path.
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1State change will not be triggered when changing the state while sending a note.\"/>\r\n                    <span id=\"templateoptionserr\" class=\"rred\" style=\"display: none; margin-left: 5px;\">All states and types have been used for this auto-reply option.</span> \r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table class=\"autocloseMainTbl\" id=\"templateoptions\" cellpadding=\"2\">\r\n            <tr>\r\n                <td valign=\"top\">Ticket states:</td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">Ticket types:</td>\r\n                <td valign=\"top\" class=\"templateoptionslists\">Ticket priorities:</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><table class=\"autocloseTbl\" id=\"tstates\"></table></td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">\r\n                    <table class=\"autocloseTbl\" id=\"ttypes\"></table>\r\n                    <span id=\"templateoptionstypeserr\" class=\"rred\" style=\"display: none; margin-left: 5px;\">All types have been used for this auto-reply option and state combination.</span>\r\n                </td>\r\n                <td valign=\"top\"  class=\"templateoptionslists\"><table class=\"autocloseTbl\" id=\"tpriorities\"></table></td>\r\n            </tr>\r\n            <tr>\r\n                <td><a class=\"btn\" id=\"selectallstates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available states</a></td>\r\n                <td class=\"templateoptionstypes\"><a class=\"btn\" id=\"selectalltypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n                <td class=\"templateoptionslists\"><a class=\"btn\" id=\"selectallpriorities\" style=\"margin-left: 10px;\" rel=\"1\">Select all available priorities</a></td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px;\" id=\"templatetext\" name=\"templatetext\" data-encode=\"1\"></textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Tags:</td>\r\n                <td>\r\n                    <div>\r\n                        <div id=\"tagbtns\">\r\n                            <ul style=\"padding: 0px; list-style: none; margin: 0px;\">\r\n                                <li><a class=\"addtag\" href=\"#\">[useremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[userid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[username]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[ticketid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[subject]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[state]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[tickettype]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentemail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentname]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updateremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updaterid]</a></li>\r\n                                <li style=\"margin-right: 0px;\"><a class=\"addtag\" href=\"#\">[updatername]</a></li>\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </td>\r\n            </tr>  \r\n        </table>\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/>\r\n        <input type=\"text\" id=\"subject\" name=\"subject\" style=\"display: none;\"/>\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\"/>\r\n        <input type=\"hidden\" id=\"shownpriorities\" name=\"shownpriorities\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the form for editing an existing template. It follows the same pattern as the
        /// add form, but renders through __Renderfrmchangetemplatetext, which reads the template
        /// from the database.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControlfrmchangetemplatetext() {
            HtmlForm form = CreateForm();
            frmchangetemplatetext = form;
            form.ID = "frmchangetemplatetext";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            form.Attributes["class"] = "frmConfigPopup";
            form.Attributes["style"] = "max-width: 940px;";
            form.SetRenderMethodDelegate(new RenderMethod(__Renderfrmchangetemplatetext));
            return form;
        }
        
        /// <summary>
        /// Fills the edit form from the database. It makes three queries keyed by the request's id:
        /// the template with its linked ticket types, its ticket states, and its priorities. It
        /// rewrites inline image sources, then writes the inputs with the stored values. Three
        /// comma lists go into hidden inputs. A matching template row is required, because every
        /// scalar value is read from Rows[0] and an empty result throws there.
        /// </summary>
        private void __Renderfrmchangetemplatetext(HtmlTextWriter writer, Control container) {
            writer.Write(" \r\n        ");
            // HttpRequest's indexer looks in the query string, then form fields, cookies and
            // server variables. The id can therefore come from any of these, and it reaches SQL
            // only as a parameter value.
            string templateId = Request["id"];
            // The LEFT OUTER JOINs return one row per linked ticket type. If no type is linked
            // they still return one row, with null type columns. Template fields are read from
            // Rows[0], while every row is walked later to collect type ids.
            DataTable template = LS.DB.ExecuteDataset("SELECT htblemailtemplates.templateid, htblemailtemplates.name, htblemailtemplates.text, htblemailtemplates.replytype,\r\n                                                htbltickettypes.tickettypeid, htbltickettypes.typename, htblemailtemplates.addnotehistory, htblemailtemplates.addnotehistory,\r\n                                                htbltickettypes.icon, htblemailtemplates.enabled FROM htblemailtemplates LEFT OUTER JOIN\r\n                                                htblemailtemplatestickettypes ON htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid LEFT OUTER JOIN\r\n                                                htbltickettypes ON htblemailtemplatestickettypes.tickettypeid = htbltickettypes.tickettypeid \r\n                                                WHERE htblemailtemplates.templateid=@p1", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", templateId) });
            // States and priorities are stored in their own link tables, so they come from
            // separate queries. This keeps them from multiplying the rows of the template query.
            DataTable states = LS.DB.ExecuteDataset("SELECT ticketstateid FROM htblemailtemplatesticketstates WHERE templateid = @p1", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", templateId) });
            DataTable priorities = LS.DB.ExecuteDataset("SELECT priority FROM htblemailtemplatespriorities WHERE templateid = @p1", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", templateId) });

            // Inline images ("cid:" sources) are pointed at the stored template attachments.
            string text = template.Rows[0]["text"].ToString();
            // resolvedText is built piece by piece, and position marks the first character of text
            // not yet copied into it.
            string resolvedText = "";
            string fileUid;
            int position = 0;
            int index;
            // Each pass searches only the part of text from position onward, then adds position
            // back to get an index into the whole string. Each occurrence of src="cid: is
            // therefore handled once, from left to right.
            while ((index = text.Substring(position, text.Length - position).IndexOf("src=\"cid:")) > -1) {
                index += position;
                // index + 9 skips the nine characters of src="cid:, and the next double quote
                // closes the attribute. Example: for <img src="cid:abc"> the index is 5, the
                // content id starts at 14, and quoteEnd is 17.
                int quoteEnd = text.Substring(index + 9).IndexOf('"') + index + 9;
                fileUid = "";
                try {
                    string contentId = text.Substring(index + 9, quoteEnd - index - 9);
                    // The content id and template id select the stored attachment's uid. If the
                    // lookup fails or finds no row, the exception is swallowed and fileUid stays
                    // empty, so the link is still written with an empty fileuid.
                    fileUid = LS.DB.ExecuteDataset("select uid from htblfiles inner join htblemailtemplatesattachements on htblemailtemplatesattachements.fileid = htblfiles.fileid where htblemailtemplatesattachements.contentid = @p1 AND htblemailtemplatesattachements.templateid = @p2", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", contentId), LS.DB.NewDBParameter("@p2", templateId) }).Rows[0][0].ToString();
                } catch {
                }
                // index + 5 keeps the text up to and including src=", and the attachment URL and a
                // closing quote follow it. In the example this keeps <img src=" and drops cid:abc
                // along with its quote.
                resolvedText = resolvedText + text.Substring(position, index + 5 - position) + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" + fileUid + "&templateid=" + templateId + "\"";
                // Copying resumes just after the closing quote, at index 18 in the example. The >
                // that follows is therefore kept.
                position = quoteEnd + 1;
            }
            // The tail after the last match is appended. Text with no cid sources is copied
            // unchanged in this single step.
            resolvedText += text.Substring(position, text.Length - position);

            writer.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            // The stored name is HTML-encoded before it goes into the value attribute, so quotes
            // or angle brackets in it cannot end the attribute.
            writer.Write(HttpUtility.HtmlEncode(template.Rows[0]["name"]));
            writer.Write("\" style=\"width: 650px;\" class=\"required\"/></td>\r\n            </tr>\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" ");
            // bool.Parse accepts only the text True or False, ignoring case and surrounding
            // spaces. The stored value must convert to one of these, or rendering throws.
            if (bool.Parse(template.Rows[0]["enabled"].ToString())) {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"enabled\">Enabled</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"addnotehistory\" name=\"addnotehistory\" ");
            if (bool.Parse(template.Rows[0]["addnotehistory"].ToString())) {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"addnotehistory\">Add note history</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>Auto-reply options:</td>\r\n                <td>\r\n                    <select id=\"autoreplyoptions\" name=\"autoreplyoptions\" style=\"width: auto;\">\r\n                        ");
            // Unboxing with (int) works only if the column holds a boxed Int32. A null or another
            // numeric type throws InvalidCastException.
            int currentReplyType = (int)template.Rows[0]["replytype"];
            foreach (ReplyType replyType in Enum.GetValues(typeof(ReplyType))) {
                if (replyType == default(ReplyType)) {
                    continue;
                }
                writer.Write("\r\n                            <option value=\"");
                writer.Write((int)replyType);
                writer.Write("\" ");
                // The option whose integer equals the stored reply type is marked selected. If the
                // stored value is zero or not a member, no option is marked, and the browser then
                // shows the first one.
                if (currentReplyType == (int)replyType) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(">");
                writer.Write(replyType.GetDescription());
                writer.Write("</option>\r\n                        ");
            }
            writer.Write("\r\n                    </select>\r\n                    <img id=\"autoreplyinfo\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;display: none\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1State change will not be triggered when changing the state while sending a note.\"/>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table class=\"autocloseMainTbl\" id=\"templateoptions\" cellpadding=\"2\">\r\n            <tr>\r\n                <td valign=\"top\">Ticket states:</td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">Ticket types:</td>\r\n                <td class=\"templateoptionslists\" valign=\"top\">Ticket priorities:</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><table class=\"autocloseTbl\" id=\"tstates\" ></table></td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\"><table class=\"autocloseTbl\" id=\"ttypes\"></table></td>\r\n                <td class=\"templateoptionslists\" valign=\"top\"><table class=\"autocloseTbl\" id=\"tpriorities\"></table></td>\r\n            </tr>\r\n            <tr>\r\n                <td><a class=\"btn\" id=\"selectallstates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available states</a></td>\r\n                <td class=\"templateoptionstypes\"><a class=\"btn\" id=\"selectalltypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n                <td class=\"templateoptionslists\"><a class=\"btn\" id=\"selectallpriorities\" style=\"margin-left: 10px;\" rel=\"1\">Select all available priorities</a></td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px; resize: none;\" id=\"templatetext\" name=\"templatetext\" data-encode=\"1\">");
            // The resolved text is encoded for the textarea body, so stored HTML is shown as
            // editable text and not parsed as markup.
            writer.Write(HttpUtility.HtmlEncode(resolvedText));
            writer.Write("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Tags:</td>\r\n                <td>\r\n                    <div>\r\n                        <div id=\"tagbtns\">\r\n                            <ul style=\"padding: 0px; list-style: none; margin: 0px;\">\r\n                                <li><a class=\"addtag\" href=\"#\">[useremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[userid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[username]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[ticketid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[subject]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[state]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[tickettype]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentemail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentname]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updateremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updaterid]</a></li>\r\n                                <li style=\"margin-right: 0px;\"><a class=\"addtag\" href=\"#\">[updatername]</a></li>\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <span id=\"startedreplytype\" style=\"display: none;\">");
            // The stored reply type is also written, unencoded, into a hidden span. It sits apart
            // from the select, whose selection the user can change.
            writer.Write(template.Rows[0]["replytype"]);
            writer.Write("</span>\r\n        ");

            // Ticket type ids are joined with commas across all template rows. A null id turns
            // into an empty string through DBNull.ToString and is skipped. Rows with ids 3 and 7
            // give "3,7", and a template with no types gives "".
            string shownTypes = "";
            foreach (DataRow row in template.Rows) {
                string value = row["tickettypeid"].ToString();
                if (value != "") {
                    if (shownTypes != "") {
                        shownTypes += ",";
                    }
                    shownTypes += value;
                }
            }
            string shownStates = "";
            // States and priorities use the same join rule as types, reading their own result
            // tables. Each list has no leading or trailing comma.
            foreach (DataRow row in states.Rows) {
                string value = row["ticketstateid"].ToString();
                if (value != "") {
                    if (shownStates != "") {
                        shownStates += ",";
                    }
                    shownStates += value;
                }
            }
            string shownPriorities = "";
            foreach (DataRow row in priorities.Rows) {
                string value = row["priority"].ToString();
                if (value != "") {
                    if (shownPriorities != "") {
                        shownPriorities += ",";
                    }
                    shownPriorities += value;
                }
            }

            writer.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/>\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
            // The three lists become hidden input values, so they are posted with the form under
            // the names showntypes, shownstates and shownpriorities.
            writer.Write(shownTypes);
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" value=\"");
            writer.Write(shownStates);
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownpriorities\" name=\"shownpriorities\" value=\"");
            writer.Write(shownPriorities);
            writer.Write("\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates a second edit form that works on subject and text only. It renders through
        /// __Renderfrmchangetemptt and, unlike the other forms, sets no style width.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControlfrmchangetemptt() {
            HtmlForm form = CreateForm();
            frmchangetemptt = form;
            form.ID = "frmchangetemptt";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            form.Attributes["class"] = "frmConfigPopup";
            form.SetRenderMethodDelegate(new RenderMethod(__Renderfrmchangetemptt));
            return form;
        }
        
        private void __Renderfrmchangetemptt(HtmlTextWriter writer, Control container) {
            writer.Write(" \r\n        ");
            // This reads name, subject and text for the requested id. As above, the id must match
            // a row, or the Rows[0] reads below throw.
            DataTable template = LS.DB.ExecuteDataset("SELECT name, subject, text FROM htblemailtemplates WHERE templateid=@p1", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", Request["id"]) });
            writer.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Subject:</td>\r\n                <td><input type=\"text\" id=\"subject\" name=\"subject\" value=\"");
            // The subject is HTML-encoded for the value attribute.
            writer.Write(HttpUtility.HtmlEncode(template.Rows[0]["subject"].ToString()));
            writer.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px; resize: none;\" id=\"text\" data-testid=\"input-text\" name=\"text\">");
            // Here the text is written as stored, with no cid rewriting, and is HTML-encoded for
            // the textarea. Inline image sources keep their cid: form in this form.
            writer.Write(HttpUtility.HtmlEncode(template.Rows[0]["text"].ToString()));
            writer.Write("</textarea></td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Creates the rule form, which renders through __RenderfrmAddRule. It sets a minimum width
        /// of 800px instead of the popup class and maximum width used by the template forms.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControlfrmAddRule() {
            HtmlForm form = CreateForm();
            frmAddRule = form;
            form.ID = "frmAddRule";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            form.Attributes["style"] = "min-width: 800px;";
            form.SetRenderMethodDelegate(new RenderMethod(__RenderfrmAddRule));
            return form;
        }
    }
}

#pragma warning restore 1591
