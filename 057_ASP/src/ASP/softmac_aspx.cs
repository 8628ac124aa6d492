/*
 * Lists the software installed on one asset inside the asset master page, with links to export the
 * list and to run per-software reports. __RenderContent2 first checks the viewing permission. It
 * passes the AssetID query value as the @assetid parameter to LS.DB.ExecuteObject under the name
 * web50softwaremac. When that returns no rows, it writes a message and stops. Otherwise it writes
 * a header with Excel, CSV and XML export links that reuse the same name and asset id. It then
 * writes one row per record: an approval icon, software and version report links, the install date
 * and a web search link. The "assethead" template adds a style block for links in this table.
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
    public class softmac_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public softmac_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/softmac.aspx";
            // Builds the shared dependency list on the first construction only. The list covers
            // this page's markup and both master pages with their code files.
            if ((softmac_aspx.@__initialized == false)) {
                dependencies = new string[5];
                dependencies[0] = "~/softmac.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                ASP.softmac_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                softmac_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Turning off automatic event wiring means methods named like Page_Load are not bound by
        /// name.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // These styles are limited to anchors inside #softtbl, so they affect only the
            // software table's links and not the rest of the master page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style>\r\n        #softtbl a \r\n        {\r\n            color: var(--text-info);\r\n        }\r\n  " +
                        "      #softtbl a:hover \r\n        {\r\n            color: #ff6600;   \r\n        }\r\n    </style>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");

            // The permission check runs before the query, so it comes ahead of any data access for
            // the requested asset.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssetDetails);
            System.Data.DataTable dt;

            System.Data.IDbDataParameter[] dbparamssoft;

            dbparamssoft = new System.Data.IDbDataParameter[1];
            // A single-element parameter array carries the raw AssetID query value as @assetid.
            // Nothing parses it here, unlike a page that converts it with int.Parse.
            dbparamssoft[0] = LS.DB.NewDBParameter("@assetid", this.Request["AssetID"]);

            dt = LS.DB.ExecuteObject("web50softwaremac", true, dbparamssoft);

            // When there are no rows, only the message is written and the method returns, so
            // neither the table nor the export links appear.
            if ((dt.Rows.Count == 0)) {
                @__w.Write("\r\n <div style=\"padding:8px\">No information found</div>\r\n ");
                return;
            }
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" id=\"softtbl\">\r\n    <tr>\r\n        <td valign=" +
                    "\"middle\" class=\"tblcell\"></td>\r\n        <td valign=\"middle\" class=\"tblcell\"></t" +
                    "d>\r\n        <td valign=\"middle\" class=\"tblcell\">Software</td>\r\n        <td valign=" +
                    "\"middle\" class=\"tblcell\">Version</td>\r\n        <td valign=\"middle\" class=\"tblcell\"" +
                    ">Installed</td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td ali" +
                    "gn=\"right\" valign=\"middle\" class=\"tblcell\">\r\n            &nbsp;\r\n            <a" +
                    " class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The export links reuse web50softwaremac as det together with the same asset id, so
            // each export format is tied to the same name and asset id as this table. The "&amp;"
            // separators are the encoded form of "&" inside an HTML attribute.
            @__w.Write("export.aspx?export=xls&amp;det=web50softwaremac&amp;@assetid=");
            // This reads "assetid" in lowercase while the query used "AssetID". The request's
            // query-string lookup ignores case, so both resolve to the same value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["assetid"]));
            @__w.Write("\">\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n      " +
                    "      </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href" +
                    "=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=csv&amp;det=web50softwaremac&amp;@assetid=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["assetid"]));
            @__w.Write("\">\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            </a>" +
                    "\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xml&amp;det=web50softwaremac&amp;@assetid=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["assetid"]));
            @__w.Write("\" >\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            </a" +
                    ">\r\n            &nbsp;&nbsp;\r\n        </td>\r\n    </tr>\r\n      ");
            int c;

            // c starts at 1, so the first row is odd and has no class; the second, fourth and
            // later even rows get class="ne".
            c = 1;

            System.Data.DataRow r;

            System.Collections.IEnumerator enumerator = dt.Rows.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext(); ) {
                    r = ((System.Data.DataRow)(enumerator.Current));
                    @__w.Write("\r\n      <tr ");
                    if (((c % 2) 
                                == 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(">\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">");
                    // The approved value is compared as text: "0" shows the Unrated icon and "1"
                    // shows Approved. Every other value, including a DBNull whose ToString is an
                    // empty string, falls through to Not approved.
                    if ((r["approved"].ToString() == "0")) {
                        @__w.Write("\r\n          <img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");
                    }
                    else {
                        if ((r["approved"].ToString() == "1")) {
                            @__w.Write("\r\n          <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
                        }
                        else {
                            @__w.Write("\r\n          <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
                        }
                    }
                    @__w.Write("\r\n        </td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel" +
                            "\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/disc-blue.png\" hspace=\"1\" /></td>\r\n        <td class=\"stippel\" style=\"white-" +
                            "space: nowrap\"><a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullMac&amp;@soft=");
                    // Values placed in query strings are URL-encoded, while the visible text is
                    // HTML-encoded. The "&amp;" separators stay valid inside the attribute.
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["software"].ToString()));
                    @__w.Write("&amp;title=Software report for ");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["software"].ToString()));
                    @__w.Write("\" class=\"clicklink\">");
                    // DataRow looks up column names without regard to case, so "Software" here and
                    // "software" in the links refer to the same column.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Software"]));
                    @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullMacVersion&amp;@soft=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["software"].ToString()));
                    @__w.Write("&amp;@v=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["version"].ToString()));
                    @__w.Write("&amp;title=Software report for ");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["software"].ToString()));
                    // The raw space separates the encoded software name from the encoded version
                    // in the report title. Example: "App" and "2.0" give a title ending "App 2.0".
                    @__w.Write(" ");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["Version"].ToString()));
                    @__w.Write("\" class=\"clicklink\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Version"]));
                    @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
                    // A DBNull install date leaves the cell empty. The empty catch also leaves the
                    // cell blank if the cast or formatting throws, and the remaining rows keep
                    // rendering.
                    try {
                        if ((r["installdate"] != System.DBNull.Value)) {
                            // The date uses the current user's DateFormat rather than the
                            // DateTimeFormat used for timestamps elsewhere, and the formatted text
                            // is HTML-encoded.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(r["installdate"])).ToString(LS.User.Current().DateFormat)));
                        }
                    }
                    catch {
                    }
                    @__w.Write("</td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel" +
                            "\"><a href=\"https://www.google.com/search?q=");
                    // The software name is URL-encoded as the q parameter of a search link that
                    // opens in a new window.
                    @__w.Write(System.Web.HttpUtility.UrlEncode(r["software"].ToString()));
                    @__w.Write("\" target=\"_blank\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" /></a></td>\r\n        <" +
                            "td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
                    c = (c + 1);
                }
            }
            finally {
                IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            @__w.Write("\r\n  </table>");
        }

        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(softmac_aspx @__ctrl) {
            // Sets the same members on this as on the __ctrl parameter, because
            // FrameworkInitialize passes the page itself as the argument.
            this.MasterPageFile = "~/asset.master";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // "assethead" receives the style block from __BuildControlContent1, and "assetdetail"
            // receives the rendered table.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #line default
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(softmac_aspx.@__fileDependencies);
            // ValidateInput is called after the control tree is set up and before rendering reads
            // Request["AssetID"] and Request["assetid"], so those reads are validated.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1062022677;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
