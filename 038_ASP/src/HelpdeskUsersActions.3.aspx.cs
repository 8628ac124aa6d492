/*
 * Page code-behind that runs an authorization check on load, passing the page itself and requiring
 * the configuration-page right.
 */
using LS;
using LS.Data;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : System.Web.UI.Page 
{
    /// <summary>
    /// Runs on every request, postbacks included, so each one is checked again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Only superusers allowed
        RequestAuthorization.Authorize(RequestAuthorization.HighestAssetRight.CONF_PAGE, this);
    }
}
