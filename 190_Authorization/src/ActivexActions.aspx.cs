/*
 * Page code for ActiveX actions: each load first runs the current user's CheckRoleRedirect for
 * Authorize_software, then hands the request to the shared handler.
 */
using LS;
using System;
using System.Web;

public partial class software_ActiveX_ActivexActions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Authorize_software);
        LS.CF.ActiveX_ActivexActions.Load(sender, e);
    }
}
