/*
 * Renders a compact asset list as an HTML table, with one row for each DataRow in the dt table it
 * inherits from LastAssets. Each row shows a type icon, a link to the asset page and the row's
 * lasttime value formatted for the current user. The constructor records the markup and
 * code-behind dependencies once per process. FrameworkInitialize builds the control tree, attaches
 * those dependencies and turns on input validation, and the registered render delegate writes the
 * markup under no-cache headers.
 */
namespace ASP {
    
    
    public class widgets_lastassets_aspx : global::LastAssets, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first instance to be constructed, so the dependency list is built once and
        /// every later instance reuses __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_lastassets_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/LastAssets.aspx";
            if ((ASP.widgets_lastassets_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/LastAssets.aspx";
                dependencies[1] = "~/Widgets/LastAssets.aspx.cs";
                ASP.widgets_lastassets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_lastassets_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(widgets_lastassets_aspx @__ctrl) {
            // View state and event validation are off because this page renders only fixed markup
            // and has no form or postback controls.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Expires -1 marks the response as already expired, and together with the no-cache headers
        /// it makes each load fetch fresh rows rather than a cached copy.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            @__w.Write("\r\n    <div style=\"margin: 2px;\">\r\n        <table border=\"0\" cellspacing=\"1\" cellp" +
                    "adding=\"0\">\r\n            ");
            foreach (System.Data.DataRow r in dt.Rows) {
                @__w.Write("  <tr>\r\n                    <td align=\"left\" valign=\"top\" class=\"stippel\"><" +
                        "img src=\"images/");
                // The unboxing cast throws unless assettype holds a boxed int. A value of -1 takes
                // the icon file name from compimage, and any other value takes it from
                // AssetTypeIcon10, both under images/.
                if (((int)(r["assettype"]) == -1)) {
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["compimage"]));
                }
                else {
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetTypeIcon10"]));
                }
                @__w.Write("\" width=\"10\" height=\"10\" hspace=\"3\" vspace=\"2\" /></td>\r\n\r\n                  " +
                        "  <td align=\"left\" valign=\"top\" class=\"stippel\"><a class=\"popup\" rel=\"");
                // The same HTML-encoded asset id fills both the rel attribute of the popup-classed
                // link and the AssetID query value in its href.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetID"]));
                @__w.Write("\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Asset.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetID"]));
                @__w.Write("\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetName"]));
                @__w.Write("</a><br />\r\n                    </td>\r\n   \r\n                    <td a" +
                        "lign=\"left\" valign=\"top\" class=\"stippel\">");
                // A lasttime value that is not a DateTime, such as DBNull, or a failure while
                // formatting it throws here. The empty catch drops that exception so the row's
                // remaining markup is still written and the loop moves on to the next row.
                try {
                    @__w.Write("&nbsp;<span class=\"sml\">");
                    @__w.Write(((System.DateTime)(r["lasttime"])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write("</span>");
                }
                catch {
                }
                @__w.Write("</td>\r\n                </tr>\r\n    \r\n            ");
            }
            @__w.Write(" \r\n        </table>\r\n    </div>\r\n    ");
            // Writes whatever AutoRefresh returns for the argument 30, after the table and its
            // wrapper div are closed.
            @__w.Write(this.AutoRefresh(30));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_lastassets_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant for this page type that the page framework reads; it is not computed
            // at run time.
            return 1074487369;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
