/*
 * Sets up the licenseActions page with view state off and request input marked for validation.
 * Unlike the export and ping pages, it leaves event validation and response encoding at their
 * defaults. This class produces no output, so responses come from the inherited licenseActions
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
    using LS.Extensions;
    
    public class licenseactions_aspx : global::licenseActions, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public licenseactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/licenseActions.aspx";
            // Only the first instance computes the dependency list; later instances reuse it.
            if ((ASP.licenseactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/licenseActions.aspx";
                dependencies[1] = "~/licenseActions.aspx.cs";
                ASP.licenseactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.licenseactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.licenseactions_aspx @__ctrl) {
            // Only view state is changed here, so event validation stays on.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.licenseactions_aspx.@__fileDependencies);
            // Later reads of form, query string or cookie values are validated, and potentially
            // dangerous input raises an exception.
            this.Request.ValidateInput();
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
