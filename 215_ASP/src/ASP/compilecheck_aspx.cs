/*
 * Serves the ~/Compilecheck.aspx page as an HTTP handler built on Compilecheck, and its response
 * body is a fixed "OK" literal. The constructor records the page's file dependencies once per
 * application domain in static fields. FrameworkInitialize then builds the one-literal control
 * tree, attaches those cached dependencies and turns on request validation before ProcessRequest
 * hands the request to the base page.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    public class compilecheck_aspx : global::Compilecheck, IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public compilecheck_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/Compilecheck.aspx";
            // Only the first instance builds the dependency list from the markup file and its code
            // file; later instances reuse the static value.
            if ((ASP.compilecheck_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Compilecheck.aspx";
                dependencies[1] = "~/Compilecheck.aspx.cs";
                ASP.compilecheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.compilecheck_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.compilecheck_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor parseChildrenAsProperties = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // This literal is the only child added, so the rendered body is just OK between two
            // line breaks.
            parseChildrenAsProperties.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\nOK\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.compilecheck_aspx.@__fileDependencies);
            // Marks the form, query string and cookie collections for validation, so later reads
            // of them are checked for dangerous markup.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant that identifies this page type to the runtime.
            return 1236230536;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
