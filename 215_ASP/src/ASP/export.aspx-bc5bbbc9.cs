/*
 * Configures the export page to send UTF-8 text/html with view state and event validation off, and
 * marks request input for validation. No control tree or render delegate is added here, so the
 * response body comes from the inherited export class.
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
    using HtmlAgilityPack;
    using LS;
    using LS.Extensions;
    using LS.Controllers;
    
    public class export_aspx : global::export, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public export_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/export.aspx";
            // Computed once for all instances; the markup and the code-behind file are both listed
            // as dependencies.
            if ((ASP.export_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/export.aspx";
                dependencies[1] = "~/export.aspx.cs";
                ASP.export_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.export_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.export_aspx @__ctrl) {
            // Content type and encoding are set while the tree is built, before any output is
            // written.
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.export_aspx.@__fileDependencies);
            // Request collections read after this call are validated, and potentially dangerous
            // input raises an exception.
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
