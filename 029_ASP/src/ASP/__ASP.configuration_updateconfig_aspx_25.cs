/*
 * Serves the configuration update request without writing any body. The control tree has no
 * children, and the render delegate only sets response headers that mark the result as not
 * cacheable. The constructor stores the dependency list once per application domain, and
 * FrameworkInitialize builds the tree, adds those dependencies and calls Request.ValidateInput in
 * the same order as the other page classes. Any real work comes from the
 * Configuration_updateConfig base class's Page_Load.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class configuration_updateconfig_aspx : global::Configuration_updateConfig, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public configuration_updateconfig_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/updateConfig.aspx";
            if ((global::ASP.configuration_updateconfig_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/updateConfig.aspx";
                dependencies[1] = "~/configuration/updateConfig.aspx.cs";
                global::ASP.configuration_updateconfig_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_updateconfig_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_updateconfig_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_updateconfig_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant for this page type.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates to Page.ProcessRequest for the standard lifecycle.
            base.ProcessRequest(context);
        }
    }
}
