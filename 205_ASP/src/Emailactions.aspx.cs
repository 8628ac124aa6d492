/*
 * Checks the EmailAlerts permission, then passes the Result table by reference to
 * Emailactions.Load.
 */
using System;

public partial class Configuration_Emailalerts_Emailactions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EmailAlerts);
        LS.CF.Emailactions.Load(ref Result);
    }
}
