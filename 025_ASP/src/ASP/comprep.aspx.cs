/*
 * Shows the report produced by reportdet.aspx for one asset, inside the asset master page. The
 * request's assetid value is URL-encoded into two places. One is a link that opens reportdet.aspx
 * with print=1 in a new window; the other is a Server.Execute call that renders reportdet.aspx
 * inline, right after the link. Construction builds the shared dependency list once, and
 * FrameworkInitialize builds the control tree and attaches that list.
 */
namespace ASP {
    /// <summary>
    /// Marked for read-only session state, so the handler gets session access without taking the
    /// session write lock.
    /// </summary>
    public class comprep_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time build of __fileDependencies, which all instances share.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public comprep_aspx() {
            this.AppRelativeVirtualPath = "~/comprep.aspx";
            if ((global::ASP.comprep_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[5];
                dependencies[0] = "~/comprep.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.comprep_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.comprep_aspx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off name-based wiring of handlers such as Page_Load, so no such
        /// methods run automatically.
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
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // The assethead placeholder receives only a line break.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // The AssetDetails permission check runs before the print link or the executed report
            // is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetDetails);
            __w.Write("\r\n<div style=\"padding:8px\"><a class=\"btn\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("reportdet.aspx?AssetID=");
            // UrlEncode stops characters in assetid from adding or splitting query parameters in
            // the link.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;print=1\" target=\"_blank\" ><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/printers.png\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;View printable report </a></div>     \r\n");
            // Server.Execute runs reportdet.aspx for the same AssetID within this request and
            // writes its output into the response at this point, after the print link.
            Server.Execute("reportdet.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(comprep_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The page uses the same master and placeholders as the other asset pages, with view
            // state and event validation turned off.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.comprep_aspx.__fileDependencies);
            // Request validation is enabled before the content reads Request["assetid"].
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1993376591;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
