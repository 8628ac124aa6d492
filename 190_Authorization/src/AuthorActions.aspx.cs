/*
 * Page code for authorization actions: each load calls CheckRoleRedirect for Authorize_software
 * before delegating to AuthorActions.Load.
 */
using LS;
using System;

public partial class software_Authorization_AuthorActions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Authorize_software);
        LS.CF.AuthorActions.Load(sender, e);
    }
}
