using System.Data;

namespace ASP {
    /// <summary>
    /// Usage class.
    /// </summary>
    public class widgets_manufactureroverview_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {

        private static bool __initialized;

        private static object __fileDependencies;

        /// <summary>
        /// Constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_manufactureroverview_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/ManufacturerOverview.aspx";
            if (!__initialized) {
                string[] dependencies = new string[1];
                dependencies[0] = "~/Widgets/ManufacturerOverview.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Control Usage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(widgets_manufactureroverview_aspx __ctrl) {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// RenderMethod.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DashboardView);

            DataTable dt = LS.DB.ExecuteObject("web50manufactureroverview", true);

            __w.Write("\r\n<div class=\"dragbox-content\">\r\n    <table class=\"widget2table\" width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        ");
            foreach (DataRow dr in dt.Rows)
            {
                __w.Write("\r\n            <tr>\r\n               <td width=\"20\" align=\"left\" ><img src=\"images/vendor.png\" width=\"16\" height=\"16\" hspace=\"2\" /></td>\r\n              <td align=\"left\" ><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/report.aspx?det=web50getbymanufacturer&amp;title=Assets from ");
                __w.Write(System.Web.HttpUtility.UrlEncode(dr["Vendor"].ToString()));
                __w.Write("&amp;@manufacturer=");
                __w.Write(System.Web.HttpUtility.UrlEncode(dr["Vendor"].ToString()));
                __w.Write("\">");
                if (dr["Vendor"].ToString() != "")
                { __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Vendor"])); }
                else
                { __w.Write("Unknown"); }
                __w.Write("</a></td>\r\n                <td align=\"right\" width=\"50\" >");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Total"]));
                __w.Write("</td>\r\n            </tr>\r\n        ");
            }
            __w.Write("\r\n    </table>\r\n</div>");
        }

        /// <summary>
        /// FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// GetTypeHashCode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -991234705;
        }
        
        /// <summary>
        /// ProcessRequest.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
