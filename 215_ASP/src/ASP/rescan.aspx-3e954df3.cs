/*
 * Sets up the rescan page with event validation and view state off, UTF-8 responses, and no call
 * to ValidateInput. No output is defined here, so the response comes from the inherited Rescan
 * class.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    
    public class rescan_aspx : global::Rescan, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public rescan_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/rescan.aspx";
            // Only the first instance computes the dependency list; the markup and the code-behind
            // file are both listed.
            if ((ASP.rescan_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/rescan.aspx";
                dependencies[1] = "~/rescan.aspx.cs";
                ASP.rescan_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.rescan_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.rescan_aspx @__ctrl) {
            // With event validation off, posted arguments are not matched against values
            // registered during rendering.
            @__ctrl.EnableEventValidation = false;
            // Responses are encoded as UTF-8 whatever the configured default is.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Dependencies are attached after the tree is built, using the object stored by the
            // first constructor.
            this.AddWrappedFileDependencies(ASP.rescan_aspx.@__fileDependencies);
            // Validation of incoming request values is turned off for this page, so any code
            // reading request input must handle raw text itself.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, so every instance reports the same type value.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
