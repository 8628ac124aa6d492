/*
 * Code-behind page exposing a WebsiteAccessGroupsViewModel instance as a public field.
 */
using System.Web;

using LAD = LS.ActiveDirectory;
using LS.Models.ActiveDirectory;

public partial class configuration_WebsiteAccessGroups : System.Web.UI.Page
{
    /// <summary>
    /// Created with the page, so it starts non-null.
    /// </summary>
    public WebsiteAccessGroupsViewModel ViewModel = new WebsiteAccessGroupsViewModel();
}
