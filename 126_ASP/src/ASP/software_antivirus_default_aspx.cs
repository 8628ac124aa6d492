/*
 * Renders the antivirus software list inside the Software master page through two content
 * templates that only install render delegates. The head template writes the title and an inline
 * script, tagged with an encoded nonce, that marks the navigation link active and passes the
 * .configtable selector and AntivirusActions.aspx to MakeConfigtablesArray. The main template
 * writes a config bar, an Add link that requests the form fragment from AntivirusActions.aspx, and
 * one table row per row of the Antivirus DataTable, followed by a blank dummy row. The delegates
 * run at render time, after Page_Load has filled Antivirus.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.WS;
    
    public class software_antivirus_default_aspx : global::Software_Antivirus_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time build of __fileDependencies, which all instances of this page share.
        /// </summary>
        private static bool @__initialized;

        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public software_antivirus_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Software/Antivirus/Default.aspx";
            if ((software_antivirus_default_aspx.@__initialized == false)) {
                // The list covers the page, both master pages in its chain and all three code
                // files; a change to any of them invalidates the compiled page.
                dependencies = new string[6];
                dependencies[0] = "~/Software/Antivirus/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Software/Software.master";
                dependencies[4] = "~/Software/Software.master.cs";
                dependencies[5] = "~/Software/Antivirus/Default.aspx.cs";
                software_antivirus_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                software_antivirus_default_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Creates no child controls for HeadContent; all of its output comes from
        /// __RenderContent1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("   \r\n   <title>Anti-Virus Software | Software");
            @__w.Write("</title>       \r\n\r\n         <script nonce=\"");
            // The nonce is HTML-encoded because it lands inside an attribute. Under a nonce-based
            // content security policy, the inline script runs only if this value matches the one
            // in the response header.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // On document ready the script stores the result of MakeConfigtablesArray in
            // window.tables. Its callback gives a newly inserted row the id returnValues[1], in
            // line with the server-rendered rows, which also carry an id. The options object sets
            // bUsesStringAsId to true.
            @__w.Write("\" type=\"text/javascript\">\r\n             window.tables = new Array();\r\n             $(document).r" +
                    "eady(function () {\r\n\r\n                 //set menu act\r\n\r\n                 $(\"#navigationL" +
                    "eft a#antivir\").addClass(\"active\");\r\n                \r\n                 //Config table" +
                    "s\r\n                 //standardEditableconfigtable(\".configtable\", \"AntivirusActions.aspx\")" +
                    ";\r\n                 window.tables = MakeConfigtablesArray(\r\n                     \".c" +
                    "onfigtable\", \"AntivirusActions.aspx\", undefined, undefined, function(id, method, return" +
                    "Values, row) {\r\n                         if (method == \"insert\")\r\n                  " +
                    "           $(row).attr(\"id\", returnValues[1]);\r\n\r\n                     }, undefined, {" +
                    "\"bUsesStringAsId\": true});\r\n             });\r\n         </script>\r\n");
        }

        /// <summary>
        /// Like the head template, MainContent gets only a render delegate, so none of its markup
        /// is produced before Page_Load has run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            global::LS.CustomControls.LsConfigBarControl @__ctrl1;
            // A new config bar is made on every render and written with Write(object). That call
            // outputs its ToString() rather than calling RenderControl, so its markup depends on
            // that method.
            @__ctrl1 = new global::LS.CustomControls.LsConfigBarControl();
            @__ctrl1.Title = "Anti-Virus Software";
            @__ctrl1.OnlineHelp = "https://community.vendor.example/t5/managing-software/how-scans-anti-vir" +
                "us-information/ta-p/64343";
            @__ctrl1.Top = true;
            @__w.Write(@__ctrl1);
            @__w.Write(" \r\n\r\n    <div class=\"config\">\r\n\r\n<div id=\"ScanServerBlock\">\r\n    <div class=\"confi" +
                "gblock\"> \r\n        <div class=\"scanblockcontent\"><br />\r\n    This information is use" +
                "d in all Anti-virus reports.<br /><br />\r\n            <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The action value frmaddantivirus is the one AntivirusActions.aspx checks before
            // writing its form, and rel names the id of the table below.
            @__w.Write("Software/Antivirus/AntivirusActions.aspx?action=frmaddantivirus\" class=\"btn AddForm" +
                    "\" title=\"Add Anti-Virus\" rel=\"edittsysantivirus\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Anti-V" +
                    "irus software</a><br /><br />\r\n\r\n\r\n            \r\n\r\n            <table id=\"edittsys" +
                    "antivirus\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n                " +
                    "<thead>\r\n                    <tr>\r\n                      <th></th>\r\n \r\n          " +
                    "              <th>Anti-Virus software name</th>\r\n                        <th widt" +
                    "h=\"16\"></th>\r\n                    </tr>\r\n                </thead>\r\n                " +
                    "<tbody>\r\n                 ");
            // Page_Load must set Antivirus, or this loop throws. With no rows, only the dummy row
            // follows. Each row uses the Software column both as the tr id and as the cell text,
            // HTML-encoded, so a name like A&B is written as A&amp;B. Two rows with the same name
            // give duplicate ids.
            foreach (System.Data.DataRow row in this.Antivirus.Rows) {
                @__w.Write("\r\n                        <tr id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Software"].ToString()));
                @__w.Write("\">\r\n                          <td ><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/shield.png\" width=\"16\" height=\"16\" /></td>\r\n                  " +
                        "          <td class=\"required\" axis=\"Software\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Software"].ToString()));
                @__w.Write("</td>\r\n                            <td style=\"text-align: center;\"><a href=\"#\" rel=\"" +
                        "deltsysantivirus\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a></td>\r\n                        </tr>\r\n          " +
                        "        ");
            }
            // A blank row with the same three cells, marked class dummy, is written after the data
            // rows on every render.
            @__w.Write("\r\n                  <tr class=\"dummy\">\r\n                    <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/shield.png\" width=\"16\" height=\"16\" /></td>\r\n                            <td" +
                    " class=\"required\" axis=\"Software\"></td>\r\n                            <td style=\"te" +
                    "xt-align: center;\"><a href=\"#\" rel=\"deltsysantivirus\" class=\"table-action-deletelin" +
                    "k\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a></td>\r\n                        </tr>\r\n\r\n               " +
                    " </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Sets the Software master page and turns off view state and event validation before the
        /// content templates are registered. The names HeadContent and MainContent must match
        /// content placeholders in that master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(software_antivirus_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Software/Software.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Builds the tree, attaches the shared dependencies, then marks request collections for
        /// validation on first read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(software_antivirus_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1142718529;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
