/*
 * Creates instances of four page types. Each Create method asks HttpRuntime.WebObjectActivator for
 * the type when a provider is registered, and otherwise calls the parameterless constructor.
 * Registering a service provider therefore moves page construction into dependency injection
 * without any change to these methods. The four methods differ only in the page type they build.
 */
namespace __ASP {
    using System;

    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_3u1z5x2c {
        
        /// <summary>
        /// With a private constructor, the type cannot be created from outside and is used only
        /// through its static methods.
        /// </summary>
        private FastObjectFactory_app_web_3u1z5x2c() {
        }
        
        private static object Create_ASP_configuration_emailalerts_mailreports_aspx() {
            // The activator is read again on every call, so a provider set later applies to pages
            // created after that.
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                // Whatever the provider returns is passed back unchanged; a null result is
                // returned as null and does not fall back to the constructor.
                return serviceProvider.GetService(typeof(ASP.configuration_emailalerts_mailreports_aspx));
            }
            else {
                return new ASP.configuration_emailalerts_mailreports_aspx();
            }
        }
        
        private static object Create_ASP_configuration_emailalerts_emailactions_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_emailalerts_emailactions_aspx));
            }
            else {
                return new ASP.configuration_emailalerts_emailactions_aspx();
            }
        }
        
        private static object Create_ASP_configuration_emailalerts_servermailoptions_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_emailalerts_servermailoptions_aspx));
            }
            else {
                return new ASP.configuration_emailalerts_servermailoptions_aspx();
            }
        }
        
        private static object Create_ASP_configuration_emailalerts_default_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_emailalerts_default_aspx));
            }
            else {
                return new ASP.configuration_emailalerts_default_aspx();
            }
        }
    }
}
