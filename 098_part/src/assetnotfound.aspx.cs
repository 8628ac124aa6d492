/*
 * Only checks that the current user has read-only asset rights.
 */
using System;
using LS;

public partial class AssetNotFound : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetsRO);
    }
}
