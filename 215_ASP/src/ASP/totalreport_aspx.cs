/*
 * Serves ~/totalreport.aspx as an HTTP handler built on Totalreport. No controls or markup are
 * added here, so the response comes from that base class. The constructor caches the markup and
 * code file dependencies once in static fields. FrameworkInitialize applies page settings,
 * attaches those dependencies and enables request validation.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    public class totalreport_aspx : global::Totalreport, IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public totalreport_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/totalreport.aspx";
            if ((ASP.totalreport_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/totalreport.aspx";
                dependencies[1] = "~/totalreport.aspx.cs";
                ASP.totalreport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.totalreport_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.totalreport_aspx @__ctrl) {
            // Forces UTF-8 for the response regardless of configuration defaults.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            // With event validation off, posted-back control values are not checked against the
            // values registered during rendering.
            @__ctrl.EnableEventValidation = false;
            // Runs after the settings above, so culture is set before any base-class processing
            // uses it.
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.totalreport_aspx.@__fileDependencies);
            // Request collections read after this point are validated for dangerous markup.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant that identifies this page type.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
