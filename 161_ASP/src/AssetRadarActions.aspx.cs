/*
 * Checks the current user's website access and edit permission, then hands the request to
 * AssetRadarActions.Load.
 */
using LS;
using LS.CF;
using LS.Enums;
using System;

public partial class Scanning_AssetRadar_AssetRadarActions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
        User.Current().CheckRoleRedirect(Permission.Edit);

        AssetRadarActions.Load();
    }
}
