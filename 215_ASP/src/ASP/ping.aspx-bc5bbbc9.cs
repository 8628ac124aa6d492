/*
 * Answers the ping page with headers that forbid caching and with an empty body. Its render
 * delegate writes nothing to the writer and only sets the cache headers, so every request has to
 * reach the server.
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
    
    public class ping_aspx : global::ping, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ping_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/ping.aspx";
            if ((ASP.ping_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/ping.aspx";
                dependencies[1] = "~/ping.aspx.cs";
                ASP.ping_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.ping_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.ping_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The delegate replaces child-control rendering, so the body stays empty.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    // Expires is measured in minutes, and -1 puts the expiry one minute in the past, so the
    // response counts as already stale.
    Response.Expires = -1;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.ping_aspx.@__fileDependencies);
            // Request collections read after this call are validated.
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
