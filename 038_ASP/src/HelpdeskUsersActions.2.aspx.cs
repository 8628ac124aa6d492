/*
 * Code-behind for a page whose only logic is an authorization check, made on load, against the
 * configuration-page right.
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
    /// ASP.NET calls this on every request, postbacks included, so the check repeats each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Only superusers allowed
        RequestAuthorization.Authorize(RequestAuthorization.HighestAssetRight.CONF_PAGE, this);
    }
}
