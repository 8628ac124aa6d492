/*
 * Passes the whole request to LS.MiletraLicenseActions.Load; Page_Load makes no role or access
 * check of its own.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using LS;

public partial class licenseActions : NoViewStatePage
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
        LS.MiletraLicenseActions.Load();
	}
}
