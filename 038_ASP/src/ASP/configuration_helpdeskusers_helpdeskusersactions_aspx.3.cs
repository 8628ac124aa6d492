/*
 * Wraps the HelpdeskUsersActions page as an HTTP handler: initialization runs the base setup,
 * builds the page's controls, then registers its file dependencies, and each request passes
 * unchanged to the base page handler.
 */
namespace ASP {
    
    
    /// <summary>
    /// helpdeskusersactions_aspx class.
    /// </summary>
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Builds the controls onto this page after the base setup has run.
            __BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, identical for every instance.
            return 542811135;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds no handling of its own.
            base.ProcessRequest(context);
        }
    }
}
