/*
 * Serves the CacheActions page at its app-relative path by extending
 * configuration_Cache_CacheActions and passing each request through the base page pipeline. The
 * constructor stores the page's two source files in static fields, once per process.
 * FrameworkInitialize then attaches those files to each response, turns view state off and
 * switches on request validation. No render delegate is registered here, so this class adds no
 * markup of its own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    ///configuration_cache_cacheactions_aspx 的 ASP.NET 应用程序核心。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class configuration_cache_cacheactions_aspx : global::configuration_Cache_CacheActions, System.Web.IHttpHandler {
        /// <summary>
        /// Set after the first constructor run, so the dependency list is built once and shared by
        /// every later instance of this page type.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_cache_cacheactions_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/Cache/CacheActions.aspx";
            if ((ASP.configuration_cache_cacheactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/Cache/CacheActions.aspx";
                dependencies[1] = "~/configuration/Cache/CacheActions.aspx.cs";
                // Covers both the markup file and its code-behind file, so a change to either one
                // affects responses that carry these dependencies.
                ASP.configuration_cache_cacheactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_cache_cacheactions_aspx.@__initialized = true;
            }
        }

        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_cache_cacheactions_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_cache_cacheactions_aspx.@__fileDependencies);
            // From here on, reading form, query-string or cookie values throws
            // HttpRequestValidationException when they hold markup-like input.
            this.Request.ValidateInput();
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value returned for every instance of this page type; nothing about the request
            // changes it.
            return 5381;
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
