/*
 * Sets page options and no-cache response headers for the Reportjson page, which this class
 * extends. No controls are built. The render method registered in __BuildControlTree only sets
 * caching headers and writes nothing to the writer. FrameworkInitialize turns off request
 * validation for the page.
 */
namespace ASP {
    /// <summary>
    ///Reportjson 的派生类。
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class reportjson_aspx : global::Reportjson, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance, so the dependency list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public reportjson_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Reportjson.aspx";
            if ((global::ASP.reportjson_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Reportjson.aspx";
                // Depends on both the markup file and Reportjson.aspx.cs.
                dependencies[1] = "~/Reportjson.aspx.cs";
                global::ASP.reportjson_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.reportjson_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.reportjson_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // These three settings together ask clients and proxies not to cache the response.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.reportjson_aspx.@__fileDependencies);
            // With validation disabled, posted or query values containing markup are not rejected
            // when this page reads them.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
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
