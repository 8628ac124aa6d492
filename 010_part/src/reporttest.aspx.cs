/*
 * Checks the current user's Read permission, then fills the public ViewModel field from a
 * report-loading call that receives this page's load event arguments.
 */
using System;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.ViewModels;

public partial class reporttest : NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
	public ReportLoadViewModel ViewModel;

	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)Context.Profile;
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)Context.ApplicationInstance;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		// Comes first so a user without Read permission is handled by the role check before any
		// report data is loaded.
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);
		this.ViewModel = LS.WS.Reportaspx.Report_Load(sender, e);
	}
}
