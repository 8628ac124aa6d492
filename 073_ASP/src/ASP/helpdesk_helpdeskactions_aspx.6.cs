/*
 * Renders three popup forms of a helpdesk actions page and assembles the page's control tree: one
 * sets the time worked on a note, one chooses which ticket fields and custom fields are shown, and
 * one edits a ticket template's text, category and attachments. Each form is an HtmlForm whose
 * content is written by a render delegate rather than by child controls. The render methods read
 * request values through Request, query the database through LS.DB and write HTML straight to the
 * writer. __BuildControlTree sets page-level options, creates all thirty-three forms in a fixed
 * order, adds them to the page and then sets the page's own render delegate.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS.Extensions;


    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Draws the time-worked editor for the note whose id is in the "nid" request value. The
        /// stored value is treated as a count of minutes and is split into separate days, hours and
        /// minutes inputs.
        /// </summary>
        private void __Rendersettimeworkedfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            
            // The note must exist: with no matching row, Rows[0] throws before any table markup is
            // written. The value is turned into text so that TryParse below can handle a
            // non-numeric column value.
            string timeWorked = LS.DB.ExecuteDataset("SELECT timeworked FROM htblnotes WHERE noteid = @p1", LS.DB.NewDBParameter("@p1", Request["nid"]))
                .Rows[0][0].ToString();
            // Stays 0 when parsing fails, so an empty or unparsable value behaves the same as no
            // time recorded.
            double tmpTimeInt = 0;
            
            __w.Write("\r\n        <table style=\"white-space: nowrap; table-layout: fixed;\">\r\n            ");
            
                // Only a positive stored time offers the choice between removing it and replacing
                // it. In that case "New time worked" (remove2) is pre-checked, so submitting
                // without touching the radios keeps replace mode. Any other value gets a single
                // plain label row.
                if (double.TryParse(timeWorked, out tmpTimeInt) && tmpTimeInt > 0)
                {
                
            __w.Write("\r\n                <tr>\r\n                    <td><input type=\"radio\" name=\"remove\" id=\"remove1\" value=\"remove1\" style=\"margin-t" +
                    "op: 0px;\"/></td>\r\n                    <td><label for=\"remove1\">");
            __w.Write(LS.Tr.Do("Remove time worked"));
            __w.Write("</label></td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n                <" +
                    "tr style=\"height: 35px;\">\r\n                    <td><input type=\"radio\" name=\"remove\" " +
                    "id=\"remove2\" value=\"remove2\" style=\"margin-top: 0px;\" checked=\"checked\"/></td>\r\n    " +
                    "                <td><label for=\"remove2\">");
            __w.Write(LS.Tr.Do("New time worked"));
            __w.Write(":</label></td>\r\n            ");
            
                }
                else
                {
            
            // Both branches leave a tr open with a label cell, so the shared cell written after
            // the if/else closes the row in either case.
            __w.Write("\r\n                <tr>\r\n                    <td><label>");
            __w.Write(LS.Tr.Do("Time worked"));
            __w.Write(":</label></td> \r\n            ");
            
                }
                // Worked example with 1565 minutes: 1565 / 60 / 24 is about 1.087, so days = 1.
                int days = (int)Math.Floor(tmpTimeInt / 60 / 24);
                // Whole hours left after the full days are removed: floor(1565 / 60) = 26, and 26
                // − 24·1 gives 2 hours.
                int hours = (int)(Math.Floor(tmpTimeInt / 60) - days * 24);
                // The remainder is 1565 − 2·60 − 1·1440 = 5 minutes. A fractional value keeps its
                // fraction until the int cast drops it; for example, 90.5 gives 0 days, 1 hour and
                // 30 minutes.
                int minutes = (int)(tmpTimeInt - hours * 60 - days * 24 * 60);

                
            __w.Write("\r\n                        <td>\r\n                        <table id=\"edittimeworked\">\r\n   " +
                    "                         <tr>\r\n                                <td><input type=\"text\" " +
                    "class=\"number required\" id=\"days\" name=\"days\" style=\"width: 50px; height: 24px;\" value" +
                    "=\"");
            __w.Write(days);
            __w.Write("\"/></td>\r\n                                <td>");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number required\"" +
                    " id=\"hours\" name=\"hours\" style=\"width: 50px; height: 24px;\" value=\"");
            // With no time recorded, the hours box defaults to 1 instead of 0, so a fresh entry
            // starts at one hour. Days and minutes still show 0.
            __w.Write(tmpTimeInt == 0 ? 1 : hours);
            __w.Write("\"/></td>\r\n                                <td>");
            __w.Write(LS.Tr.Do("hours"));
            __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number requ" +
                    "ired\" id=\"minutes\" name=\"minutes\" style=\"width: 50px; height: 24px;\" value=\"");
            __w.Write(minutes);
            __w.Write("\"/></td>\r\n                                <td>");
            __w.Write(LS.Tr.Do("minutes"));
            __w.Write("</td>\r\n                            </tr>\r\n                        </table>\r\n         " +
                    "           </td>\r\n                </tr>\r\n                \r\n        </table>\r" +
                    "\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlselectcustomfieldsfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.selectcustomfieldsfrm = @__ctrl;
            @__ctrl.ID = "selectcustomfieldsfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            // The render delegate replaces normal child rendering, so everything inside this form
            // is written by __Renderselectcustomfieldsfrm.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectcustomfieldsfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a dual-list picker. On the left are two lists of available built-in ticket fields
        /// and available custom fields. On the right is the list of fields currently shown, in the
        /// order given by the "current" request value.
        /// </summary>
        private void __Renderselectcustomfieldsfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            
            // "current" is a pipe-separated list of tokens, each a type digit followed by an id. A
            // '1' marks a built-in FilterType value and a '2' marks a custom field id; for
            // example, "15|27" means filter type 5 and custom field 7. RemoveEmptyEntries drops
            // empty tokens from "||" or a trailing '|', which keeps cf[0] below in range. If
            // "current" is missing, Split throws.
            var current = Request["current"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Keyed by custom field id. Both the available list and the shown list look fields up
            // in it.
            var customFields = LS.Controllers.Helpdesk.HDCustomFieldController.GetClonedCachedCustomFields();
            
            __w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"10\" style=\"border-right: 1px do" +
                    "tted #E1E1E1;\">\r\n            <tr>\r\n                <td valign=\"top\">\r\n                   " +
                    " <table>\r\n                        <tr>\r\n                            <td>\r\n               " +
                    "                 <strong><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/layout.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> ");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Available ticket fields")));
            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n                   " +
                    "     <tr>\r\n                            <td>\r\n                                <select nam" +
                    "e=\"ticketfieldslist\" id=\"ticketfieldslist\" size=\"11\" multiple=\"multiple\">\r\n               " +
                    "                     ");
            
                                    // Built-in fields are listed alphabetically by their
                                    // translated description, so the order follows the user's
                                    // language rather than the enum's numeric values.
                                    foreach (LS.Enums.FilterType filterType in Enum.GetValues(typeof(LS.Enums.FilterType))
                                    .Cast<LS.Enums.FilterType>()
                                        .OrderBy(x => LS.Tr.Do(x.GetDescription())).ToList())
                                    {
                                        // Status and Subject are never offered in the available
                                        // list.
                                        if (filterType == LS.Enums.FilterType.Status || filterType == LS.Enums.FilterType.Subject) continue;
                                        // List.Contains compares whole tokens, so "15" excludes
                                        // filter type 5 only, not 50 or 150. Fields already in
                                        // "current" are left out of the available list.
                                        if (current.Contains("1" + ((int)filterType).ToString())) continue;

                                    
            // The rel attribute carries the same type digit the tokens use: 1 for built-in fields,
            // 2 for custom fields. The value attribute holds only the id.
            __w.Write("\r\n                                        <option rel=\"1\" value=\"");
            __w.Write((int)filterType);
            __w.Write("\">");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do(filterType.GetDescription())));
            __w.Write("</option>\r\n                                    ");
            
                                    }
                                
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n           " +
                    "             </tr>\r\n                        <tr>\r\n                            <td>\r" +
                    "\n                                <strong style=\"margin-top: 5px;\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/customfields.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> ");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Available custom fields")));
            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n                   " +
                    "     <tr>\r\n                            <td>\r\n                                <select nam" +
                    "e=\"customfieldslist\" id=\"customfieldslist\" size=\"11\" multiple=\"multiple\">\r\n                 " +
                    "                   ");
            
                                    foreach (var cf in customFields)
                                    {
                                        // Same exclusion rule as for built-in fields, using the
                                        // '2' prefix with the custom field id.
                                        if (current.Contains("2" + cf.Value.HDCustomFieldID.ToString())) continue;

                                    
            __w.Write("\r\n                                        <option rel=\"2\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(cf.Value.HDCustomFieldID));
            __w.Write("\" title=\"");
            // The option's title and text are both the field name translated into the current
            // user's language, HTML-encoded.
            __w.Write(System.Web.HttpUtility.HtmlEncode(cf.Value.GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(cf.Value.GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("</option>\r\n                                    ");
            
                                    }
                                
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n           " +
                    "             </tr>\r\n                        <tr>\r\n                            <td>\r" +
                    "\n                                \r\n                            </td>\r\n                 " +
                    "       </tr>\r\n                    </table>\r\n                </td>\r\n                <td" +
                    ">\r\n                    <a href=\"#\" class=\"btn\" id=\"addcf\">&#9658;</a><br />\r\n                 " +
                    "   <br />\r\n                    <a href=\"#\" class=\"btn\" id=\"remcf\">&#9668;</a>\r\n             " +
                    "   </td>\r\n                <td valign=\"top\">\r\n                    <table>\r\n          " +
                    "              <tr>\r\n                            <td>\r\n                                <" +
                    "strong><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/layout.png\" width=\"8\" height=\"16\" hspace=\"1\" align=\"absbottom\" /><img src=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/customfields.png\" width=\"8\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> ");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Shown fields")));
            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n                   " +
                    "     <tr>\r\n                            <td>\r\n                                <select nam" +
                    "e=\"customfieldsshown\" id=\"customfieldsshown\" size=\"24\" multiple=\"multiple\">\r\n                  " +
                    "                  ");
            
                                    // Walks the tokens in their given order, so the shown list
                                    // keeps the saved order rather than being sorted.
                                    foreach (var cf in current)
                                    {
                                        // A custom-field token whose id is not in the dictionary
                                        // is skipped without output. A non-numeric id after the
                                        // digit makes int.Parse throw. Tokens that start with any
                                        // character other than '1' or '2' are ignored.
                                        if (cf[0] == '2' && customFields.ContainsKey(int.Parse(cf.Substring(1))))
                                        {
                                    
            __w.Write("\r\n                                            <option rel=\"2\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(customFields[int.Parse(cf.Substring(1))].HDCustomFieldID));
            __w.Write("\" title=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(customFields[int.Parse(cf.Substring(1))].GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(customFields[int.Parse(cf.Substring(1))].GetNameTranslation()));
            __w.Write("</option>\r\n                                        ");
            
                                        }
                                        else if (cf[0] == '1')
                                        {
                                    
            __w.Write("\r\n                                            <option rel=\"1\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(cf.Substring(1))));
            __w.Write("\">");
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do(((LS.Enums.FilterType)int.Parse(cf.Substring(1))).GetDescription())));
            __w.Write("</option>\r\n                                        ");
            
                                        }
                                    }
                                
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n           " +
                    "             </tr>\r\n                    </table>\r\n                </td>\r\n           " +
                    " </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>&nbsp;</" +
                    "td>\r\n                <td align=\"center\">\r\n                    <a href=\"\" id=\"btn-up" +
                    "\" class=\"btn\">&#9650;</a>\r\n                    &nbsp;\r\n                    <a href=\"\" i" +
                    "d=\"btn-down\" class=\"btn\">&#9660;</a>\r\n                </td>\r\n            </tr>\r\n    " +
                    "    </table>\r\n        <input type=\"hidden\" id=\"selectedcustomfields\" name=\"selectedcu" +
                    "stomfields\" value=\"");
            // Starts with the raw "current" string, HTML-encoded so that it stays intact as an
            // attribute value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["current"]));
            __w.Write("\"/>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemplatetext() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmchangetemplatetext = @__ctrl;
            @__ctrl.ID = "frmchangetemplatetext";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // All content of this form comes from __Renderfrmchangetemplatetext.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemplatetext));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the edit form for the ticket template whose id is in the "id" request value: its
        /// name, text, category and the attachments already stored for it.
        /// </summary>
        private void __Renderfrmchangetemplatetext(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n        ");
            
            // The template must exist: an unknown id leaves dt empty, and dt.Rows[0] below throws.
            System.Data.DataTable dt = LS.DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            // Every category is loaded, so all of them appear as options in the category select.
            var categories = LS.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
            
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-si" +
                    "ze:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</" +
                    "td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            // The name is HTML-encoded into the value attribute, so quotes in a template name
            // cannot end the attribute early.
            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["name"]));
            __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n             " +
                    "   <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><" +
                    "textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name" +
                    "=\"templatetext\" data-encode=\"1\">");
            // The stored text first passes through ParseImagesInText together with the template
            // id, then is HTML-encoded so the textarea shows it literally. "id" must parse as an
            // int or this line throws.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.CF.Helpdesk.TicketTemplateActions.ParseImagesInText(
                        dt.Rows[0]["text"].ToString(), int.Parse(Request["id"]))));
            __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"paste" +
                    "Btn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"" +
                    "");
            __w.Write(LS.General.PathPrefix());
            // The placeholder names in this hint are written as fixed text; only the lightbulb
            // image path depends on PathPrefix.
            __w.Write("images/lightbulb.png\"/><span class=\"blueText\"> &nbsp;Hint: You can add following varia" +
                    "bles to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;" +
                    "&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% ," +
                    " %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n                    <td><label fo" +
                    "r=\"templatecategory\">");
            __w.Write(LS.Tr.Do("Category"));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"templ" +
                    "atecategory\" name=\"templatecategory\">\r\n                            ");
            foreach (System.Data.DataRow category in categories.Rows) { 
            __w.Write("\r\n                                    <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(category["categoryid"]));
            __w.Write("\" ");
            // Ids are compared in their string form, so columns with different numeric types still
            // match. The option for the template's own category is marked selected; if no category
            // row matches, no option is selected.
            if (category["categoryid"].ToString() == dt.Rows[0]["categoryid"].ToString()) { 
            __w.Write("selected=\"selected\"");
            } 
            __w.Write(">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(category["name"]));
            __w.Write("</option> \r\n                                ");
            } 
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </t" +
                    "r>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templat" +
                    "efiles\">");
            __w.Write(LS.Tr.Do("Files"));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"pos" +
                    "ition: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
            __w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\">" +
                    "<img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(LS.Tr.Do("Add attachment"));
            __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatefi" +
                    "les\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n                 " +
                    "       </div>\r\n                    </td>\r\n                    <td>&nbsp;</td>\r\n       " +
                    "         </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
             
                // Existing attachments sit in the temp attachments folder under names of the form
                // "<templateid>_<filename>". If that folder does not exist, the whole file list is
                // left out of the markup.
                string templatedir = LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.TempAttachments);
                if (System.IO.Directory.Exists(templatedir))
                {
                    System.IO.DirectoryInfo td = new System.IO.DirectoryInfo(templatedir);
                    var id = int.Parse(Request["id"]);
                    // The pattern matches only files whose name starts with this template's id
                    // followed by an underscore.
                    System.IO.FileInfo[] Files = td.GetFiles(id + "_*");
                    // The cut strips the "<id>_" prefix from each name. For example, with id "12"
                    // and file "12_report.pdf", cut is 3 and the shown name is "report.pdf".
                    int cut = Request["id"].Length + 1;
                
            // The list is rendered hidden. Each entry's data-name keeps the full stored name with
            // its prefix, while the title and the bold text show the stripped name.
            __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
            foreach (System.IO.FileInfo CurFile in Files) { 
            __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(CurFile.Name));
            __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class" +
                    "=\"MultiFile-title\" title=\"File selected: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(CurFile.Name.Substring(cut, CurFile.Name.Length - cut)));
            __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The icon file is chosen from the stripped name, so it depends on the original file
            // name rather than on the id prefix.
            __w.Write(LS.General.GetIcon(CurFile.Name.Substring(cut, CurFile.Name.Length - cut)));
            __w.Write("\" alt=\"\"/><b>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(CurFile.Name.Substring(cut, CurFile.Name.Length - cut)));
            __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
            } 
            __w.Write("\r\n            </ul>\r\n        ");
            } 
            // The CSRF markup is written once, after the file list, whether or not the attachments
            // folder existed.
            __w.Write(LS.General.GetCsrfHtml());
            // These hidden fields start empty or at "0" and are posted along with the visible
            // inputs.
            __w.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/>" +
                    "\r\n        <input type=\"hidden\" id=\"inlineattachmentste\" name=\"inlineattachmentste" +
                    "\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete" +
                    "\" value=\"\"/>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(helpdesk_helpdeskactions_aspx __ctrl) {
            // The response uses UTF-8. View state is turned off, and event validation is off, so
            // posted values are not checked against the controls that were rendered.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is initialised before any form is built.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // The order of the AddParsedSubObject calls fixes the order of the forms among the
            // page's children.
            @__ctrl1 = this.__BuildControlfrmAssignTicket();
            __ctrl.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControlfrmchangetypes();
            __ctrl.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlfrmchangepriorities();
            __ctrl.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.__BuildControlfrmrenamefilter();
            __ctrl.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.__BuildControladdassetfrm();
            __ctrl.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.__BuildControledittickfrm();
            __ctrl.AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7;
            @__ctrl7 = this.__BuildControlselectknowledgefrm();
            __ctrl.AddParsedSubObject(@__ctrl7);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8;
            @__ctrl8 = this.__BuildControleditnotefrm();
            __ctrl.AddParsedSubObject(@__ctrl8);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9;
            @__ctrl9 = this.__BuildControlfrmedittickclient();
            __ctrl.AddParsedSubObject(@__ctrl9);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl10;
            @__ctrl10 = this.__BuildControleditnotehistoryfrm();
            __ctrl.AddParsedSubObject(@__ctrl10);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl11;
            @__ctrl11 = this.__BuildControlchangeslafrm();
            __ctrl.AddParsedSubObject(@__ctrl11);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl12;
            @__ctrl12 = this.__BuildControlcustomslafrm();
            __ctrl.AddParsedSubObject(@__ctrl12);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl13;
            @__ctrl13 = this.__BuildControlcustomfieldselect();
            __ctrl.AddParsedSubObject(@__ctrl13);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl14;
            @__ctrl14 = this.__BuildControlduplicateticketfrm();
            __ctrl.AddParsedSubObject(@__ctrl14);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl15;
            @__ctrl15 = this.__BuildControladdfromoutsidefrm();
            __ctrl.AddParsedSubObject(@__ctrl15);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl16;
            @__ctrl16 = this.__BuildControladdassetnewticketfrm();
            __ctrl.AddParsedSubObject(@__ctrl16);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl17;
            @__ctrl17 = this.__BuildControlselectclientfrm();
            __ctrl.AddParsedSubObject(@__ctrl17);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl18;
            @__ctrl18 = this.__BuildControlremoveccclientfrm();
            __ctrl.AddParsedSubObject(@__ctrl18);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl19;
            @__ctrl19 = this.__BuildControlfrmSelectSubscriber();
            __ctrl.AddParsedSubObject(@__ctrl19);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl20;
            @__ctrl20 = this.__BuildControlsubmitemailfrm();
            __ctrl.AddParsedSubObject(@__ctrl20);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl21;
            @__ctrl21 = this.__BuildControl__control2();
            __ctrl.AddParsedSubObject(@__ctrl21);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl22;
            @__ctrl22 = this.__BuildControlselecttemplatefrm();
            __ctrl.AddParsedSubObject(@__ctrl22);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl23;
            @__ctrl23 = this.__BuildControlchangefooterfrm();
            __ctrl.AddParsedSubObject(@__ctrl23);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl24;
            @__ctrl24 = this.__BuildControlfrmAddSubscription();
            __ctrl.AddParsedSubObject(@__ctrl24);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl25;
            @__ctrl25 = this.__BuildControlfrmAddCustomFollowup();
            __ctrl.AddParsedSubObject(@__ctrl25);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl26;
            @__ctrl26 = this.__BuildControladdtemplatefrm();
            __ctrl.AddParsedSubObject(@__ctrl26);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl27;
            @__ctrl27 = this.__BuildControladdclientfrm();
            __ctrl.AddParsedSubObject(@__ctrl27);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl28;
            @__ctrl28 = this.__BuildControlfrmChangeteams();
            __ctrl.AddParsedSubObject(@__ctrl28);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl29;
            @__ctrl29 = this.__BuildControlfrmEditDescription();
            __ctrl.AddParsedSubObject(@__ctrl29);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl30;
            @__ctrl30 = this.__BuildControleditsubjecthistoryfrm();
            __ctrl.AddParsedSubObject(@__ctrl30);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl31;
            // The three forms whose render methods are shown above are added last, as numbers 31,
            // 32 and 33.
            @__ctrl31 = this.__BuildControlsettimeworkedfrm();
            __ctrl.AddParsedSubObject(@__ctrl31);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl32;
            @__ctrl32 = this.__BuildControlselectcustomfieldsfrm();
            __ctrl.AddParsedSubObject(@__ctrl32);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl33;
            @__ctrl33 = this.__BuildControlfrmchangetemplatetext();
            __ctrl.AddParsedSubObject(@__ctrl33);
            // Set after all forms are added, this delegate takes over rendering of the page
            // itself.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
    }
}
