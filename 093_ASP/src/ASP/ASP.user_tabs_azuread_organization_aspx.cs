/*
 * Declares an empty page class; every behaviour, including rendering, comes from its
 * User_Tabs_AzureAd_Organization base class.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Miletra;

    
    public class user_tabs_azuread_organization_aspx : global::User_Tabs_AzureAd_Organization {
    }
}
