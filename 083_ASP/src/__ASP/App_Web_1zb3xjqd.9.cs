/*
 * Creates the two notification page handlers and defines the handler class for the actions page.
 * Each creation method asks HttpRuntime.WebObjectActivator for the page type when one is
 * configured and otherwise constructs the page with new, so a registered service provider can
 * supply the instance. The actions page has no markup. Its constructor records its virtual path
 * and, for the first instance only, builds a two-entry dependency list. FrameworkInitialize then
 * disables view state, initializes culture, attaches those dependencies and turns on request
 * validation before Page_Load runs the permission check and the action.
 */
namespace __ASP {

using System;
    
    /// <summary>FastObjectFactory class.</summary>
    internal class FastObjectFactory_app_web_1zb3xjqd {
        
        /// <summary>
        /// Private so the class cannot be instantiated; it only holds static creation methods.
        /// </summary>
        private FastObjectFactory_app_web_1zb3xjqd() {
        }
        
        /// <summary>Create ASP.configuration_notifications_notificationactions_aspx object.</summary>
        private static object Create_ASP_configuration_notifications_notificationactions_aspx() {
            // When the activator is null the page is created directly. When one is set, GetService
            // decides what comes back, and a null from it is returned unchanged.
            global::System.IServiceProvider service = global::System.Web.HttpRuntime.WebObjectActivator;
            return ((service != null)
                        ? (object)service.GetService(typeof(global::ASP.configuration_notifications_notificationactions_aspx))
                        : (object)new global::ASP.configuration_notifications_notificationactions_aspx());
        }
        
        /// <summary>Create ASP.configuration_notifications_default_aspx object.</summary>
        private static object Create_ASP_configuration_notifications_default_aspx() {
            global::System.IServiceProvider service = global::System.Web.HttpRuntime.WebObjectActivator;
            // Same activator check as above, applied to the settings page type.
            return ((service != null)
                        ? (object)service.GetService(typeof(global::ASP.configuration_notifications_default_aspx))
                        : (object)new global::ASP.configuration_notifications_default_aspx());
        }
    }
}
    
    namespace ASP {
        
        using global::System;
        using global::System.Collections;
        using global::System.Collections.Specialized;
        using global::System.Configuration;
        using global::System.Text;
        using global::System.Text.RegularExpressions;
        using global::System.Web;
        using global::System.Web.Caching;
        using global::System.Web.DynamicData;
        using global::System.Web.Profile;
        using global::System.Web.Security;
        using global::System.Web.SessionState;
        using global::System.Web.UI;
        using global::System.Web.UI.HtmlControls;
        using global::System.Web.UI.WebControls;
        using global::System.Web.UI.WebControls.WebParts;
        using global::System.Xml.Linq;
        
        [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
        [global::System.Runtime.CompilerServices.FileLevelTemplateControlAttribute()]
        [global::System.Runtime.CompilerServices.TemplateControlAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public class configuration_notifications_notificationactions_aspx : global::configuration_Notifications_NotificationActions, global::System.Web.IHttpHandler {
            
            /// <summary>
            /// Becomes true after the first instance stores the dependency list, so later instances
            /// do not rebuild it.
            /// </summary>
            private static bool @__initialized;
            
            private static object @__fileDependencies;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public configuration_notifications_notificationactions_aspx() {
                string[] dependencies;
                this.AppRelativeVirtualPath = "~/configuration/Notifications/NotificationActions.aspx";
                if ((global::ASP.configuration_notifications_notificationactions_aspx.@__initialized == false)) {
                    // Two entries: the actions page and its code file, with no master page
                    // involved.
                    dependencies = new string[2];
                    dependencies[0 /* '~/configuration/Notifications/NotificationActions.aspx' */] = "~/configuration/Notifications/NotificationActions.aspx";
                    dependencies[1 /* '~/configuration/Notifications/NotificationActions.aspx.cs' */] = "~/configuration/Notifications/NotificationActions.aspx.cs";
                    global::ASP.configuration_notifications_notificationactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                    global::ASP.configuration_notifications_notificationactions_aspx.@__initialized = true;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlTree(global::ASP.configuration_notifications_notificationactions_aspx @__ctrl) {
                // Only view state is turned off here; event validation keeps its default, unlike
                // on the settings page.
                @__ctrl.EnableViewState = false;
                this.InitializeCulture();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void FrameworkInitialize() {
                base.FrameworkInitialize();
                @__BuildControlTree(this);
                this.AddWrappedFileDependencies(global::ASP.configuration_notifications_notificationactions_aspx.@__fileDependencies);
                // Enables request validation for this request's input, which includes the fields
                // the settings page posts.
                this.Request.ValidateInput();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetTypeHashCode() {
                // Fixed type hash for this page class.
                return 5381;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override void ProcessRequest(global::System.Web.HttpContext context) {
                // Runs the standard page life cycle, which calls Page_Load.
                base.ProcessRequest(context);
            }
        }
    }
