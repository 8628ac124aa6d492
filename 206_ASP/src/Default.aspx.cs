/*
 * Code-behind page whose load handler checks the current user against the Administration
 * permission.
 */
using System;

public partial class configuration_Cache_Default : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administration);
    }
}
