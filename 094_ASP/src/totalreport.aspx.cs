/*
 * Requires ReportAccess and then leaves the request to LS.WS.TotalReport.Load.
 */
using System;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;
using LS;
// using LS.WS.New; (stands nowhere; the page uses nothing of it)


public partial class Totalreport : NoViewStatePage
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
        // Placed before the loader, so the role check runs before any report work.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReportAccess);
        LS.WS.TotalReport.Load(sender, e);
    }
}
