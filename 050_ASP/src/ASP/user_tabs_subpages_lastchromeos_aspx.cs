/*
 * Renders an HTML table of the Chrome OS computers a user has logged onto, using the rows of the
 * LastChromeOs table from User_LastChromeOs. The first constructor call records the page's file
 * dependencies for the whole type. FrameworkInitialize then builds the control tree, which makes
 * __Render__control1 the render delegate, attaches those dependencies and turns on request
 * validation. At render time an empty table writes nothing. Otherwise a header bar and column
 * headings are followed by one of two things: a feature-error fragment when the license lacks
 * access, or one table row per data row.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    // using System.Web.UI.WebControls.DataVisualization.Charting; (not in Mono; this page draws no chart)
    
    
    public class user_tabs_subpages_lastchromeos_aspx : global::User_LastChromeOs, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so shared by every instance of this page type; it is set to true once the first
        /// constructor call has stored the dependency list, and later instances reuse that list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the markup and code-behind paths; the first constructor call fills it,
        /// and FrameworkInitialize attaches it to each instance.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_subpages_lastchromeos_aspx() {
            this.AppRelativeVirtualPath = "~/User/Tabs/SubPages/LastChromeOs.aspx";
            // Runs only on the first construction of this type; later instances skip it and use
            // the stored static value.
            if ((global::ASP.user_tabs_subpages_lastchromeos_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/SubPages/LastChromeOs.aspx";
                dependencies[1] = "~/User/Tabs/SubPages/LastChromeOs.aspx.cs";
                global::ASP.user_tabs_subpages_lastchromeos_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_subpages_lastchromeos_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Disables view state, applies the request culture, then routes the page's whole output to
        /// __Render__control1 instead of child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.user_tabs_subpages_lastchromeos_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            // An empty table renders nothing at all, not even the header bar; LastChromeOs must be
            // non-null here because Rows is read without a null check.
            if ((LastChromeOs.Rows.Count > 0)) {
                __w.Write("\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img s" +
                        "rc=\"");
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/ChromeOs16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"ab" +
                        "sbottom\" />&nbsp;\r\n        Chrome OS computers logged onto <span style=\"font-wei" +
                        "ght: normal;\">- ");
                // The number shown is the total row count of LastChromeOs; for example, 73 rows
                // print "- 73 items found".
                __w.Write(LastChromeOs.Rows.Count);
                __w.Write(" items found (only last 50 displayed)</span></div>\r\n    <div>\r\n        <table" +
                        " width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\" >\r\n            <tr>\r\n   " +
                        "             <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                " +
                        "<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Computer</td" +
                        ">\r\n                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: no" +
                        "wrap;\">OS</td>\r\n                <td valign=\"middle\" class=\"tblcell\" style=\"white" +
                        "-space: nowrap;\">Status</td>\r\n                <td valign=\"middle\" class=\"tblce" +
                        "ll\" style=\"white-space: nowrap;\">Description</td>\r\n                <td width=\"10" +
                        "0%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n            </tr" +
                        ">\r\n            ");
                // Without feature access, the heading row is followed by a single row spanning all
                // six columns, and no data rows are written; its content comes from executing
                // FeatureError.aspx with assetpage=1 and the integer value of the MobileDevices
                // feature in the query string.
                if ((License.HasAccessToFeatures() == false)) {
                    __w.Write("\r\n                <tr>\r\n                    <td colspan=\"6\">\r\n         " +
                            "               ");
                    this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)(LS.Helpers.Features.MobileDevices)).ToString());
                    __w.Write("\r\n                    </td>\r\n                </tr>\r\n                    " +
                            "    \r\n            ");
                }
                else {
                    // cnt is incremented before the parity test, so it is 1 on the first row: rows
                    // 1, 3, 5 get class ne and rows 2, 4, 6 do not.
                    int cnt = 0;
                    foreach (DataRow row in LastChromeOs.Rows) {
                        cnt++;
                        __w.Write("\r\n                    <tr ");
                        if (((cnt % 2) 
                                    != 0)) {
                            __w.Write("class=\"ne\"");
                        }
                        __w.Write(">\r\n                        <td class=\"lef\" style=\"white-space: nowrap;" +
                                "\">\r\n                            <img src=\"");
                        __w.Write( LS.General.PathPrefix() );
                        __w.Write("images/ChromeOs10.png\" alt=\"\" width=\"10\" height=\"10\" hspace=\"1\" align=" +
                                "\"absbottom\" />\r\n                        </td>\r\n                        <" +
                                "td class=\"lef\" style=\"white-space: nowrap;\">\r\n                        " +
                                "    <a href=\"");
                        __w.Write( LS.General.PathPrefix() );
                        __w.Write("asset.aspx?AssetID=");
                        // Every value taken from a row is HTML-encoded before it is written into
                        // an attribute or cell.
                        __w.Write(HttpUtility.HtmlEncode(row["AssetID"]));
                        __w.Write("\" class=\"popup\" rel=\"");
                        __w.Write(HttpUtility.HtmlEncode(row["AssetID"]));
                        __w.Write("\"> ");
                        __w.Write(HttpUtility.HtmlEncode(row["AssetName"]));
                        __w.Write("</a>\r\n                        </td>\r\n                        <td class=\"l" +
                                "ef\" style=\"white-space: nowrap;\">\r\n                            ");
                        // A DBNull or empty OsVersion turns into an empty string, which leaves the
                        // cell blank instead of writing a link with no text; otherwise the version
                        // links to a report filtered by that version.
                        if ((string.IsNullOrEmpty(row["OsVersion"].ToString()) == false)) {
                            __w.Write("\r\n                                <a href=\"");
                            __w.Write( LS.General.PathPrefix() );
                            __w.Write("Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20" +
                                    "OS%20assets%20with%20OS%20version%20");
                            __w.Write(HttpUtility.HtmlEncode(row["OsVersion"]));
                            __w.Write("&@version=");
                            __w.Write(HttpUtility.HtmlEncode(row["OsVersion"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(row["OsVersion"]));
                            __w.Write("</a>\r\n                            ");
                        }
                        __w.Write("\r\n                        </td>\r\n                        <td class=\"l" +
                                "ef\" style=\"white-space: nowrap;\">\r\n                            ");
                        // Same rule as the OS column: a blank Status leaves the cell empty, and
                        // any other value links to the report filtered by that status.
                        if ((string.IsNullOrEmpty(row["Status"].ToString()) == false)) {
                            __w.Write("\r\n                                <a href=\"");
                            __w.Write( LS.General.PathPrefix() );
                            __w.Write("Report/report.aspx?det=web50getbychromeosstatus&title=All%20Chrome%20OS" +
                                    "%20assets%20with%20the%20status%20");
                            __w.Write(HttpUtility.HtmlEncode(row["Status"]));
                            __w.Write("&@status=");
                            __w.Write(HttpUtility.HtmlEncode(row["Status"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(row["Status"]));
                            __w.Write("</a>\r\n                            ");
                        }
                        __w.Write("\r\n                        </td>\r\n                        <td class=\"l" +
                                "ef\" style=\"white-space: nowrap;\">\r\n                            ");
                        __w.Write(HttpUtility.HtmlEncode(row["Description"]));
                        __w.Write("\r\n                        </td>\r\n                        <td class=\"l" +
                                "ef\" width=\"100%\"> </td>\r\n                    </tr>\r\n               " +
                                " ");
                    }
                }
                // The closing tags are written only inside the non-empty branch, which matches the
                // div and table opened at its start.
                __w.Write("\r\n        </table>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n");
            }
        }
        
        /// <summary>
        /// Order matters: base initialisation runs first, then the control tree sets the render
        /// delegate, then the shared dependencies from the constructor are attached, and last,
        /// request validation is switched on so that later reads of form, query string and cookie
        /// values are checked.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_subpages_lastchromeos_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1159153322;
        }
        
        /// <summary>
        /// Passes the request to the base page handler, which runs the page life cycle that calls
        /// FrameworkInitialize and later the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
