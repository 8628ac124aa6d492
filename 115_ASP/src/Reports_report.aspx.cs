/*
 * Requires login permission, and also the license-permission role when the det request value names
 * the scanned license keys report, then fills ViewModel through Reportaspx.Report_Load.
 */
using LS;
using LS.Enums;
using LS.Models.ViewModels;
using LS.WS;
using System;

public partial class reportGeneralTest : NoViewStatePage
{
    public ReportLoadViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Login);

        if (System.Web.HttpContext.Current.Request["det"] == "web50scannedlicensekeys")
        {
            LS.User.Current().CheckRoleRedirect(Permission.ReportsLicensePermissions);
        }

        ViewModel = Reportaspx.Report_Load(sender, e);
    }
}
