/*
 * Redirects users without Scanning permission, then loads the asset scan time view model.
 */
using System;
using LS;
using LS.Models.ViewModels;
public partial class Asset_AssetScanTime : NoViewStatePage
{
    public AssetScanTimeViewModel ViewModel { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        ViewModel = LS.WS.AssetScanTime.Load();
    }
}
