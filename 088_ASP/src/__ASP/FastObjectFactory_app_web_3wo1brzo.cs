/*
 * Creates instances of the stylesheet page classes in the ASP namespace, with one private static
 * method per page type. Each method first checks HttpRuntime.WebObjectActivator. When an activator
 * is set, the instance comes from its GetService call for that exact type; otherwise the page is
 * built with its parameterless constructor. The methods share no state apart from that static
 * activator, so they can be called in any order.
 */
namespace __ASP {
    using System;

    /// <summary>
    /// Holds only static factory methods; the private constructor below prevents instances of the
    /// factory itself.
    /// </summary>
    internal class FastObjectFactory_app_web_3wo1brzo {

        private FastObjectFactory_app_web_3wo1brzo() {
        }

        /// <summary>
        /// When an activator is set, whatever GetService returns is returned as it is, including
        /// null, and the constructor is not tried. The activator is read again on every call, so
        /// setting or clearing it later takes effect on the next creation.
        /// </summary>
        private static object Create_ASP_css_knowledgebase_css_aspx() {
            // Read once into a local, so the null check and the GetService call use the same
            // provider even if the static property changes between them.
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_knowledgebase_css_aspx));
            }
            return new global::ASP.css_knowledgebase_css_aspx();
        }

        private static object Create_ASP_css_navigation_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_navigation_css_aspx));
            }
            return new global::ASP.css_navigation_css_aspx();
        }

        private static object Create_ASP_css_topbar_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_topbar_css_aspx));
            }
            return new global::ASP.css_topbar_css_aspx();
        }

        private static object Create_ASP_css_websiteaccessgroups_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_websiteaccessgroups_css_aspx));
            }
            return new global::ASP.css_websiteaccessgroups_css_aspx();
        }

        /// <summary>
        /// Follows the same pattern as every method here: the type requested from the activator is
        /// the same class the fallback constructs.
        /// </summary>
        private static object Create_ASP_css_design_tokens_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_design_tokens_css_aspx));
            }
            return new global::ASP.css_design_tokens_css_aspx();
        }

        private static object Create_ASP_css_ticket_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_ticket_css_aspx));
            }
            return new global::ASP.css_ticket_css_aspx();
        }

        private static object Create_ASP_css_newticket_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_newticket_css_aspx));
            }
            return new global::ASP.css_newticket_css_aspx();
        }

        private static object Create_ASP_css_client_master_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_client_master_css_aspx));
            }
            return new global::ASP.css_client_master_css_aspx();
        }

        private static object Create_ASP_css_main_master_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_main_master_css_aspx));
            }
            return new global::ASP.css_main_master_css_aspx();
        }

        private static object Create_ASP_css_navbar_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_navbar_css_aspx));
            }
            return new global::ASP.css_navbar_css_aspx();
        }

        private static object Create_ASP_css_style_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_style_aspx));
            }
            return new global::ASP.css_style_aspx();
        }

        private static object Create_ASP_css_report_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_report_css_aspx));
            }
            return new global::ASP.css_report_css_aspx();
        }

        private static object Create_ASP_css_asset_master_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_asset_master_css_aspx));
            }
            return new global::ASP.css_asset_master_css_aspx();
        }

        private static object Create_ASP_css_firstrun_admincredentials_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_firstrun_admincredentials_css_aspx));
            }
            return new global::ASP.css_firstrun_admincredentials_css_aspx();
        }

        /// <summary>
        /// The fallback constructor for css_helpdesk_master_css_aspx runs that page's one-time
        /// static setup of its file dependency list on its first call.
        /// </summary>
        private static object Create_ASP_css_helpdesk_master_css_aspx() {
            IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.css_helpdesk_master_css_aspx));
            }
            return new global::ASP.css_helpdesk_master_css_aspx();
        }
    }
}
