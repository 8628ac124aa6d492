/*
 * Redirects users without Scanning permission, then loads the scan issues view model.
 */
using System;
using LS;
using LS.Models.ViewModels;

public partial class Asset_ScanIssues : NoViewStatePage
{
    public ScanIssuesViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        ViewModel = LS.WS.ScanIssues.Load();
    }
}
