/*
 * Creates the two User Pages handler types. Each factory asks HttpRuntime.WebObjectActivator for
 * the type when one is registered and returns whatever it gives; otherwise it constructs the page
 * directly. The private constructor keeps the class itself from being instantiated.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_epbimzud {
        
        private FastObjectFactory_app_web_epbimzud() {
        }
        
        private static object Create_ASP_configuration_userpages_default_aspx() {
            System.IServiceProvider service = System.Web.HttpRuntime.WebObjectActivator;
            if ((service != null)) {
                return service.GetService(typeof(ASP.configuration_userpages_default_aspx));
            }
            return new ASP.configuration_userpages_default_aspx();
        }
        
        private static object Create_ASP_configuration_userpages_userpagesactions_aspx() {
            System.IServiceProvider service = System.Web.HttpRuntime.WebObjectActivator;
            if ((service != null)) {
                return service.GetService(typeof(ASP.configuration_userpages_userpagesactions_aspx));
            }
            return new ASP.configuration_userpages_userpagesactions_aspx();
        }
    }
}

#pragma warning restore 1591
