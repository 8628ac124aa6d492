/*
 * Returns XML suggestions for the request value q to site administrators. The page builds no
 * controls. __BuildControlTree only sets page options and makes __Render__control1 the render
 * method. That method checks the current user's SiteAdmin role, clears buffered output and, when q
 * is non-empty, writes GetXML's result as text/xml. When q is missing or empty, the cleared
 * response body stays empty.
 */
namespace ASP {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class autosuggest_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance, so the dependency list is built only by the first
        /// constructor.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public autosuggest_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/autosuggest.aspx";
            if ((global::ASP.autosuggest_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/autosuggest.aspx";
                global::ASP.autosuggest_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.autosuggest_aspx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops page event handlers such as Page_Load from being wired up by name.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.autosuggest_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The role check comes before Response.Clear and before any output.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SiteAdmin);
            // Clearing drops anything already buffered, so the body holds only the XML.
            this.Response.Clear();
            // Request["q"] searches the query string, form, cookies and server variables, so q may
            // arrive by any of them.
            if (!string.IsNullOrEmpty(Request["q"])) {
                this.Response.ContentType = "text/xml";
                this.Response.Write(LS.General.GetXML(Request["q"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.autosuggest_aspx.@__fileDependencies);
            // Request validation is disabled, so q can contain markup characters and is passed to
            // GetXML as received.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
