/*
 * Starts a license export for site administrators. Like the other pages here, it builds no
 * controls: __BuildControlTree sets page options and registers __Render__control1 as the render
 * method. That method runs the SiteAdmin role check and then calls ExportLicense, and it writes
 * nothing to the writer itself. Unlike its neighbours, FrameworkInitialize turns on request
 * validation through ValidateInput.
 */
namespace ASP {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class exportlicenses_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the first constructor builds the dependency list and later instances reuse
        /// it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public exportlicenses_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/exportlicenses.aspx";
            if ((global::ASP.exportlicenses_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/exportlicenses.aspx";
                global::ASP.exportlicenses_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.exportlicenses_aspx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False stops page event handlers from being bound by name.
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
        private void @__BuildControlTree(global::ASP.exportlicenses_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The role check must come first so that ExportLicense runs only for users who pass
            // it.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SiteAdmin);
            // Whatever the export sends goes straight to the response; this method adds no markup
            // of its own.
            LS.General.ExportLicense();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.exportlicenses_aspx.@__fileDependencies);
            // ValidateInput marks the form, query string and cookie collections for validation.
            // Reading a value that holds potentially dangerous markup then throws
            // HttpRequestValidationException.
            this.Request.ValidateInput();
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
