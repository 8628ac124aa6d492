/*
 * Creates instances of six user-tab page classes without reflection-based construction. Each
 * creation method first asks HttpRuntime.WebObjectActivator for the page type, so a registered
 * service provider can supply the instance. When no activator is set, it constructs the page
 * directly with its parameterless constructor.
 */
namespace __ASP {
    using System;
    using System.Web;
    
    
    /// <summary>
    /// Holds only static creation methods; the private constructor keeps it from being
    /// instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_lrd044ak {
        
        private FastObjectFactory_app_web_lrd044ak() {
        }
        
        /// <summary>
        /// Returns the organization page, from the activator when one is configured and otherwise
        /// by direct construction.
        /// </summary>
        private static object Create_ASP_user_tabs_onpremisesad_organization_aspx() {
            // The activator is read on every call, so a provider set later is picked up by the
            // next creation.
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                // Whatever the provider returns for this type is returned unchanged, including
                // null.
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_organization_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_organization_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_onpremisesad_address_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_address_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_address_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_onpremisesad_audit_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_audit_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_audit_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_onpremisesad_extensionattributes_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_extensionattributes_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_extensionattributes_aspx();
            }
        }
        
        /// <summary>
        /// Follows the same two-way choice for the phones page.
        /// </summary>
        private static object Create_ASP_user_tabs_onpremisesad_phones_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_phones_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_phones_aspx();
            }
        }
        
        /// <summary>
        /// Same pattern for the general page; all six methods differ only in the type they create.
        /// </summary>
        private static object Create_ASP_user_tabs_onpremisesad_general_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if (serviceProvider != null) {
                return serviceProvider.GetService(typeof(ASP.user_tabs_onpremisesad_general_aspx));
            }
            else {
                return new ASP.user_tabs_onpremisesad_general_aspx();
            }
        }
    }
}
