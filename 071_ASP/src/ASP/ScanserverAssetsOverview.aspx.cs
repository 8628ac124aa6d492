/*
 * Renders a table with one row per scan server, each showing how many assets have a custom State
 * of 1 and linking to a report of that server's assets. The page has no child controls.
 * __BuildControlTree only sets response options and installs __Render__control1, which checks read
 * permission, runs one query and writes the rows directly.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS.Enums;

namespace ASP
{
    public class widgets_scanserverassetsoverview_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {

        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile. The cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false turns off automatic wiring of handlers such as Page_Load by name, so
        /// only explicitly attached handlers run.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast assumes the running application object is of type global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #region Web Form Designer generated code

        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            // Registers the single dependency stored by the first constructor call.
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_scanserverassetsoverview_aspx __ctrl)
        {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            // All output comes from __Render__control1; the page has no parsed child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));

        }

#endregion

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -1343367297;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        
        private static bool __initialized;

        private static System.Object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_scanserverassetsoverview_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/ScanserverAssetsOverview.aspx";
            // This static guard lets the first instance compute the dependency list, and later
            // instances reuse it.
            if ((global::ASP.widgets_scanserverassetsoverview_aspx.__initialized == false)) {
                System.String[] dependencies = new System.String[1];
                dependencies[0] = "~/Widgets/ScanserverAssetsOverview.aspx";
                global::ASP.widgets_scanserverassetsoverview_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_scanserverassetsoverview_aspx.__initialized = true;
            }
        }

        // Control tree construction method
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The read-permission check runs before the query and before any markup is written.
            LS.User.Current().CheckRoleRedirect(Permission.PERMISSION_READ);
            // Grouping by server and State, with HAVING State = 1, leaves one row per server
            // counting only State 1 assets. For example, a server with three State 1 assets and
            // two State 0 assets gives Total 3, and a server with no State 1 assets gets no row.
            // The INNER JOIN leaves out assets with no tblAssetCustom row.
            var assetCount = LS.DB.ExecuteDataset("SELECT tblAssets.Scanserver, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID GROUP BY tblAssets.Scanserver, tblAssetCustom.State HAVING (tblAssetCustom.State = 1)");
            __w.Write("\r\n<div class=\"dragbox-content\">\r\n    <table class=\"serverstable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n        ");
#line 39 "..\Widgets\ScanserverAssetsOverview.aspx"

            foreach(DataRow row in assetCount.Rows){
                
#line default
#line hidden
            __w.Write("\r\n            <tr>\r\n                <td align=\"left\" >");
#line 41 "..\Widgets\ScanserverAssetsOverview.aspx"
                           // The link and count cells are written only for a non-empty Scanserver;
                           // a row with an empty name still gets its tr.
                           if(row["Scanserver"].ToString() != ""){
#line default
#line hidden
            __w.Write("\r\n                        <a href=\"");
#line 42 "..\Widgets\ScanserverAssetsOverview.aspx"
                         __w.Write(LS.General.PathPrefix());
#line default
#line hidden
            __w.Write("Report/report.aspx?det=web50serverassets&amp;title=Assets linked to Scanserver ");
#line 42 "..\Widgets\ScanserverAssetsOverview.aspx"
                                                                                                             // The server name is URL-encoded both in the report
                                                                                                             // title and in the @scanserver parameter, so spaces
                                                                                                             // or & in a name cannot break the query string. The
                                                                                                             // visible link text is HTML-encoded instead.
                                                                                                             __w.Write(HttpUtility.UrlEncode(row["Scanserver"].ToString()));
#line default
#line hidden
            __w.Write("&amp;@scanserver=");
#line 42 "..\Widgets\ScanserverAssetsOverview.aspx"
                                                                                                                                                      __w.Write(HttpUtility.UrlEncode(row["Scanserver"].ToString()));
#line default
#line hidden
            __w.Write("\">");
#line 42 "..\Widgets\ScanserverAssetsOverview.aspx"
                                                                                                                                                                                             __w.Write(HttpUtility.HtmlEncode(row["Scanserver"]));
#line default
#line hidden
            __w.Write("</a>\r\n                </td>\r\n                <td align=\"right\" width=\"50\" >");
#line 44 "..\Widgets\ScanserverAssetsOverview.aspx"
                                         // Total is the COUNT from the grouped query, written
                                         // HTML-encoded into the right-aligned cell.
                                         __w.Write(HttpUtility.HtmlEncode(row["Total"]));
#line default
#line hidden
            __w.Write(" </td>\r\n                ");
#line 45 "..\Widgets\ScanserverAssetsOverview.aspx"
            }
#line default
#line hidden
            __w.Write("\r\n            </tr>\r\n        ");
#line 47 "..\Widgets\ScanserverAssetsOverview.aspx"
}
#line default
#line hidden
            __w.Write("\r\n    </table>\r\n</div>");
        }

        #line default
        #line hidden
    }
}
