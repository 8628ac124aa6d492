/*
 * Serves the software report: Page_Load checks the current user for the ViewReports permission,
 * then fills ViewModel from the shared report loader with its own sender and arguments.
 */
using LS.Controllers;
using LS.Models;
using LS.Models.ViewModels;
using System;

public partial class reportSoftware : LS.NoViewStatePage
{
    public ReportLoadViewModel ViewModel;
    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;
	protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
	
	protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewReports);
        ViewModel = LS.WS.Reportaspx.Report_Load(sender, e);
	}
}
