/*
 * Creates instances of two page classes, one method per class. Each method asks
 * HttpRuntime.WebObjectActivator for the page type when an activator is registered, and otherwise
 * calls the page's parameterless constructor. The class holds no state, and its private
 * constructor keeps it from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// FastObjectFactory_app_web_w32zu4j2 class.
    /// This class provides methods to create new instances of the page classes.
    /// </summary>
    internal class FastObjectFactory_app_web_w32zu4j2 {
        
        /// <summary>
        /// Private so that no instance is created; the factory members are all static.
        /// </summary>
        private FastObjectFactory_app_web_w32zu4j2() {
        }
        
        /// <summary>
        /// Create_ASP_configuration_helpdeskemail_helpdeskemailactions_aspx method.
        /// </summary>
        private static object Create_ASP_configuration_helpdeskemail_helpdeskemailactions_aspx() {
            // A registered activator takes over creation, so it can build the page with its own
            // dependencies; without one, the page is constructed directly.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                return System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.configuration_helpdeskemail_helpdeskemailactions_aspx));
            }
            else {
                return new ASP.configuration_helpdeskemail_helpdeskemailactions_aspx();
            }
        }
        
        /// <summary>
        /// Create_ASP_configuration_helpdeskemail_default_aspx method.
        /// </summary>
        private static object Create_ASP_configuration_helpdeskemail_default_aspx() {
            // Same rule as above, applied to the default page type.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                return System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.configuration_helpdeskemail_default_aspx));
            }
            else {
                return new ASP.configuration_helpdeskemail_default_aspx();
            }
        }
    }
}
