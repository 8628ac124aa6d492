/*
 * Holds one static creation method per page or master type, each returning a new instance typed as
 * object. Every method first asks HttpRuntime.WebObjectActivator for the type, so a registered
 * service provider controls construction. It falls back to the parameterless constructor only when
 * no activator is set. The empty private constructor means the class itself is never instantiated.
 */
namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_22kwyf55 class.</summary>
    internal class FastObjectFactory_app_web_22kwyf55 {
        
        /// <summary>
        /// Private and empty; the class only groups the static creation methods.
        /// </summary>
        private FastObjectFactory_app_web_22kwyf55() {
        }
        
        /// <summary>
        ///Create_ASP_configuration_hdconfigactions_aspx method.</summary>
        private static object Create_ASP_configuration_hdconfigactions_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_hdconfigactions_aspx));
            }
            return new ASP.configuration_hdconfigactions_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_geticons_aspx method.</summary>
        private static object Create_ASP_configuration_geticons_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_geticons_aspx));
            }
            return new ASP.configuration_geticons_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_config_master method.</summary>
        private static object Create_ASP_configuration_config_master() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_config_master));
            }
            return new ASP.configuration_config_master();
        }
        
        /// <summary>
        ///Create_ASP_configuration_websiteaccessgroups_aspx method.</summary>
        private static object Create_ASP_configuration_websiteaccessgroups_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_websiteaccessgroups_aspx));
            }
            return new ASP.configuration_websiteaccessgroups_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_editcredentials_aspx method.</summary>
        private static object Create_ASP_configuration_editcredentials_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_editcredentials_aspx));
            }
            return new ASP.configuration_editcredentials_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_helpdesklicensesactions_aspx method.</summary>
        private static object Create_ASP_configuration_helpdesklicensesactions_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_helpdesklicensesactions_aspx));
            }
            return new ASP.configuration_helpdesklicensesactions_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_licensesavekey_aspx method.</summary>
        private static object Create_ASP_configuration_licensesavekey_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_licensesavekey_aspx));
            }
            return new ASP.configuration_licensesavekey_aspx();
        }
        
        /// <summary>
        ///Create_ASP_configuration_updateconfig_aspx method.</summary>
        private static object Create_ASP_configuration_updateconfig_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(ASP.configuration_updateconfig_aspx));
            }
            return new ASP.configuration_updateconfig_aspx();
        }
    }
}
