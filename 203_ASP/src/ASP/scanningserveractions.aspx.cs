/*
 * Builds the server-side controls and the hand-written markup for several small forms. The forms
 * are a scanning-text upload with a hidden submit button, a name-and-comment form, a CSV import
 * that posts into a hidden iframe, and an exclusion editor whose options come from database rows.
 * Each builder method creates one control, stores it in the matching page field, applies the
 * stylesheet skin and then sets its ID and raw attributes. A form builder adds its child controls
 * through IParserAccessor.AddParsedSubObject and installs a render delegate. That delegate writes
 * static HTML and renders the children by their index in Controls, so the order of the Add calls
 * fixes which child each index means. A static flag makes the constructor compute the wrapped file
 * dependency list only for the first instance of the type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler 
    {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page type; it is false until the first
        /// constructor has stored __fileDependencies, and after that later constructors skip the
        /// dependency setup.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Typed as object because it only holds whatever GetWrappedFileDependencies returns for
        /// the markup path and the code path; it is written once, right before __initialized
        /// becomes true.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative virtual path on every instance, but builds the dependency list
        /// only while the static flag is still false, so later requests reuse the stored result.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_scanningmethods_scanningserveractions_aspx()
        {
            // Runs before the flag check, so each instance carries the virtual path even when the
            // dependency work is skipped.
            this.AppRelativeVirtualPath = "~/Scanning/ScanningMethods/ScanningServerActions.aspx";
            if ((global::ASP.scanning_scanningmethods_scanningserveractions_aspx.@__initialized == false))
            {
                // Exactly two entries: the page markup file and its code file, both given as
                // app-relative paths starting with "~/".
                string[] fileDependencies = new string[] {
                        "~/Scanning/ScanningMethods/ScanningServerActions.aspx",
                        "~/Scanning/ScanningMethods/ScanningServerActions.aspx.cs"};
                global::ASP.scanning_scanningmethods_scanningserveractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // The flag is set only after the field is assigned, so within one thread a true
                // flag always comes with a stored dependency value.
                global::ASP.scanning_scanningmethods_scanningserveractions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the FileText upload control used by frmUploadScanningText; the form renders it
        /// as Controls[0], so this must stay the first child added there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileText()
        {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            // The condition is the literal false, so only the else branch ever runs and the
            // control is always made with new; the activator branch is dead code kept for shape.
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.FileUpload))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            }
            // The field is assigned before any property is set, so code reading FileText later
            // sees this exact instance.
            this.FileText = @__ctrl;
            // The skin is applied before ID and attributes are set, so any value set below
            // overrides what the skin supplied.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "FileText");
            // size and name go through IAttributeAccessor, so they are written as raw HTML
            // attributes rather than typed control properties.
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the btnOK submit button that frmUploadScanningText renders as Controls[1],
        /// inside a div hidden with visibility:hidden.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnOK()
        {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.btnOK = @__ctrl;
            // As with the other builders, the skin comes first, so the Text "Upload" and the btn
            // class below are not replaced by skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            // Text becomes the button's visible caption; the class attribute is a raw attribute,
            // not CssClass.
            @__ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the scanning-text upload form: post method with multipart encoding, FileText at
        /// child index 0, btnOK at index 1, and a custom render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmUploadScanningText()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmUploadScanningText = @__ctrl;
            @__ctrl.ID = "frmUploadScanningText";
            // Method is post so the file body can be sent; a get request cannot carry an uploaded
            // file.
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmUploadScanningText";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // multipart/form-data is the encoding browsers need to include the bytes of a file
            // input in the posted body; without it only the file name would arrive.
            @__ctrl.Enctype = "multipart/form-data";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The order of these two Add calls gives the indices the render delegate uses:
            // FileText becomes Controls[0] and btnOK becomes Controls[1]; swapping them would swap
            // where each control appears.
            global::System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlFileText();
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Button @__ctrl2 = this.@__BuildControlbtnOK();
            @__parser.AddParsedSubObject(@__ctrl2);
            // With a render delegate set, the form renders its children only where
            // __RenderfrmUploadScanningText calls RenderControl, not in its default sequence.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmUploadScanningText));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the upload form body: an extensions note, a table with the file input, a span for
        /// the request's error text, the button in a hidden div, and a hidden loading indicator.
        /// </summary>
        private void @__RenderfrmUploadScanningText(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>Accepted file extensions: .csv and .txt</td>\r\n    " +
                    "        </tr>\r\n        </table>\r\n        <table width=\"100%\">\r\n             <tr>\r\n  " +
                    "               <td>File location: </td>\r\n                 <td style=\"text-align: right\">" +
                    "");
            // Index 0 is FileText because it was added first in
            // __BuildControlfrmUploadScanningText.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span class=" +
                    "\"rred\">");
            @__w.Write(
System.Web.HttpUtility.HtmlEncode(
Server.HtmlEncode(Request["error"])
)
);
            // visibility:hidden keeps the button in the form and in the layout but not visible; it
            // still submits the form if clicked by script.
            @__w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
            // Index 1 is btnOK, the second child added.
            parameterContainer.Controls[1].RenderControl(@__w);
            // The loading block starts hidden and has the id loading, so showing it is left to
            // whatever changes its style on the client.
            @__w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertica" +
                    "l-align: central\" id=\"loading\" >\r\n            <img class=\"loadingGif\" src=\"");
            // The encoded path prefix is joined directly to "images/loading.gif", so the prefix
            // has to end with a separator for the URL to be well-formed.
            @__w.Write(
System.Web.HttpUtility.HtmlEncode(
global::LS.General.PathPrefix()
)
);
            @__w.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span>Processing Fi" +
                    "le ...</span>\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Creates the exclude text box shown in Form4; the name attribute and the required netbios
        /// classes are plain markup, and nothing here checks the value on the server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlexclude()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.exclude = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "exclude";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "exclude");
            // CssClass takes two space-separated classes, so the element renders with
            // class="required netbios".
            @__ctrl.CssClass = "required netbios";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 200px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds Form4 from literal HTML around the exclude text box; with no render delegate, the
        /// three children render in the order they are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm4()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form4 = @__ctrl;
            @__ctrl.ID = "Form4";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // First literal: opens the table and the label row; the text box follows it as the
            // second child.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n      \r\n    <table>\r\n        <tr>\r\n            <td><label for=\"excl" +
                        "ude\">Computer Netbios Name :</label></td>\r\n            <td>"));
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControlexclude();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Closing literal: adds the comment textarea and an isGlobal checkbox checked by
            // default; per HTML, a checkbox posts isGlobal=true only while checked and sends
            // nothing when cleared.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"commen" +
                        "t\">Comment :</label></td>\r\n            <td><textarea id=\"comment\" name=\"comment\"" +
                        " rows=\"3\" cols=\"17\" style=\"width: 200px\"></textarea></td>\r\n        </tr>\r\n " +
                        "       <tr>\r\n            <td><label for=\"comment\">Add to all scanservers</label" +
                        "></td>\r\n            <td><input type=\"checkbox\" name=\"isGlobal\" value=\"true\" " +
                        "checked></td>\r\n        </tr>\r\n    </table>\r\n  "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the import FileUpload shown in importForm; accept=".csv" only filters the
        /// browser's file picker and does not limit what the server receives.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileUpload()
        {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.FileUpload))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            }
            this.FileUpload = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileUpload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("accept", ".csv");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the import form; it posts multipart data with target upload_target, so the
        /// response loads into the zero-size iframe of that name and the page itself stays in
        /// place.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlimportForm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.importForm = @__ctrl;
            @__ctrl.ID = "importForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            // This target must match the iframe name written in __RenderimportForm; if they
            // differ, the browser opens the response in a new window or tab instead.
            @__ctrl.Target = "upload_target";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // FileUpload is the only child, so it is Controls[0] in the render delegate.
            global::System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlFileUpload();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderimportForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the import form body: a label, the file input at Controls[0], the hidden iframe
        /// target and the markup from LS.General.GetCsrfHtml.
        /// </summary>
        private void @__RenderimportForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n       <div>\r\n           <table>\r\n               <tr>\r\n                   <td style=" +
                    "\"padding-right:10px;\"><label>Import File (CSV) </label></td>\r\n                   <" +
                    "td>");
            // Index 0 is the FileUpload added by __BuildControlimportForm.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n               </tr>\r\n               <iframe id=\"upload_target\" name=\"upload_t" +
                    "arget\" style=\"width:0;height:0;border:0px solid #fff;\"></iframe>\r\n           </table>" +
                    "\r\n       </div>\r\n       ");
            // Unlike the other dynamic values in this class, this result is written without
            // HtmlEncode, so it goes into the form as markup.
            @__w.Write(
global::LS.General.GetCsrfHtml()
);
            @__w.Write("\r\n   ");
        }
        
        /// <summary>
        /// Creates the excludewindows text box that addscanningexclusionfrm renders as its only
        /// child, inside the WindowsExclusions row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlexcludewindows()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.excludewindows = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "excludewindows";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "excludewindows");
            // Three classes: the same required and netbios as exclude, plus targetadd.
            @__ctrl.CssClass = "required targetadd netbios";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 250px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the exclusion form with a 320px minimum height; excludewindows is Controls[0],
        /// and all other fields are written as raw HTML by __Renderaddscanningexclusionfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdscanningexclusionfrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.addscanningexclusionfrm = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.ID = "addscanningexclusionfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "min-height: 320px;");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControlexcludewindows();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The delegate places the text box inside the WindowsExclusions row instead of at the
            // start of the form.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderaddscanningexclusionfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the exclusion editor: an exclusion-type select and one input row per type, with
        /// every row but TypeExclusions hidden at first, then the scan server chooser. Database
        /// reads happen during rendering: the server list, an event summary, and the rows of
        /// AssetExclusionReason and AssetTypes.
        /// </summary>
        private void @__Renderaddscanningexclusionfrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n    ");
// The server list is read once per render and used twice, first for the table border and later to
// choose between the checkbox list and a single hidden field.
global::System.Data.DataTable serverTable = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            @__w.Write("    \r\n    <table style=\"margin-top: 10px; margin-left: 10px; float: left; margin-r" +
                    "ight: 15px; padding-right: 10px; ");
            // Only two or more servers add the right border that separates the second table; with
            // 0 or 1 rows, the side table is not written, so no divider is drawn.
            if (serverTable .Rows.Count>1)
            {
                @__w.Write("border-right: solid 1px #dddddd;");
            }
            // No option is marked selected, so by HTML rules the first one, value 3, is the
            // initial choice; the values run 3, 4, 1, 5, 2, 6 in display order, so list position
            // and value differ.
            @__w.Write("\" id=\"ExclusionTypesTable\">\r\n        <tr>\r\n            <td style=\"vertical-align:" +
                    " top;\"><label>Exclusion type</label></td>\r\n            <td>\r\n                <selec" +
                    "t name=\"ExclusionType\" id=\"ExclusionType\" style=\"width: 250px;\">\r\n               " +
                    "     <option value=\"3\" style=\"background-image: url(");
            // Each option's background image URL is the path prefix plus an images/ file name;
            // this prefix is written without HtmlEncode, unlike the one further down.
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/mapping.png); background-repeat: no-repeat; background-position-y: center;" +
                    " padding-left: 20px; margin-left: 5px;\">Asset Type</option>\r\n                    <" +
                    "option value=\"4\" style=\"background-image: url(");
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/scanning-ip-range-16.png); background-repeat: no-repeat; background-posi" +
                    "tion-y: center; padding-left: 20px; margin-left: 5px;\">IP Address or Range</optio" +
                    "n>\r\n                    <option value=\"1\" style=\"background-image: url(");
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/cok.png); background-repeat: no-repeat; background-position-y: center; p" +
                    "adding-left: 20px; margin-left: 5px;\">Windows Computer</option>\r\n                 " +
                    "   <option value=\"5\" style=\"background-image: url(");
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/event.png); background-repeat: no-repeat; background-position-y: center;" +
                    " padding-left: 20px; margin-left: 5px;\">Windows Event</option>\r\n                    " +
                    "<option value=\"2\" style=\"background-image: url(");
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/scanning-ad-domain-16.png); background-repeat: no-repeat; background-po" +
                    "sition-y: center; padding-left: 20px; margin-left: 5px;\">Workgroup or Domain</opti" +
                    "on> \r\n                    <option value=\"6\" style=\"background-image: url(");
            @__w.Write(
global::LS.General.PathPrefix()
);
            @__w.Write("images/intune16.png); background-repeat: no-repeat; background-position-y: cent" +
                    "er; padding-left: 20px; margin-left: 5px;\">Intune</option> \r\n                </sele" +
                    "ct>                \r\n            </td>\r\n        </tr>\r\n            <tr><td></td></" +
                    "tr>\r\n        \r\n            <tr id=\"AssetExclusionReasons\">\r\n                <td><la" +
                    "bel for=\"AssetExclusionReason\">Exclusion reason</label></td>\r\n                <td>" +
                    "\r\n                    <select name=\"AssetExclusionReason\" id=\"AssetExclusionReason\"" +
                    " style=\"width: 250px;\" class=\"required assetexclusionreason\" >\r\n                  " +
                    "      <option value=\"0\" >(None selected)</option>\r\n                        ");
// Each AssetExclusionReason row becomes one option between the fixed "(None selected)" value 0 and
// "Other" value -1; a row whose id is 0 or -1 would share a value with those fixed options.
foreach (DataRow AssetExclusionReasonRow in AssetExclusionReason.Rows)
                        {
                            @__w.Write("\r\n                        <option value=\"");
                            // The option value is the row's AssetExclusionReasonId, HTML-encoded,
                            // so the posted AssetExclusionReason field carries that id.
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(AssetExclusionReasonRow["AssetExclusionReasonId"])
);
                            @__w.Write("\" >");
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(Server.HtmlEncode(AssetExclusionReasonRow["AssetExclusionReasonText"].ToString()))
);
                            @__w.Write("\r\n                        </option>\r\n                        ");
                        }
                        // The comment row starts with display:none; its textarea is named comment
                        // and carries the nospecialsigns and required classes.
                        @__w.Write(" \r\n                        <option value=\"-1\">Other</option>\r\n          " +
                    "          </select>   \r\n                </td>\r\n            </tr>\r\n            <t" +
                    "r id=\"AssetExclusionReasonComment\" style=\"display:none\">\r\n                <td vali" +
                    "gn=\"top\"><label id=\"AssetExclusionReasonCommentLabel\">Comment</label></td>\r\n        " +
                    "        <td><textarea id=\"comment\" name=\"comment\" rows=\"3\" cols=\"17\" style=\"width:" +
                    " 250px\" class=\"nospecialsigns required\"></textarea></td>\r\n            </tr>\r\n\r\n    " +
                    "    <tr id=\"DomainExclusions\" style=\"display:none\">\r\n            <td>Domain Name</t" +
                    "d>\r\n            <td colspan=\"4\">\r\n                <input type=\"text\" class=\"netbi" +
                    "os required\" name=\"domainName\" id=\"domainNameTxt\" style=\"width: 250px\"/>\r\n        " +
                    "    </td>\r\n        </tr>\r\n        \r\n\r\n        <tr id=\"IpAddressExclusions\" style=" +
                    "\"display:none\">\r\n            <td>Ip Address / Range <img align=\"absmiddle\" class=\"i" +
                    "nfoImageBalloon\" style=\"cursor: help;\" src=\"");
            // The help icon's src is the encoded path prefix plus images/unknown16.png.
            @__w.Write(
System.Web.HttpUtility.HtmlEncode(global::LS.General.PathPrefix())
);
            // The rel attribute holds entity-escaped markup, so the browser reads its value as
            // HTML text such as <b>...</b> instead of building elements from it.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1&lt;b&gt;Possible input valu" +
                    "es are IP addresses &amp; IP ranges.&lt;/b&gt;&lt;br/&gt;&lt;b&gt;Example:&lt;/b" +
                    "&gt;&lt;br/&gt; 192.168.1.1-192.168.1.25&lt;br/&gt;192.168.1.30\"/></td>\r\n            <" +
                    "td colspan=\"4\">\r\n                <input type=\"text\" name=\"IpAddress\" id=\"IPaddress" +
                    "\" style=\"width: 250px\" class=\"required ipv4orrange\" />\r\n            </td>\r\n    " +
                    "    </tr>\r\n        \r\n        <tr id=\"IntuneExclusionTypeRow\" class=\"IntuneExclusion" +
                    "s\" style=\"display:none\">\r\n            <td>Type</td>\r\n            <td colspan=\"4\">\r\n " +
                    "               <select name=\"IntuneExclusionType\" id=\"IntuneExclusionType\" style=\"wid" +
                    "th: 250px;\">\r\n                    <option value=\"Model\">Model</option>\r\n              " +
                    "      <option value=\"AssetType\">Asset type</option>\r\n                </select>\r\n     " +
                    "       </td>\r\n            </tr>\r\n        <tr id=\"IntuneModelRow\" style=\"display:none" +
                    "\">\r\n            <td>Model</td>\r\n            <td colspan=\"4\">\r\n                <input" +
                    " type=\"text\" name=\"IntuneModelTxt\" id=\"IntuneModelTxt\" style=\"width: 250px\" class=" +
                    "\"required\" />\r\n            </td>\r\n        </tr>\r\n        <tr id=\"IntuneAssetTypeRow" +
                    "\" style=\"display:none\">\r\n            <td>Asset Type</td>\r\n            <td colspan=" +
                    "\"4\">\r\n                <select name=\"IntuneAssetTypeExclusion\" id=\"IntuneAssetType" +
                    "Exclusion\" style=\"width: 250px;\" class=\"required\">\r\n                    <option val" +
                    "ue=\"200\">Android</option>\r\n                    <option value=\"201\">CellPhone</opti" +
                    "on>\r\n                    <option value=\"84\">ChromeOs</option>\r\n                    " +
                    "<option value=\"68\">IOS</option>\r\n                    <option value=\"204\">iPad</op" +
                    "tion>\r\n                    <option value=\"205\">iPod</option>\r\n                    <" +
                    "option value=\"206\">iPhone</option>\r\n                    <option value=\"11\">Linux</" +
                    "option>\r\n                    <option value=\"13\">Macintosh</option>\r\n               " +
                    "     <option value=\"-1\">Windows</option>\r\n                    <option value=\"91\">Wi" +
                    "ndowsPhone</option>\r\n                </select>\r\n            </td>\r\n        </tr" +
                    ">\r\n\r\n        <tr id=\"WindowsExclusions\" style=\"display:none\">\r\n            <td><la" +
                    "bel for=\"excludewindows\">Computer Netbios Name </label></td>\r\n            <td>");
            // Index 0 is excludewindows, the only child added in
            // __BuildControladdscanningexclusionfrm.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n        </tr>\r\n        \r\n        <tr id=\"TypeExclusions\">\r\n            <td s" +
                    "tyle=\"vertical-align: top;\"><label>Asset Types</label></td>\r\n            <td style=" +
                    "\"vertical-align: top;\">\r\n                <div style=\"height: 210px; width:249px;overf" +
                    "low-y: scroll; border:1px solid #DFDFDF; border-color: var(--border-muted);\">\r\n    " +
                    "                <table id=\"tblTypeExclusion\">\r\n                        ");
// Each AssetTypes row except AssetType -1 becomes a checkbox with the chkbxTypeExclusion class, an
// icon and the type name, plus a hidden excludedTypes input with an empty value.
foreach (DataRow assetTypesRows in AssetTypes.Rows)
                        {
                            // The test compares text, so a -1 stored as a number or as a string is
                            // skipped either way, because ToString gives "-1" for both.
                            if (!(assetTypesRows["AssetType"].ToString().Equals("-1")))
                            {
                                @__w.Write("\r\n                                <tr>\r\n                                " +
                                        "    <td style=\"background: var(--surface-raised);\">\r\n         " +
                                        "                               <label><input type=\"checkbox\" c" +
                                        "lass=\"chkbxTypeExclusion\" value=\"");
                                // The checkbox value is the row's AssetType, HTML-encoded.
                                @__w.Write(
System.Web.HttpUtility.HtmlEncode(assetTypesRows["AssetType"])
);
                                @__w.Write("\">\r\n                                        <img alt=\"\" wid" +
                                        "th=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                                @__w.Write(
System.Web.HttpUtility.HtmlEncode(global::LS.General.PathPrefix())
);
                                @__w.Write("images/");
                                // The icon URL is the encoded prefix, then "images/", then the
                                // row's AssetTypeIcon16 value.
                                @__w.Write(
System.Web.HttpUtility.HtmlEncode(assetTypesRows["AssetTypeIcon16"])
);
                                @__w.Write("\"/>&nbsp;");
                                @__w.Write(
System.Web.HttpUtility.HtmlEncode(assetTypesRows["AssetTypename"])
);
                                @__w.Write("</label>\r\n                                    </td>\r\n        " +
                                        "                            <td><input type=\"hidden\" id=\"exclud" +
                                        "edTypes\" name=\"excludedTypes\" value=\"\"></td>\r\n                   " +
                                        "             </tr>\r\n                            ");
                            }
                        }
                        @__w.Write("\r\n                    </table>\r\n                </div>\r\n            </t" +
                    "d>\r\n        </tr>\r\n        <tr>\r\n            <td colspan=\"2\">\r\n                " +
                    "\r\n                  <div id=\"eventignoreExclusions\">\r\n      \r\n                <" +
                    "div id=\"lsteventlogalertslist\" style=\"position: relative;\">\r\n                  <" +
                    "div id=\"tblheader\" style=\"border-bottom: 1px solid grey; background-color: var(--su" +
                    "rface-raised); text-align: right;width: 100%\">\r\n                    <span id=\"sorteve" +
                    "nt\" style=\"width: 300px; float: left; text-align: left; padding-left: 30px;\">Event<" +
                    "/span>\r\n                    <span id=\"sorteventid\" style=\"width: 100px; height: 25" +
                    "px;padding-right: 30px;\">EventID</span>\r\n                    <span id=\"sorteventto" +
                    "tal\" style=\"width: 100px; height: 25px; padding-right: 20px;\">Total</span>\r\n       " +
                    "         </div>\r\n                <div style=\"max-height: 166px; overflow-y: auto;" +
                    " width: 510px;\">\r\n                   <table class=\"selecttable sortable\" id=\"tbleve" +
                    "ntlogalert\">\r\n                                      <colgroup>\r\n                   " +
                    "                 <col width=\"16\"/>\r\n                                    <col widt" +
                    "h=\"250\"/>\r\n                                    <col width=\"50\"/>\r\n               " +
                    "                     <col width=\"50\"/>\r\n                                    <col c" +
                    "lass=\"dummy\" width=\"0\"/>\r\n                                </colgroup>\r\n          " +
                    "             <thead>\r\n \r\n                                <tr>\r\n                   " +
                    "                 <th></th>\r\n                                    <th style=\"text-alig" +
                    "n: left;\">Event</th>\r\n                                    <th>EventID</th>\r\n       " +
                    "                             <th>Total</th>\r\n                                    <th " +
                    "class=\"dummy sorttable_nosort\"></th>\r\n                                </tr>\r\n\r\n    " +
                    "                    </thead>\r\n                            <tbody>\r\n                  " +
                    "  \r\n                ");
// The query string is evaluated once before looping; each result row is one source name, event
// code and event type with its event count, sorted by the count with the largest first.
foreach (DataRow EventLogRow in LS.DB.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNt" +
"log.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.So" +
"urcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename," +
"tblNtlog.Eventtype, tblNtlog.Eventcode ORDER BY total DESC").Rows)
                {
                    // Each row's title is the source name and its id is the event code.
                    @__w.Write("\r\n    \r\n                    <tr title=\"");
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["Sourcename"])
);
                    @__w.Write("\" id=\"");
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["Eventcode"])
);
                    @__w.Write("\">\r\n                        <td><img src=\"");
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(global::LS.General.PathPrefix())
);
                    @__w.Write("images/");
                    // LS.General.getEventIcon receives the raw Eventtype value, and its result is
                    // used as the file name after "images/".
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(LS.General.getEventIcon(EventLogRow["Eventtype"]))
);
                    @__w.Write("\" /></td>\r\n                        <td>");
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["Sourcename"])
);
                    @__w.Write("</td>\r\n                        <td>");
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["Eventcode"])
);
                    @__w.Write("</td>\r\n                        <td style=\"text-align:right\">");
                    // The total column holds the row's COUNT from the query and is right-aligned.
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["total"])
);
                    @__w.Write("</td>\r\n                        <td class=\"dummy\">");
                    // SourcenameID goes into the dummy column of width 0, so each row carries the
                    // source id without showing it; the header cell for that column has
                    // sorttable_nosort.
                    @__w.Write(
System.Web.HttpUtility.HtmlEncode(EventLogRow["SourcenameID"])
);
                    @__w.Write("</td>\r\n                    </tr>\r\n    \r\n\r\n  \r\n                ");
                }
                // Closes the event table and adds the Sourcename and EventID inputs; EventID has
                // the number and required classes and at most 9 characters.
                @__w.Write("\r\n    \r\n\r\n                     </tbody>     \r\n                    </table>" +
                    "\r\n                </div>\r\n                </div>\r\n                      </div>" +
                    "\r\n                <br class=\"clear\"/>\r\n                <br/>   \r\n                <div" +
                    " id=\"editevents\">\r\n                    <label for=\"sourceEdit\"></label><input type=" +
                    "\"text\" style=\"width:300px;margin-left:20px;\" id=\"Sourcename\" name=\"Sourcename\" cla" +
                    "ss=\"nospecialsigns required\"/><input type=\"text\" id=\"EventID\" style=\"width:65px;marg" +
                    "in-left:45px;\" name=\"EventID\" class=\"number required\" maxlength=\"9\"/>\r\n             " +
                    "   </div>\r\n                <div id=\"dialogpart\"></div>\r\n            </td>\r\n      " +
                    "  </tr>\r\n    </table>\r\n\r\n\r\n    \r\n    ");
            // Same test as the border: two or more servers get a checkbox list plus an All box,
            // otherwise a single hidden field is written.
            if (serverTable.Rows.Count>1)
            {
                @__w.Write("\r\n        <table style=\"float: left; margin-top: 10px; margin-right: 15px; bor" +
                        "der-collapse: collapse;\" id=\"chooseScanningServers\">\r\n            <tr>\r\n      " +
                        "          <td style=\"vertical-align: top;\"><label>Scanservers</label></td>\r\n    " +
                        "            <td style=\"vertical-align: top;\">\r\n                    <table>\r\n    " +
                        "                    <tr>\r\n                            <td style=\"vertical-align: t" +
                        "op;\"><input type=\"checkbox\" name=\"isGlobal\" id=\"isGlobal\" style=\"margin-top: 2px;" +
                        "\"></td>\r\n                            <td style=\"vertical-align: top;\"><label for" +
                        "=\"isGlobal\">All</label></td>\r\n                        </tr>\r\n                " +
                        "    </table>\r\n                    <div style=\"max-height: 220px; overflow-y: auto;" +
                        " overflow-x: hidden; width: 210px; border:1px solid #DFDFDF;\">\r\n                   " +
                        "     <table style=\"margin-left: 10px; border-collapse: collapse;\">\r\n             " +
                        "               ");
// Each server row gets a checkbox named "server" plus the server name, so the posted field names
// tell which servers were ticked; the one matching the request's Servername is highlighted and
// pre-checked.
foreach(DataRow scanningServerRow in serverTable.Rows){
                            @__w.Write(" \r\n                                <tr ");
                            // String == compares exactly, character by character; for example
                            // SCAN1 and scan1 do not match, so that row is not highlighted.
                            if (scanningServerRow["Servername"].ToString() == Request["Servername"].ToString()){
                                @__w.Write("style=\"background: var(--surface-highlight);\"");
                            }
                            @__w.Write(">\r\n                                    <td style=\"vertical-align: " +
                                    "top;\">\r\n                                        <input type=\"checkb" +
                                    "ox\" name=\"server");
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(scanningServerRow["Servername"])
);
                            @__w.Write("\" id=\"server");
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(scanningServerRow["Servername"])
);
                            @__w.Write("\" style=\"margin-top: 2px;\" ");
                            // The same comparison as for the highlight, so the highlighted row and
                            // the checked box are always the same row.
                            if (scanningServerRow["Servername"].ToString()==Request["Servername"].ToString())
                            {
                                @__w.Write("checked=\"checked\"");
                            }
                            @__w.Write("/>\r\n                                    </td>\r\n                       " +
                                    "             <td style=\"vertical-align: top;\"><label for=\"server");
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(scanningServerRow["Servername"])
);
                            @__w.Write("\">");
                            @__w.Write(
System.Web.HttpUtility.HtmlEncode(scanningServerRow["Servername"])
);
                            @__w.Write("</label></td>\r\n                                </tr>\r\n            " +
                                    "                ");
}
                            @__w.Write("\r\n                        </table>\r\n                    </div>\r\n       " +
                        "         </td>\r\n            </tr>\r\n        </table>\r\n    ");
            }
            else
            {
                // With at most one server, a hidden field stands in for the list; its value "on"
                // is what HTML posts for a checked checkbox that has no value attribute, so the
                // posted field has the same name and value as a ticked box for that server.
                @__w.Write("\r\n        <input type=\"hidden\" value=\"on\" name=\"server");
                // The name comes from the request's Servername, not from the server table, so the
                // field is written even when the table has no rows.
                @__w.Write(
System.Web.HttpUtility.HtmlEncode(Request["Servername"])
);
                @__w.Write("\" id=\"server");
                @__w.Write(
System.Web.HttpUtility.HtmlEncode(Request["Servername"])
);
                @__w.Write("\"/>\r\n    ");
            }
        }
        
        /// <summary>
        /// Creates the DomDNS text box with the required and dns classes and a 250px width; setting
        /// CssClass before ID makes no difference, since both come after the skin.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDomDNS()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DomDNS = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required dns";
            @__ctrl.ID = "DomDNS";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 250px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Adsi text box with the required and adsi classes; the data-testid attribute
        /// gives it the stable selector text-adsi.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlAdsi()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.Adsi = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required adsi";
            @__ctrl.ID = "Adsi";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 250px;");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-testid", "text-adsi");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the DomNetbios text box with the required and netbios classes, the same pair as
        /// exclude, and the test selector text-domain-netbios.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDomNetbios()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DomNetbios = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required netbios";
            @__ctrl.ID = "DomNetbios";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 250px;");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-testid", "text-domain-netbios");
            return @__ctrl;
        }
    }
}
