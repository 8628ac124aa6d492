/*
 * Renders the document list for a single asset inside the asset master page, along with the
 * browser script that adds and deletes documents without reloading the page. The constructor
 * records the page's file dependencies once, and FrameworkInitialize uses them to build the
 * control tree. That tree puts one compiled template into the master's "assetdetail" placeholder,
 * and the template renders through __RenderContent2. The render method checks the viewing
 * permission first, then loads the rows for the AssetID query value. It writes a script block that
 * seeds a client-side counter from the row count, then the table. The EditDocument role controls
 * the add button, the upload iframe and a delete cell on every row.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using DD=System.Web.DynamicData;
    using Master=ASP.global_asax;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Miletra;
    using LS;
    using System.Data;

    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class assetdocs_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the dependency list is built by the first instance only and shared by every
        /// later request for this page type.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list that GetWrappedFileDependencies returns;
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on each instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public assetdocs_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetDocs.aspx";
            // The guard runs the dependency setup once. Its five entries tie this page to its own
            // markup and to both master pages and their code files.
            if ((assetdocs_aspx.@__initialized == false)) {
                dependencies = new string[5];
                dependencies[0] = "~/AssetDocs.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                ASP.assetdocs_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                assetdocs_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; code that reads it depends on the profile
        /// object being that type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from binding handlers such as Page_Load by name, so only
        /// explicit wiring runs.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax, so access through this property
        /// requires the application object to be that class.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Rather than adding child controls, this swaps the placeholder's rendering for a
        /// delegate, so all of its output comes from __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");

            // The permission check comes before any data is read, so CheckRoleRedirect runs ahead
            // of the query and ahead of the AssetID parse.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssetDetails);
            System.Data.DataTable dt;

            // The asset id is passed as a named parameter instead of being concatenated into the
            // SQL text. Results are ordered by docname ascending, and the table below shows them
            // in that order.
            dt = LS.DB.ExecuteDataset("select * from tblAssetDocs where assetid=@assetid order by docname asc", true, LS.DB.NewDBParameter("@assetid", this.Request["AssetID"]));

            int assetId;

            // This parse happens after the query has already used the raw value. A missing or
            // non-numeric AssetID makes int.Parse throw here, before any HTML following the first
            // line break is written.
            assetId = int.Parse(this.Request["AssetID"]);

            // docCount starts at the server's row count. The delete handler and AddDoc later keep
            // the "Docs(n)" title in step with it on the client, without a reload. Example: three
            // rows give docCount = 3, and one delete shows "Docs(2)".
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        var docCount; \r\n        $(document).re" +
                    "ady(function () {\r\n            docCount = ");
            @__w.Write(dt.Rows.Count);
            @__w.Write(";\r\n            ");
            // The alert appears only when the query string holds error=true exactly; any other
            // value, or none, leaves it out.
            if ((this.Request["error"] == "true")) {
                @__w.Write("\r\n            CustomAlert(\"The requested file was not found on the server.\",\"Error" +
                        "\", \"error\");\r\n\r\n            ");
            }
            // The script hides the table when only its header row is left. It sets up the upload
            // dialog so that each time it opens, the iframe loads the addDoc action for this
            // asset. On Ok it validates the form inside the iframe, then clicks the iframe's own
            // btnOK. closeIframe treats three fixed error strings as failures and reloads the
            // iframe. Any other value goes to AddDoc as an array: index 0 asset id, 1 name, 2 doc
            // id, 3 added-by, 4 added. AddDoc inserts a row right below the header, and deleting
            // POSTs to the link's href before removing the row.
            @__w.Write("\r\n\r\n            if ($(\"#doctable tr\").length == 1) $(\"#doctable\").hide();\r\n       " +
                     "     $(\"#frfileupload\").dialog({\r\n                maxHeight: $(window).height(),\r\n " +
                     "               autoOpen: false,\r\n                title: \"Upload file\",\r\n             " +
                     "   width: \"400px\",\r\n                close: function (event, ui) { AddDocument(event" +
                     ", ui); },\r\n                open: function () { \r\n                    $(\"#frfileuplo" +
                     "ad iframe\").attr(\"src\", \"AssetActions.aspx?action=addDoc&assetId=");
            // assetId is already a parsed int here, so the text placed inside the iframe URL
            // string can only be digits and an optional minus sign.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
            @__w.Write("\"); \r\n" +
                    "                    //reset validate\r\n" +
                    "                    $(\".ui-dialog-buttonpane div.verror\").remove();\r\n" +
                    "                },\r\n" +
                    "                buttons: { \"Ok\": function () {\r\n" +
                    "                    //validate\r\n" +
                    "\r\n" +
                    "                    var form = $(\"#frfileupload iframe\").contents().find(\"#adddocfrm\");\r\n" +
                    "                    //Validate\r\n" +
                    "                    form.validate({\r\n" +
                    "                        errorPlacement: function (error, element) {\r\n" +
                    "                            //error.appendTo(element.parent().next());\r\n" +
                    "                            //element.parent().append(\"<span class='rred'>*</span>\");\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                        },\r\n" +
                    "                        invalidHandler: function (e, validator) {\r\n" +
                    "                            var errors = validator.numberOfInvalids();\r\n" +
                    "                            if (errors) {\r\n" +
                    "                                $(\".ui-dialog-buttonpane div.verror\").remove();\r\n" +
                    "                                $(\".ui-dialog-buttonpane\").prepend(\"<div class='verror' style='float:left;' data-cy='errormessage'></div>\");\r\n" +
                    "                                var message = \"\";\r\n" +
                    "                            \r\n" +
                    "                                $(validator.errorList).each(function (key, val) {\r\n" +
                    "                                    //only add unique errors\r\n" +
                    "                                    if (message.indexOf(val.message) == -1) message += \"<span class='rred'>* \" + val.message + \"</span><br />\";\r\n" +
                    "                                });\r\n" +
                    "                                $(\"div.verror\").html(message);\r\n" +
                    "                                $(\"div.verror\").show();\r\n" +
                    "                            } else {\r\n" +
                    "                                $(\"div.verror\").hide();\r\n" +
                    "                            }\r\n" +
                    "                        }\r\n" +
                    "                    });\r\n" +
                    "\r\n" +
                    "                    var isValid = form.valid();\r\n" +
                    "                    if (!isValid) return false;\r\n" +
                    "\r\n" +
                    "                    //access iframe trick\r\n" +
                    "                    $('#frfileupload iframe').contents().find('#btnOK').click();\r\n" +
                    "                    $('#frfileupload iframe').contents().find('#adddocfrm').hide();\r\n" +
                    "                    $('#frfileupload iframe').contents().find('#loading').css(\"visibility\", \"visible\");\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                    //$(this).dialog(\"close\");\r\n" +
                    "\r\n" +
                    "                }, \"Cancel\": function () {\r\n" +
                    "                    $(this).dialog(\"close\");\r\n" +
                    "                }\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "\r\n" +
                    "            $(\"#addDoc\").on(\"click\", function (event) {\r\n" +
                    "                event.preventDefault();\r\n" +
                    "                $('#frfileupload iframe').contents().find('#btnOK').css(\"display\", \"none\");\r\n" +
                    "                $(\"#frfileupload\").dialog('open');\r\n" +
                    "            });\r\n" +
                    "\r\n" +
                    "            $(document).on(\"click\", \".deldoc\", function (event) {\r\n" +
                    "                event.preventDefault();\r\n" +
                    "                var dit = this;\r\n" +
                    "                CustomConfirmdialog('Are you sure you want to delete this document?', function (data) {\r\n" +
                    "                    if (data) {\r\n" +
                    "                        //Delete POST\r\n" +
                    "                        $.post(dit.href, '', function() {\r\n" +
                    "                            //Delete row\r\n" +
                    "                            $(dit).closest(\"tr\").remove();\r\n" +
                    "                            if ($(\"#doctable tr\").length == 1) $(\"#doctable\").hide();\r\n" +
                    "                            docCount--;\r\n" +
                    "                            $(\"#docsTitle\").empty();\r\n" +
                    "                            $(\"#docsTitle\").text(\"Docs(\"+docCount+\")\");\r\n" +
                    "                        });\r\n" +
                    "                    }\r\n" +
                    "                    else return false;\r\n" +
                    "                });\r\n" +
                    "            });\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        function closeIframe(data) {\r\n" +
                    "\r\n" +
                    "            if (data == \"error: no file selected\") {\r\n" +
                    "                CustomAlert(\"please select file\", \"\", \"warning\");\r\n" +
                    "                //reload iframe\r\n" +
                    "                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n" +
                    "                $('#frfileupload iframe').contents().find('#btnOK').css(\"display\", \"none\");\r\n" +
                    "            } else if (data == \"Error: while uploading script\") {\r\n" +
                    "                CustomAlert(\"error while uploading file\", \"Error\", \"error\");\r\n" +
                    "                //reload iframe\r\n" +
                    "                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n" +
                    "                $('#frfileupload iframe').contents().find('#btnOK').css(\"display\", \"none\");\r\n" +
                    "            } else if (data == \"Error: filesize exeeded\") {\r\n" +
                    "                CustomAlert(\"Max size exceeded(standard 4MB)\", \"Warning\", \"warning\");\r\n" +
                    "                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n" +
                    "                $('#frfileupload iframe').contents().find('#btnOK').css(\"display\", \"none\");\r\n" +
                    "            }\r\n" +
                    "            else {\r\n" +
                    "                //Addrow\r\n" +
                    "                AddDoc(data);\r\n" +
                    "                //save + close\r\n" +
                    "                $('#frfileupload').dialog('close');\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "        function AddDoc(data) {\r\n" +
                    "            var json = data;\r\n" +
                    "            //ADD to GUI\r\n" +
                    "            //TODO:  if(prev.class != ne) this.class=ne\r\n" +
                    "\r\n" +
                    "            var newrow = \"<tr>\";\r\n" +
                    "            newrow += \"<td width='10' align='center' valign='middle' class='stippel'><img src='images/page.png' width='16' height='16' /></td>\";\r\n" +
                    "            newrow += \"<td class='lef' style='white-space: nowrap'>\" + json[4] + \"</td>\";\r\n" +
                    "            newrow += \"<td class='lef' style='white-space: nowrap'><a class='getdoc' href='AssetActions.aspx?action=getDoc&assetId=\"+json[0]+\"&docId=\"+json[2]+\"'>\" + json[1] + \"</a></td>\";\r\n" +
                    "            newrow += \"<td class='lef' style='white-space: nowrap'>\" + json[3] + \"</td>\";\r\n" +
                    "            \r\n" +
                    "\r\n" +
                    "            newrow += \"<td class='lef' style='white-space: nowrap'><a class='deldoc' href='AssetActions.aspx?action=delDoc&assetId=\"+json[0]+\"&docId=\"+json[2]+\"'><img src='images/page_delete.png' width='16' height='16' title='Delete document' /></a></td>\";\r\n" +
                    "            newrow += \"<td class='lef' width='100%'>&nbsp;</td>\";\r\n" +
                    "            newrow += \"</tr>\";\r\n" +
                    "\r\n" +
                    "            $(\"#doctable tr:first\").after(newrow);\r\n" +
                    "            $(\"#doctable\").show();\r\n" +
                    "            docCount++;\r\n" +
                    "            $(\"#docsTitle\").empty();\r\n" +
                    "            $(\"#docsTitle\").text(\"Docs(\"+docCount+\")\");\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        function AddDocument() {\r\n" +
                    "            //reload iframe\r\n" +
                    "            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n" +
                    "        }\r\n" +
                    "    </script>\r\n" +
                    "    <style type=\"text/css\">\r\n" +
                    "        #frfileupload iframe {\r\n" +
                    "            border: none;\r\n" +
                    "            width: 100%;\r\n" +
                    "            height: 120px;\r\n" +
                    "            overflow: hidden;\r\n" +
                    "            \r\n" +
                    "            \r\n" +
                    "        }\r\n" +
                    "        #doctable tr:first-child td {\r\n" +
                    "             border-top: solid 1px #f0f0f0;\r\n" +
                    "         } \r\n" +
                    "    </style>\r\n" +
                    "    \r\n");
            // The add button and the upload iframe container exist only for EditDocument users.
            // For other users the script's #addDoc and #frfileupload selectors match nothing, and
            // the dialog and click bindings do nothing.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.EditDocument)) {
                @__w.Write("\r\n    <div style=\"margin:6px;\">\r\n        <a id=\"addDoc\" class=\"btn\" title=\"Add doc" +
                        "ument\" href=\"");
                // PathPrefix is written before every app-relative link and image, so the href and
                // src values start from whatever it returns rather than from the current URL.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=addDoc&assetId=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                @__w.Write("\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/page.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Add document</a>\r\n " +
                        "   </div>\r\n    <div id=\"frfileupload\"><iframe name=\"frmact\" src=\"#\" frameborde" +
                        "r=\"0\" scrolling=\"no\" ></iframe></div>\r\n");
            }
            // This header row is the table's first tr. The script's length == 1 test and its
            // "tr:first" insertion point both depend on it being the only non-document row.
            @__w.Write("  \r\n\r\n<table id=\"doctable\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=" +
                    "\"0\">\r\n  <tr>\r\n    <td valign=\"middle\" class=\"tblcell sorttable_nosort\"></td>\r\n    <" +
                    "td valign=\"middle\" class=\"tblcell\">Added</td>\r\n    <td valign=\"middle\" class=\"tblcel" +
                    "l\">Document</td>\r\n    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowra" +
                    "p\">Added by</td>\r\n");
            // This extra header cell lines up with the delete cell written at the same role check
            // inside the loop, so the header and data rows have the same number of columns.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.EditDocument)) {
                @__w.Write("\r\n    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">&nbsp;</td>\r\n");
            }
            @__w.Write(" \r\n   <td align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n  </tr>\r\n  ");
            int c;

            // c starts at 1 and goes up after each row, so only even-numbered rows get class="ne".
            // Example: with three documents only the second row has it. Rows added later by AddDoc
            // carry no class at all.
            c = 1;

            System.Data.DataRow r;

            // Enumerating by hand with a finally that disposes the enumerator matches what foreach
            // does over dt.Rows.
            System.Collections.IEnumerator enumerator = dt.Rows.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext(); ) {
                    r = ((System.Data.DataRow)(enumerator.Current));
                    @__w.Write("\r\n  <tr ");
                    if (((c % 2) 
                                == 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(">\r\n    <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\"><img" +
                            " src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/page.png\" width=\"16\" height=\"16\" /></td>\r\n    <td class=\"lef\" style" +
                            "=\"white-space: nowrap\">");
                    // The cast requires the Added column to hold a DateTime. The format string
                    // comes from the current user, so the same row can display differently for
                    // each viewer.
                    @__w.Write(((System.DateTime)(r["Added"])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write("</td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\"><a class=\"getdoc\" hr" +
                            "ef=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("AssetActions.aspx?action=getDoc&assetId=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                    @__w.Write("&docId=");
                    // The Docguid value is the docId in both the download link and the delete
                    // link. The script's delete handler POSTs to exactly this href.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Docguid"]));
                    @__w.Write("\">");
                    // The document name and the added-by value are HTML-encoded, so markup stored
                    // in those columns is shown as text and not interpreted.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Docname"]));
                    @__w.Write("</a></td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["AddedBy"]));
                    @__w.Write("</td>\r\n  ");
                    // The role is checked again for each row. The cell is skipped when the user
                    // lacks EditDocument, which keeps rows in step with the header written
                    // earlier.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditDocument)) {
                        @__w.Write("  <td class=\"lef\" style=\"white-space: nowrap\"><a class=\"deldoc\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("AssetActions.aspx?action=delDoc&assetId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                        @__w.Write("&docId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Docguid"]));
                        @__w.Write("\"><img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/page_delete.png\" width=\"16\" height=\"16\" title=\"Delete document" +
                                "\" /></a></td>\r\n   ");
                    }
                    @__w.Write(" <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n  </tr>\r\n  ");
                    c = (c + 1);
                }
            }
            finally {
                // Disposal happens only when the enumerator implements IDisposable; otherwise the
                // finally does nothing.
                IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            // The table is closed even when there are no rows. In that case it holds only the
            // header, and the script hides it on load.
            @__w.Write("\r\n</table>\r\n");
        }

        #line hidden
        /// <summary>
        /// Configures the page: asset.master as the master, UTF-8 response encoding, and view state
        /// and event validation switched off. It then registers the one content template.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(assetdocs_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture is called before the content template is added, so culture
            // settings are in place before any content renders.
            this.InitializeCulture();
            // The "assetdetail" key must match a ContentPlaceHolder id in asset.master. Its
            // content is built by __BuildControlContent2, which hands rendering to
            // __RenderContent2.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
        }

        #line default
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(assetdocs_aspx.@__fileDependencies);
            // ValidateInput runs after the control tree is built and before rendering reads
            // Request values. Later reads of the request collections such as Request["AssetID"]
            // are therefore validated, and markup-like input throws on access.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1757650957;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
