/*
 * Serves the endpoint that the privacy page's script posts to and writes no markup of its own. The
 * constructor records the virtual path and, once per type using the static flag, the wrapped
 * dependencies on the page and its code file. FrameworkInitialize disables view state, initializes
 * culture, attaches those dependencies and turns on request validation. All request handling comes
 * from the base class's Page_Load.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// configuration_privacyoptions_privacyconfigurationactions_aspx class.
    /// </summary>
    public class configuration_privacyoptions_privacyconfigurationactions_aspx : global::configuration_PrivacyOptions_PrivacyConfigurationActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances, so the dependency list is built only on the first construction.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        public configuration_privacyoptions_privacyconfigurationactions_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/PrivacyOptions/PrivacyConfigurationActions.aspx";
            if (!__initialized) {
                string[] dependencies = new string[] {
                    "~/configuration/PrivacyOptions/PrivacyConfigurationActions.aspx",
                    "~/configuration/PrivacyOptions/PrivacyConfigurationActions.aspx.cs"
                };
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        private void BuildControlTree(configuration_privacyoptions_privacyconfigurationactions_aspx page) {
            // With no controls in the tree, disabling view state leaves no hidden state field to
            // write or read.
            page.EnableViewState = false;
            this.InitializeCulture();
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
