/*
 * Renders the comments list of one asset inside the assetdetail area of the asset master page. The
 * constructor records the page's file dependencies once, in static fields. FrameworkInitialize
 * then builds the control tree and attaches those dependencies, and the tree's only content
 * template hands rendering to __RenderContent2. That method checks the ShowAssets permission,
 * reads the asset's comments newest first, and writes a client script, an optional Add button and
 * a table. The script keeps the table and the #commentsTitle text in step as comments are added,
 * edited or deleted through dialogs and posts to AssetActions.aspx, without reloading the page.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    using LS;
    using ASP;
    using System.Web.Caching;
    using System.IO.Compression;
    using Microsoft.SqlServer.Server;

    /// <summary>
    /// Serves as the HTTP handler for ~/AssetComments.aspx; implementing both session interfaces
    /// gives it read-only access to session state.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class assetcomments_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page type; it turns true once the dependency list below
        /// has been built, so the work is done only by the first instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the first instance; FrameworkInitialize
        /// attaches it on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetcomments_aspx() {
            this.AppRelativeVirtualPath = "~/AssetComments.aspx";
            // Only the first instance builds the wrapped list; later instances skip this block and
            // reuse the static value.
            if ((global::ASP.assetcomments_aspx.@__initialized == false)) {
                // The page itself plus both master pages and their code files: the set that
                // AddWrappedFileDependencies later attaches to each request.
                string[] fileDependencies = new string[] {
                        "~/AssetComments.aspx",
                        "~/asset.master",
                        "~/asset.master.cs",
                        "~/main.master",
                        "~/main.master.cs"};
                global::ASP.assetcomments_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.assetcomments_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile; the cast assumes the application uses the default
        /// profile type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of handlers by method name such as Page_Load,
        /// so only explicitly attached handlers run.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the application instance; the cast requires it to be global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Builder for the assetdetail template: it adds no child controls and instead makes the
        /// container call __RenderContent2 when it renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole assetdetail markup straight to the writer at render time, so the
        /// permission check, the query and every role check run during rendering, not during page
        /// load.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            #line hidden
            @__w.Write("\r\n");
            #line 1 "..\..\..\AssetComments.aspx"
// Called before the comments are queried or any markup beyond a line break is written, so a user
// lacking ShowAssets is handled before any asset data is read.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ShowAssets);

            // A missing or non-numeric AssetID makes int.Parse throw here, before the query runs;
            // the parsed value is used only in the Add link, while the query binds the raw request
            // string.
            int assetId = int.Parse(Request["AssetID"]);

            // Ordering by commentid descending puts the newest comment first; AddComment in the
            // script inserts new rows right after the header row, which keeps that order on the
            // client.
            DataTable comments = LS.DB.ExecuteDataset("select * from tblAssetComments where assetid=@assetid order by commentid desc", true, LS.DB.NewDBParameter("@assetid", Request["AssetID"]));

            #line default
            #line hidden
            // Seeds the script's commentCount with the number of rows rendered on the server; the
            // add and delete handlers change it by one each time, and the title text is rebuilt
            // from it.
            @__w.Write("\r\n <script type=\"text/javascript\">\r\n     var commentCount; \r\n     $(document).ready(function ()  {\r\n         commentCount = ");
            #line 16 "..\..\..\AssetComments.aspx"
@__w.Write(comments.Rows.Count);

            #line default
            #line hidden
            // Delete asks for confirmation, posts an empty body to the link's own href, removes
            // the row and hides the table once only the header row is left. Edit opens the href in
            // a dialog and, on success, rewrites cells 2 to 4 (date, comment, added by), matching
            // the table's column order; on error it shows json.Emsg in the dialog's button pane.
            // Handlers are bound on document, so rows that AddComment inserts later respond too.
            @__w.Write(";\r\n\r\n         $(document).on(\"click\", \"a.deleterow\", function (event) {\r\n             event.preventDefault();\r\n             var dit = this;\r\n             CustomConfirmdialog('Are you sure you want to delete this row?', function (data) {\r\n                 if (data) {\r\n                     //Delete POST\r\n                     $.post(dit.href, \'\', function () {\r\n                         //Delete row\r\n                         $(dit).closest(\"tr\").remove();\r\n                         if ($(\"#commentstable tr\").length == 1) {\r\n                             $(\"#commentstable\").hide();\r\n                         }\r\n                         commentCount--;\r\n                         $(\"#commentsTitle\").empty();\r\n                         $(\"#commentsTitle\").text(\"Comments(\"+commentCount+\")\");\r\n                     });\r\n                 }\r\n                 else return false;\r\n             });\r\n         });\r\n\r\n         $(document).on(\"click\", \"a.editrow\", function () {\r\n             var dit = this;\r\n             StandardDialog(this.href, this.title, function (data) {\r\n                 var json = $.parseJSON(data);\r\n                 if (!json.Error) {\r\n                     $(dit).closest(\"tr\").find(\"td:nth-child(3)\").html(json.ReturnValues.comment);\r\n                     $(dit).closest(\"tr\").find(\"td:nth-child(2)\").html(json.ReturnValues.date);\r\n                     $(dit).closest(\"tr\").find(\"td:nth-child(4)\").html(json.ReturnValues.addedby);\r\n                 } else {\r\n                     $(\".ui-dialog-buttonpane .verror\").remove();\r\n                     $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" + json.Emsg + \"</span><br></div>\");\r\n                     return false;\r\n                 }\r\n             });\r\n             return false;\r\n         });\r\n\r\n\r\n         if ($(\"#commentstable tr\").length == 1) $(\"#commentstable\").hide();\r\n\r\n\r\n         $(\"#addComment\").on(\"click\", function (event) {\r\n             event.preventDefault();\r\n             StandardDialog(this.href, this.title, AddComment);\r\n         });\r\n     });\r\n\r\n     function AddComment(data) {\r\n\r\n         var json = $.parseJSON(data);\r\n         //ADD to GUI\r\n         //TODO:  if(prev.class != ne) this.class=ne\r\n         if (!json.Error) {\r\n             var newrow = \"<tr valign=\'top\'>\";\r\n             newrow +=\r\n                 \"<td width=\'10\' align=\'center\' class=\'stippel\'><img src=\'images/comment.png\' width=\'16\' height=\'16\' /></td>\";\r\n             newrow += \"<td class=\'lef\' style=\'white-space: nowrap\'>\" + json.ReturnValues.date + \"</td>\";\r\n             newrow += \"<td class=\'lef\' ><span>\" + json.ReturnValues.comment + \"</span></td>\";\r\n             newrow += \"<td class=\'lef\' style=\'white-space: nowrap\'>\" + json.ReturnValues.addedby + \"</td>\";\r\n             newrow +=\r\n                 \"<td class=\'lef\' style=\'white-space: nowrap\'><a class=\'editrow\' href=\'AssetActions.aspx?action=editcomment&commentId=\" + json.ReturnValues.id + \"\' title=\'Edit comment\'><img src=\'images/edit.png\' width=\'16\' height=\'16\' /></a></td>\";\r\n             newrow +=\r\n                 \"<td class=\'lef\' style=\'white-space: nowrap\'><a class=\'deleterow\' href=\'AssetActions.aspx?action=delcomment&commentId=\" + json.ReturnValues.id + \"\'><img src=\'images/comment_delete.png\' width=\'16\' height=\'16\' title=\'Delete comment\' /></a></td>\";\r\n             newrow += \"<td class=\'lef\' width=\'100%\'>&nbsp;</td>\";\r\n             newrow += \"</tr>\";\r\n\r\n             $(\"#commentstable tr:first\").after(newrow);\r\n             $(\"#commentstable\").show();\r\n             commentCount++;\r\n             $(\"#commentsTitle\").empty();\r\n             $(\"#commentsTitle\").text(\"Comments(\" + commentCount + \")\");\r\n         } else {\r\n             $(\".ui-dialog-buttonpane .verror\").remove();\r\n             $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" + json.Emsg + \"</span><br></div>\");\r\n             return false;\r\n         }\r\n     }\r\n\r\n </script>\r\n <style type=\"text/css\">\r\n     #commentstable tr:first-child td {\r\n         border-top: solid 1px #f0f0f0;\r\n     }\r\n </style>\r\n");
            #line 111 "..\..\..\AssetComments.aspx"
// Only users with EditAssets get the Add button; AddComment runs only from that button, so the
// rows it builds, which always include edit and delete links, appear only for such users.
if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { 

            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"margin:6px;\">\r\n        <a class=\"btn\" id=\"addComment\" href=\"");
            #line 113 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=addcomment&assetId=");
            #line 113 "..\..\..\AssetComments.aspx"
 // assetId is an int, so encoding leaves its digits unchanged; for example, 42 yields
 // addcomment&assetId=42.
 @__w.Write(HttpUtility.HtmlEncode(assetId));

            #line default
            #line hidden
            @__w.Write("\" title=\"Add comment\"><img src=\"");
            #line 113 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/comment.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Add comment</a>\r\n    </div>\r\n");
            #line 115 "..\..\..\AssetComments.aspx"
} 

            #line default
            #line hidden
            // The header row is the first tr of #commentstable, which the script counts on when it
            // tests for a length of 1 and when it inserts after tr:first.
            @__w.Write("\r\n<table id=\"commentstable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"sortable\">\r\n  <tr>\r\n    <td class=\"tblcell sorttable_nosort\"></td>\r\n    <td valign=\"middle\" class=\"tblcell\">Last changed</td>\r\n    <td valign=\"middle\" class=\"tblcell\" width=\"75%\">Comment</td>\r\n    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last changed by</td>\r\n");
            #line 122 "..\..\..\AssetComments.aspx"
// The two blank header cells are written under the same role check as the per-row edit and delete
// cells, so the header and the rows have the same number of columns.
if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { 

            #line default
            #line hidden
            @__w.Write("    \r\n    <td class=\"tblcell\" style=\"white-space: nowrap\">&nbsp;</td>\r\n    <td class=\"tblcell\" style=\"white-space: nowrap\">&nbsp;</td>\r\n  ");
            #line 124 "..\..\..\AssetComments.aspx"
} 

            #line default
            #line hidden
            @__w.Write("  \r\n   <td align=\"right\" valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n  </tr>\r\n  ");
            #line 127 "..\..\..\AssetComments.aspx"
 // i numbers the rendered rows from 1; rows 2, 4, 6 and so on get class ne for alternate shading.
 int i = 1;
      foreach (DataRow row in comments.Rows) {

              string rowstyle = "";
                  if (i % 2 == 0) {
                      rowstyle = "class=\"ne\"";
                  }
          

            #line default
            #line hidden
            @__w.Write("\r\n  <tr valign=\"top\" ");
            #line 135 "..\..\..\AssetComments.aspx"
@__w.Write(rowstyle);

            #line default
            #line hidden
            @__w.Write(">\r\n    <td align=\"center\" class=\"stippel\"><img src=\"");
            #line 136 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/comment.png\" width=\"16\" height=\"16\" /></td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\">");
            #line 137 "..\..\..\AssetComments.aspx"
// The cast requires Added to hold a DateTime; it is formatted with the current user's
// DateTimeFormat and is the value shown under Last changed.
@__w.Write(((DateTime)row["Added"]).ToString(LS.User.Current().DateTimeFormat));

            #line default
            #line hidden
            @__w.Write("</td>\r\n    <td class=\"lef\"><div>");
            #line 138 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.FixMessage(HttpUtility.HtmlEncode(row["Comment"].ToString())));

            #line default
            #line hidden
            @__w.Write("</div></td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\">");
            #line 139 "..\..\..\AssetComments.aspx"
// AddedBy is encoded too, because it is written as raw markup into the cell.
@__w.Write(HttpUtility.HtmlEncode(row["AddedBy"]));

            #line default
            #line hidden
            @__w.Write("</td>\r\n");
            #line 140 "..\..\..\AssetComments.aspx"
if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { 

            #line default
            #line hidden
            @__w.Write("    \r\n    <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            #line 142 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=editcomment&commentId=");
            #line 142 "..\..\..\AssetComments.aspx"
 // CommentID is the key that AssetActions.aspx receives; the script's edit and delete handlers
 // open, or post to, exactly these hrefs.
 @__w.Write(HttpUtility.HtmlEncode(row["CommentID"]));

            #line default
            #line hidden
            @__w.Write("\" class=\"editrow\" title=\"Edit comment\"><img src=\"");
            #line 142 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\" /></a></td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            #line 143 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=delcomment&commentId=");
            #line 143 "..\..\..\AssetComments.aspx"
 @__w.Write(HttpUtility.HtmlEncode(row["CommentID"]));

            #line default
            #line hidden
            @__w.Write("\" class=\"deleterow\"><img src=\"");
            #line 143 "..\..\..\AssetComments.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/comment_delete.png\" width=\"16\" height=\"16\" title=\"Delete comment\" /></a></td>\r\n   ");
            #line 144 "..\..\..\AssetComments.aspx"
}

            #line default
            #line hidden
            @__w.Write(" <td class=\"lef\">&nbsp;</td>\r\n  </tr>\r\n  ");
            #line 146 "..\..\..\AssetComments.aspx"
 // Incremented once per comment, so the shading alternates across all rendered rows.
 i++;
      }

            #line default
            #line hidden
            @__w.Write("\r\n</table>\r\n");
        }

        /// <summary>
        /// Sets asset.master as the master page, UTF-8 for responses, and turns off view state and
        /// event validation. It then registers __BuildControlContent2 as the template for the
        /// master's assetdetail placeholder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.assetcomments_aspx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;

            this.InitializeCulture();
            this.AddContentTemplate("assetdetail", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // The line break that follows the content block becomes a literal child of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs when the page starts processing. It builds the control tree, attaches the
        /// dependency list prepared in the constructor, and turns on request validation for the
        /// request collections, which the Request[...] lookups during rendering then pass through.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetcomments_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value instead of one computed at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2006170615;
        }
        
        /// <summary>
        /// Hands the request straight to Page.ProcessRequest.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
