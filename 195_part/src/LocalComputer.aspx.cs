/*
 * Checks on each page load that the current user holds the AssetView permission.
 */
using System;
using LS;
using LS.DataGrid;
using LS.Enums;

public partial class Asset_Config_Windows_LocalComputer : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetView);
    }
}
