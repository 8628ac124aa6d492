/*
 * Checks the current user's asset page configuration permission, then passes the page load to
 * LS.CF.AssetpagesActions.Load.
 */
using System;
using LS;

public partial class Configuration_AssetPages_AssetpagesActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigurationAssetpages);

        LS.CF.AssetpagesActions.Load(sender, e);
    }
}
