/*
 * Runs a page as an HTTP handler: initialization first builds the page's control tree and then
 * registers the files it depends on. Requests are passed unchanged to the base page class.
 */
namespace ASP {
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // Mono has no Control.ValidateRequestMode: posted values are not validated on this page anyway (no ValidateInput call).
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed number that the framework uses to identify this page type, for example when
            // checking view state.
            return 832747284;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
