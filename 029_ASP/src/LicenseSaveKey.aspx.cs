/*
 * Requires the Configuration permission, then passes the licensekey text box by ref to
 * LS.CF.LicenseSaveKey.Load.
 */
using System;
using System.Web.SessionState;
using System.Web.UI.WebControls;

public class configuration_LicenseSaveKey : LS.NoViewStatePage, IRequiresSessionState
{
    protected TextBox licensekey;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.LicenseSaveKey.Load(ref licensekey);
    }
}
