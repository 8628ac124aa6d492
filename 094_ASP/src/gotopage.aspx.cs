/*
 * Checks that the current user may use the website, then leaves the request to LS.WS.Goto.Load.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LS;
using LS.WS;

public partial class Gotopage : NoViewStatePage
{
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
	}
	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

    protected void Page_Load(object sender, EventArgs e)
	{
        // Runs first, so the loader is reached only after the access check.
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.Goto.Load(sender, e);
	}
}
