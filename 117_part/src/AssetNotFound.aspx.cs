/*
 * Page load only runs a role check for the asset overview permission.
 */
using System;
using LS;
using LS.Enums;

public partial class AssetNotFound : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetOverview);
    }
}
