/*
 * Builds the HTML for the popup forms on the ticket-content configuration page: editing an
 * existing template, adding a template, adding values to a custom field, and deleting a ticket
 * type. Each build method creates an HtmlForm, stores it in a page field and sets its ID, POST
 * method and multipart encoding. It then binds a render method through SetRenderMethodDelegate,
 * and that method writes the form's inner markup straight to the HtmlTextWriter. The
 * edit-template, add-value and ticket-type forms all key off the "id" request value, which the
 * template and value renderers use for database lookups and file matching. Both template forms end
 * with the same three hidden inputs, so either form posts the same set of fields.
 */
using System.Data;
using LS;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.CF.Helpdesk;

namespace ASP
{
public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Fills the edit-template form from the template row chosen by Request["id"]. The row must
    /// exist, because only dt.Rows[0] is read; an empty result makes that index throw. The id must
    /// also be an integer, because it is passed to int.Parse both for image parsing and for the
    /// attachment file pattern.
    /// </summary>
    private void __Renderfrmchangetemplatetext(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write(" \r\n        ");
        // The query reads only name, text and categoryid. These fill the name input, the textarea
        // and the preselected category below.
        DataTable dt = DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", DB.NewDBParameter("@p1", (Request["id"])));
        // Every template category is loaded for the select list. If the table is empty, the select
        // has no options.
        DataTable dh = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
        __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
        __w.Write(HttpUtility.HtmlEncode((dt.Rows[0]["name"])));
        __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name=\"templatetext\" data-encode=\"1\">");
        // The stored text first goes through TicketTemplateActions.ParseImagesInText with the
        // numeric template id, and the result is then HTML-encoded. This keeps markup in the
        // template text inside the textarea instead of ending it early. A non-numeric id throws
        // FormatException here.
        __w.Write(HttpUtility.HtmlEncode(TicketTemplateActions.ParseImagesInText(dt.Rows[0]["text"].ToString(), int.Parse(Request["id"]))));
        __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
        __w.Write(General.PathPrefix());
        __w.Write("images/lightbulb.png\"/><span style=\"color: var(--text-link-pure)\"> &nbsp;Hint: You can add following variables to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n                    <td><label for=\"templatecategory\">");
        __w.Write(Tr.Do("Category"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"templatecategory\" name=\"templatecategory\">\r\n                            ");
        // One option is written per category row. Its value is the raw categoryid and its label is
        // the encoded category name.
        foreach (DataRow cate201 in dh.Rows)
        {
            __w.Write("\r\n                                    <option value=\"");
            __w.Write((cate201["categoryid"]));
            __w.Write("\" ");
            // The two ids are compared as strings, so this works whatever numeric type each query
            // returns. If no category matches the template's categoryid, no option carries
            // selected and the browser shows the first one.
            if (cate201["categoryid"].ToString() == dt.Rows[0]["categoryid"].ToString()) { __w.Write("selected=\"selected\""); }
            __w.Write(">");
            __w.Write(HttpUtility.HtmlEncode((cate201["name"])));
            __w.Write("</option> \r\n                                ");
        }
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\">");
        __w.Write(Tr.Do("Files"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
        __w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"");
        __w.Write(General.PathPrefix());
        __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        __w.Write(Tr.Do("Add attachment"));
        __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatefiles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n                        </div>\r\n                    </td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
        // The CSRF markup is written inside the form, so it is posted along with the other fields.
        __w.Write(General.GetCsrfHtml());
        __w.Write("\r\n        ");
        // Existing attachments are listed only when the templates settings folder exists.
        // Otherwise the currentfiles list is left out entirely.
        if (Directory.Exists(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.Settings_Templates)))
        {
            DirectoryInfo dir = new DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.Settings_Templates));
            // Attachment files are named "<id>_<original name>", and the pattern picks out those
            // for this template. For example, id "12" gives "12_*", which matches "12_report.pdf"
            // but not "123_report.pdf", because the underscore must follow the id directly.
            FileInfo[] i = dir.GetFiles(int.Parse(Request["id"]) + "_*");
            // nr is the length of the id text plus one for the underscore, so it is the prefix
            // length to strip. For "12_report.pdf", nr is 3, and Substring(3, 13 - 3) yields
            // "report.pdf".
            int nr = Request["id"].Length + 1;
            __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
            foreach (FileInfo fi in i)
            {
                // data-name keeps the full stored file name, prefix included, so it identifies the
                // file on disk. The title, icon lookup and bold label all use the stripped
                // original name.
                __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
                __w.Write(HttpUtility.HtmlEncode(fi.Name));
                __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class=\"MultiFile-title\" title=\"File selected: ");
                __w.Write(HttpUtility.HtmlEncode(fi.Name.Substring(nr, fi.Name.Length - nr)));
                __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/");
                // General.GetIcon receives the stripped name, and its result is used as a file
                // under images/.
                __w.Write(HttpUtility.HtmlEncode(General.GetIcon(fi.Name.Substring(nr, fi.Name.Length - nr))));
                __w.Write("\" alt=\"\"/><b>");
                __w.Write(HttpUtility.HtmlEncode(fi.Name.Substring(nr, fi.Name.Length - nr)));
                __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
            }
            __w.Write("\r\n            </ul>\r\n        ");
        }
        // These hidden inputs start empty, "0" and empty. The edit and add forms write the same
        // three, so a post from either carries the same field names.
        __w.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/>\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
    }
    /// <summary>
    /// Creates the add-template form. If HttpRuntime.WebObjectActivator is configured, the form
    /// comes from that service provider; otherwise it is constructed directly. It is stored in
    /// addtemplatefrm before its properties are set. The multipart encoding allows the file input
    /// in its markup to upload attachments.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
            __ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
        this.addtemplatefrm = __ctrl;
        __ctrl.ID = "addtemplatefrm";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
        ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "max-width: 1000px;");
        // Binding the render delegate makes __Renderaddtemplatefrm write the form's contents when
        // the form renders.
        __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));
        return __ctrl;
    }
    /// <summary>
    /// Writes a blank version of the template form. It has no database reads, no category select,
    /// no existing-file list and no id dependency. Unlike the edit form, its textarea carries the
    /// "required" class.
    /// </summary>
    private void __Renderaddtemplatefrm(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write(" \r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" id=\"templatetext\" name=\"templatetext\" class=\"text required\" data-encode=\"1\"></textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
        __w.Write(General.PathPrefix());
        __w.Write("images/lightbulb.png\"/><span style=\"color: var(--text-link-pure);\"> &nbsp;Hint: You can add following variables to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\" style=\"width: 55px;\">");
        __w.Write(Tr.Do("Files"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
        __w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-bottom: 5px\"><img alt=\"\" src=\"");
        __w.Write(General.PathPrefix());
        __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        __w.Write(Tr.Do("Add attachment"));
        __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatefiles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
        __w.Write(General.GetCsrfHtml());
        __w.Write("\r\n        <input type=\"hidden\" id=\"templatetextEncoded\" name=\"templatetextEncoded\"/>\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
    }
    /// <summary>
    /// Creates the add-value form in the same way as the template form, but sets no style
    /// attribute. Rendering is bound to __Renderaddvaluefrm.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdvaluefrm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
            __ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
        this.addvaluefrm = __ctrl;
        __ctrl.ID = "addvaluefrm";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
        __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderaddvaluefrm));
        return __ctrl;
    }
    /// <summary>
    /// Writes a table of value inputs for the custom field given by Request["id"], plus the field's
    /// type in a hidden input.
    /// </summary>
    private void __Renderaddvaluefrm(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write(" \r\n        \r\n        <p>Values:</p>\r\n        <div id=\"manualfieldinput\">\r\n            <table id=\"valuestable\" style=\"width: 100%; margin: 0px; padding: 0px;\">\r\n                ");
        // The loop runs for i = 1 through 5, so five rows are written, which matches the
        // nroffields value of 5 below. Each row gets hidden colori and color2i inputs and a text
        // input named vali. For i = 1 these are color1, color21 and val1.
        for (int i = 1; i < 6; i++)
        {
            __w.Write("\r\n                    <tr class=\"addcustomvalues\">\r\n                        <td><div class=\"customfieldcolorselects\" style=\"margin-top: -6px; display:none;float:right;\">\r\n                            <input type=\"hidden\" class=\"colors\" id=\"color");
            __w.Write(HttpUtility.HtmlEncode(i));
            __w.Write("\" name=\"color");
            __w.Write(HttpUtility.HtmlEncode(i));
            __w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
            __w.Write(HttpUtility.HtmlEncode(i));
            __w.Write("\" name=\"color2");
            __w.Write(HttpUtility.HtmlEncode(i));
            __w.Write("\"/>\r\n                            <img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            // Each row's color preview starts as the white image under images/dynamic, and its
            // wrapping div is hidden by inline style.
            __w.Write("images/dynamic/FFFFFF.png\" width=\"16\" height=\"16\"/>\r\n                            </div>\r\n                        </td>\r\n                        <td>\r\n                            <input style=\"width: 160px;\" class=\"nospecialsigns\" type=\"text\" id=\"Text1\" name=\"val");
            __w.Write(HttpUtility.HtmlEncode(i));
            __w.Write("\"/>\r\n                        </td>\r\n                    </tr> \r\n                ");
        }
        __w.Write("\r\n            </table>\r\n            <a style=\"margin-left: 3px;\" href=\"#\" id=\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
        __w.Write(General.PathPrefix());
        // delimitedfieldinput is a hidden textarea posted beside the per-row inputs. nroffields
        // starts at 5, the number of rows written by the loop.
        __w.Write("images/plus.png\" alt=\"add value field\" width=\"10\" height=\"10\"/></a>\r\n        </div>\r\n        <textarea id=\"delimitedfieldinput\" name=\"delimitedfieldinput\" style=\"display: none;\"></textarea>\r\n        \r\n        <input type=\"hidden\" id=\"nroffields\" name=\"nroffields\" value=\"5\"/>\r\n        <input type=\"hidden\" id=\"type\" name=\"type\" value=\"");
        // The custom field's type is looked up by the same request id and HTML-encoded into the
        // hidden "type" input, so the post carries it back with the values.
        __w.Write(HttpUtility.HtmlEncode((DB.ExecuteScalar("SELECT type FROM htblcustomfields WHERE fieldid = @p1", DB.NewDBParameter("@p1", Request["id"]))).ToString()));
        __w.Write("\"/>\r\n    ");
    }
    /// <summary>
    /// Creates the delete-ticket-type form with the same activator-or-new pattern and the same
    /// method and encoding as the other forms. It is stored in deltickettypefrm and bound to
    /// __Renderdeltickettypefrm for its contents.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControldeltickettypefrm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
            __ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
        // The form is assigned to the page field before it is configured, so page code can reach
        // it through deltickettypefrm once this method returns.
        this.deltickettypefrm = __ctrl;
        __ctrl.ID = "deltickettypefrm";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
        __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderdeltickettypefrm));
        return __ctrl;
    }
}
}
