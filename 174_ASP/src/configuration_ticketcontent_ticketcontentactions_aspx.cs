/*
 * Writes the markup for the popup forms that configure ticket content: editing an existing ticket
 * template, adding a new template, and entering values for a custom field. It also builds the
 * HtmlForm controls that host these forms. Each builder creates an HtmlForm, stores it in a page
 * field, and sets it to post as multipart form data. It then attaches a render delegate, so the
 * matching __Render method writes the form's inner HTML straight to the HtmlTextWriter. The render
 * methods read Request["id"] and query the database through DB while writing, so the id must be
 * present before rendering starts. The template edit form also lists files in the tickets folder
 * whose names start with that id followed by an underscore.
 */
namespace ASP {
    using LS;
    using LS.CF.Helpdesk;
    using System.Web;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Newtonsoft.Json;
    
    
    #line 2 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, IHttpHandler {
        
        #line hidden
        /// <summary>
        /// Writes the inner HTML of the template edit form. It loads the template named by
        /// Request["id"] and fills the name, text and category controls from its single row. It
        /// lists all categories and marks the template's own category as selected. When the tickets
        /// folder exists, it emits a hidden list of the files already stored for the template.
        /// Every value read from the database or the file system goes through
        /// HttpUtility.HtmlEncode, except the category ids written into option values.
        /// </summary>
        private void __Renderfrmchangetemplatetext(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 3 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(" \r\n        ");
            
            #line default
            #line hidden
            
            #line 4 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                // The id is passed as a query parameter, not concatenated into the SQL. The code
                // below only ever reads Rows[0], so it expects the id to match exactly one
                // template; with no matching row, Rows[0] throws and the form is not rendered.
                DataTable templates = DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", Request["id"]) });
                // Loads every template category, with no filter, to fill the select list. Its rows
                // are also compared against this template's categoryid to choose the selected
                // option.
                DataTable templatecategories = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories", new IDbDataParameter[] {});
            
            #line default
            #line hidden
            
            #line 6 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">" +
                    "\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n    " +
                    "                <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            
            #line 12 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Encoding the stored name keeps quotes or angle brackets in it from closing the value
            // attribute early.
            __w.Write(HttpUtility.HtmlEncode(templates.Rows[0]["name"]));
            
            #line default
            #line hidden
            __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n             " +
                    "   <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <t" +
                    "d><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" n" +
                    "ame=\"templatetext\" data-encode=\"1\">");
            
            #line 15 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Before encoding, the stored text goes through
            // TicketTemplateActions.ParseImagesInText together with the numeric template id.
            // int.Parse throws a FormatException when the id is not an integer, so a non-numeric
            // id fails here even though the query above accepted it as a string.
            __w.Write(HttpUtility.HtmlEncode(TicketTemplateActions.ParseImagesInText(templates.Rows[0]["text"].ToString(), int.Parse(Request["id"]))));
            
            #line default
            #line hidden
            __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=" +
                    "\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><t" +
                    "d><img src=\"");
            
            #line 17 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // PathPrefix is written in front of every images/ URL on this page, so the icons
            // resolve relative to it rather than to the page's folder.
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // The hint lists the placeholder tokens, each wrapped in percent signs, that the
            // template text may contain.
            __w.Write("images/lightbulb.png\"/><span style=\"color: var(--text-link-pure)\"> &nbsp;Hint: You ca" +
                    "n add following variables to automatically insert user and/or agent informati" +
                    "on : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL%" +
                    " , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n             " +
                    "       <td><label for=\"templatecategory\">");
            
            #line 18 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Tr.Do returns the translated label, encoded for HTML text where quotes need no
            // escaping. That is enough here because the result lands between tags, not inside an
            // attribute.
            __w.Write(Tr.Do("Category", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"te" +
                    "mplatecategory\" name=\"templatecategory\">\r\n                            ");
            
            #line 23 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                                // Writes one option per category row, in the order the query
                                // returns them.
                                foreach (System.Data.DataRow dr in templatecategories.Rows)
                                {
                                    
            
            #line default
            #line hidden
            
            #line 26 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write("\r\n                                    <option value=\"");
            
            #line 27 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(dr["categoryid"]);
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 27 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Both sides are compared as strings, so a numeric id and its text form match; for
            // example 3 and "3" both become "3". Only an option whose id matches the template's
            // categoryid gets selected="selected".
            if (dr["categoryid"].ToString() == templates.Rows[0]["categoryid"].ToString()){ 
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 27 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
             } 
            
            #line default
            #line hidden
            __w.Write(">");
            
            #line 27 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The category name is shown as the option text and is encoded because it comes from
            // the database.
            __w.Write(HttpUtility.HtmlEncode(dr["name"]));
            
            #line default
            #line hidden
            __w.Write("</option> \r\n                                ");
            
            #line 28 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                                }
                            
            
            #line default
            #line hidden
            // Starts the attachments row. The visible control is a styled link, and the real file
            // input follows it.
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                <" +
                    "/tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templ" +
                    "atefiles\">");
            
            #line 37 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(Tr.Do("Files", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"po" +
                    "sition: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title" +
                    "=\"");
            
            #line 39 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The translated drag-and-drop hint goes into the link's title attribute and shows as
            // its tooltip.
            __w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;" +
                    "\"><img alt=\"\" src=\"");
            
            #line 39 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 39 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(Tr.Do("Add attachment", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            // The file input has zero size and zero opacity, so only the attachment link above is
            // seen. The class "multi" and the name templatefiles are what the posted files are
            // sent under.
            __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatef" +
                    "iles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n            " +
                    "            </div>\r\n                    </td>\r\n                    <td>&nbsp;</td" +
                    ">\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
            
            #line 48 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Writes the CSRF markup from General.GetCsrfHtml inside the form, so it is posted
            // together with the other fields.
            __w.Write(General.GetCsrfHtml());
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 49 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                // The list of existing attachments is written only when the tickets folder exists;
                // if it does not, no currentfiles element is emitted at all.
                if(System.IO.Directory.Exists(Enums.FolderMethods.GetPath(Enums.LSFolder.Tickets))){
                    System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Enums.FolderMethods.GetPath(Enums.LSFolder.Tickets));
                    // The id is parsed again here, so a non-numeric id also throws a
                    // FormatException in this block.
                    int templateId = int.Parse(Request["id"]);
                    // Matches files named with the id, then an underscore, then anything. For id
                    // 12 the pattern is "12_*", which matches "12_report.pdf" but not
                    // "123_report.pdf", because the underscore must come right after the id.
                    System.IO.FileInfo[] Files = directoryInfo.GetFiles(templateId.ToString() + "_*");
                    // The number of characters to skip to reach the display name: the id's length
                    // plus one for the underscore. For id "12" this is 3, so
                    // "12_report.pdf".Substring(3) gives "report.pdf".
                    int touse = Request["id"].Length + 1;
            
            #line default
            #line hidden
            
            #line 53 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The list starts hidden with display: none, and each entry in it describes one file
            // already stored for the template.
            __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
            
            #line 55 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                    // Writes one list item per matching file, in the order GetFiles returns them.
                    foreach(System.IO.FileInfo fileInfo in Files){
                    
            
            #line default
            #line hidden
            
            #line 57 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
            
            #line 58 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // data-name carries the full stored file name, id prefix included, while the title and
            // the visible text below use the name with the prefix removed.
            __w.Write(HttpUtility.HtmlEncode(fileInfo.Name));
            
            #line default
            #line hidden
            // The "x" link is written next to each existing file; its href is "#", so clicking it
            // does not navigate.
            __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class" +
                    "=\"MultiFile-title\" title=\"File selected: ");
            
            #line 60 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Substring(touse, Length - touse) returns everything after the id and underscore, so
            // the tooltip shows the name as it was uploaded.
            __w.Write(HttpUtility.HtmlEncode(fileInfo.Name.Substring(touse, fileInfo.Name.Length - touse)));
            
            #line default
            #line hidden
            __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 60 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/");
            
            #line 60 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // General.GetIcon receives the shortened name, and its result is appended to images/
            // as the icon file name.
            __w.Write(HttpUtility.HtmlEncode(General.GetIcon(fileInfo.Name.Substring(touse, fileInfo.Name.Length - touse))));
            
            #line default
            #line hidden
            __w.Write("\" alt=\"\"/><b>");
            
            #line 60 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(HttpUtility.HtmlEncode(fileInfo.Name.Substring(touse, fileInfo.Name.Length - touse)));
            
            #line default
            #line hidden
            __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
            
            #line 62 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                    } 
                
            
            #line default
            #line hidden
            // Closes the list inside the folder-exists branch; the closing brace of that branch
            // follows.
            __w.Write("\r\n            </ul>\r\n        ");
            
            #line 65 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            
                }
            
            
            #line default
            #line hidden
            // The hidden fields are always written, whether or not the folder exists:
            // templatetextEncoded starts empty, inlineattachments starts at "0", and filestodelete
            // starts empty. All three are posted with the form.
            __w.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/" +
                    ">\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments" +
                    "\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"files" +
                    "todelete\" value=\"\"/>\r\n    ");
            
            #line default
            #line hidden
        }
        
        #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        
        #line default
        #line hidden
        
        #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        /// <summary>
        /// Creates the form that hosts the add-template markup. DebuggerNonUserCode makes the
        /// debugger step over this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // When HttpRuntime.WebObjectActivator is set, the form is requested from it, so a
            // registered service provider can supply the instance; otherwise a plain HtmlForm is
            // constructed.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Assigning the page field lets other page code reach the form under the name
            // addtemplatefrm.
            this.addtemplatefrm = @__ctrl;
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.ID = "addtemplatefrm";
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.Method = "post";
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The multipart/form-data encoding is required for the file input inside this form to
            // upload file contents. The popup class is set through IAttributeAccessor because
            // HtmlForm has no property for it.
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            ((System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("style", "max-width: 1000px;");
            
            #line default
            #line hidden
            
            #line 70 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // With a render delegate set, the form writes its contents by calling
            // __Renderaddtemplatefrm instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 65 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        
        #line default
        #line hidden
        
        #line 65 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        /// <summary>
        /// Writes the blank version of the template form. It makes no database call and reads no
        /// request value. It uses the same field names and hidden inputs as the edit form. Unlike
        /// the edit form, it has no category select, and both name and text carry the required
        /// class.
        /// </summary>
        private void __Renderaddtemplatefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 66 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(" \r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-s" +
                    "ize:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Nam" +
                    "e:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" styl" +
                    "e=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n              " +
                    "  <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <t" +
                    "d><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" id=\"templatetext\" name=\"templ" +
                    "atetext\" class=\"text required\" data-encode=\"1\"></textarea></td>\r\n             " +
                    "   </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"><" +
                    "/td></tr>\r\n                <tr><td></td><td><img src=\"");
            
            #line 74 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/lightbulb.png\"/><span style=\"color: var(--text-link-pure);\"> &nbsp;Hint: You ca" +
                    "n add following variables to automatically insert user and/or agent informati" +
                    "on : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL%" +
                    " , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n             " +
                    "       <td valign=\"top\"><label for=\"templatefiles\" style=\"width: 55px;\">");
            
            #line 75 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(Tr.Do("Files", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"po" +
                    "sition: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title" +
                    "=\"");
            
            #line 77 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-bottom: 5px\"><img alt=\"" +
                    "\" src=\"");
            
            #line 77 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 77 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(Tr.Do("Add attachment", Tr.TranslationEncoding.HTML_WITHOUT_QUOTES));
            
            #line default
            #line hidden
            __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatef" +
                    "iles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n            " +
                    "            </div>\r\n                    </td>\r\n                </tr>\r\n            " +
                    "</tbody>\r\n        </table>\r\n        ");
            
            #line 83 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The CSRF markup is emitted here too, so a posted add-template form includes it.
            __w.Write(General.GetCsrfHtml());
            
            #line default
            #line hidden
            // Writes the same three hidden fields as the edit form, with the same starting values:
            // an empty text, "0" and an empty delete list.
            __w.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/" +
                    ">\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments" +
                    "\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"files" +
                    "todelete\" value=\"\"/>\r\n    ");
            
            #line default
            #line hidden
        }
        
        #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        
        #line default
        #line hidden
        
        #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        /// <summary>
        /// Creates the form that hosts the custom-field value inputs, following the same steps as
        /// the add-template builder but without a style attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdvaluefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Exposes the form through the page field addvaluefrm.
            this.addvaluefrm = @__ctrl;
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.ID = "addvaluefrm";
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.Method = "post";
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Routes the form's rendering to __Renderaddvaluefrm.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddvaluefrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 83 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        
        #line default
        #line hidden
        
        #line 83 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        /// <summary>
        /// Writes a table of five value rows for a custom field, an add button, a hidden
        /// delimited-input textarea, and two hidden fields. The hidden type field holds the type of
        /// the custom field whose fieldid equals Request["id"].
        /// </summary>
        private void __Renderaddvaluefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 84 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(" \r\n        \r\n        <p>Values:</p>\r\n        <div id=\"manualfieldinput\">\r\n        " +
                    "    <table id=\"valuestable\" style=\"width: 100%; margin: 0px; padding: 0px;\">\r\n  " +
                    "              ");
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The loop runs for i from 1 to 5, giving five rows. In each row the names are
            // suffixed with i; for example i = 1 gives color1, color21 and val1, because "color2"
            // and the index are simply joined.
            for (int i = 1; i < 6; i++){
            
            #line default
            #line hidden
            
            #line 88 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write("\r\n                    <tr class=\"addcustomvalues\">\r\n                        <t" +
                    "d><div class=\"customfieldcolorselects\" style=\"margin-top: -6px; display:none;fl" +
                    "oat:right;\">\r\n                            <input type=\"hidden\" class=\"colors" +
                    "\" id=\"color");
            
            #line 90 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(HttpUtility.HtmlEncode(i));
            
            #line default
            #line hidden
            __w.Write("\" name=\"color");
            
            #line 90 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(HttpUtility.HtmlEncode(i));
            
            #line default
            #line hidden
            __w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
            
            #line 90 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(HttpUtility.HtmlEncode(i));
            
            #line default
            #line hidden
            __w.Write("\" name=\"color2");
            
            #line 90 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(HttpUtility.HtmlEncode(i));
            
            #line default
            #line hidden
            __w.Write("\"/>\r\n                            <img alt=\"\" src=\"");
            
            #line 91 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // Each row starts with a white color swatch image inside a hidden div.
            __w.Write("images/dynamic/FFFFFF.png\" width=\"16\" height=\"16\"/>\r\n                            " +
                    "</div>\r\n                        </td>\r\n                        <td>\r\n       " +
                    "                     <input style=\"width: 160px;\" class=\"nospecialsigns\" type=" +
                    "\"text\" id=\"Text1\" name=\"val");
            
            #line 94 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Writes the text input's name as "val" followed by the row index.
            __w.Write(HttpUtility.HtmlEncode(i));
            
            #line default
            #line hidden
            __w.Write("\"/>\r\n                        </td>\r\n                    </tr> \r\n    " +
                    "            ");
            
            #line 96 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            } 
            
            #line default
            #line hidden
            __w.Write("\r\n            </table>\r\n            <a style=\"margin-left: 3px;\" href=\"#\" id=" +
                    "\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
            
            #line 98 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // nroffields is fixed at 5 to match the loop bound above. If the number of rendered
            // rows changes, this value must change with it. The delimitedfieldinput textarea
            // starts empty and hidden.
            __w.Write("images/plus.png\" alt=\"add value field\" width=\"10\" height=\"10\"/></a>\r\n        <" +
                    "/div>\r\n        <textarea id=\"delimitedfieldinput\" name=\"delimitedfieldinput\" st" +
                    "yle=\"display: none;\"></textarea>\r\n        \r\n        <input type=\"hidden\" id=\"n" +
                    "roffields\" name=\"nroffields\" value=\"5\"/>\r\n        <input type=\"hidden\" id=\"typ" +
                    "e\" name=\"type\" value=\"");
            
            #line 102 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Reads the type column of the custom field whose fieldid matches the request id,
            // converts it to a string, and encodes it into the hidden type field.
            __w.Write(HttpUtility.HtmlEncode(DB.ExecuteScalar("SELECT type FROM htblcustomfields WHERE fieldid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", Request["id"]) }).ToString()));
            
            #line default
            #line hidden
            __w.Write("\"/>\r\n    ");
            
            #line default
            #line hidden
        }
        
        #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        
        #line default
        #line hidden
        
        #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
        /// <summary>
        /// Creates the form for the ticket type delete popup, using the same activator fallback,
        /// post method, multipart encoding and popup class as the other builders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldeltickettypefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line default
            #line hidden
            
            #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // Exposes the form through the page field deltickettypefrm.
            this.deltickettypefrm = @__ctrl;
            
            #line default
            #line hidden
            
            #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.ID = "deltickettypefrm";
            
            #line default
            #line hidden
            
            #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.Method = "post";
            
            #line default
            #line hidden
            
            #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 105 "C:\bt\781002\aspnet_server\system\LSWeb\configuration\ticketcontent\ticketcontentactions.aspx"
            // The form's contents are written by __Renderdeltickettypefrm when it renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdeltickettypefrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
    }
}
