/*
 * On each page load, checks the current user's report permission first, then fills the public
 * ViewModel from Reportaspx.Report_Load.
 */
using System;
using LS;
using LS.Models.ViewModels;
using LS.WS;
using static LS.Enums;

public partial class reporttest : NoViewStatePage
{
    public ReportLoadViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Feature_Reports);
        ViewModel = Reportaspx.Report_Load(sender, e);
    }
}
