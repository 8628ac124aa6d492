/*
 * Checks the current user's reporting permission on load, then fills the public view model from a
 * shared report loader.
 */
using System;
using System.Web.UI;
using LS;
using LS.Models.ViewModels;
using LS.Enums;
using LS.WS;

public partial class reporttest : NoViewStatePage
{
    public ReportLoadViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Reporting);
        ViewModel = Reportaspx.Report_Load(sender, e);
    }
}
