/*
 * Provides one static creation method for each of the five tab page types, each returning the new
 * page as an object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.UI;

    
    
    internal class FastObjectFactory_app_web_fbmjxbl0 {
        /// <summary>
        /// Private constructor: the class only holds its static methods and cannot be instantiated
        /// from outside.
        /// </summary>
        private FastObjectFactory_app_web_fbmjxbl0() {
        }
        
        /// <summary>
        /// Each method follows the same rule. When HttpRuntime.WebObjectActivator is set, the page
        /// is requested from it through GetService, so a registered service provider can build it.
        /// Otherwise the parameterless constructor is called directly, which for this type is the
        /// implicit one because the class declares no members.
        /// </summary>
        private static object Create_ASP_user_tabs_azuread_organization_aspx() {
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                return global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.user_tabs_azuread_organization_aspx));
            }
            else {
                return new global::ASP.user_tabs_azuread_organization_aspx();
            }
        }
        
        /// <summary>
        /// Same activator-or-constructor choice, for the address page, whose constructor fills its
        /// static dependency list on first use.
        /// </summary>
        private static object Create_ASP_user_tabs_azuread_address_aspx() {
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                return global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.user_tabs_azuread_address_aspx));
            }
            else {
                return new global::ASP.user_tabs_azuread_address_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_azuread_audit_aspx() {
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                return global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.user_tabs_azuread_audit_aspx));
            }
            else {
                return new global::ASP.user_tabs_azuread_audit_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_azuread_phones_aspx() {
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                return global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.user_tabs_azuread_phones_aspx));
            }
            else {
                return new global::ASP.user_tabs_azuread_phones_aspx();
            }
        }
        
        private static object Create_ASP_user_tabs_azuread_general_aspx() {
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                return global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.user_tabs_azuread_general_aspx));
            }
            else {
                return new global::ASP.user_tabs_azuread_general_aspx();
            }
        }
    }
}
