/*
 * Two configuration pages that each check the current user's Configuration permission at load and,
 * only when the check passes, fill public DataTable fields through a loader in LS.CF.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public class configuration_Dashboard_Default : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public DataTable Advancedsettings;
    public DataTable Pages;
    public DataTable Reportpages;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // If the check returns false nothing is loaded, so all three tables stay null for the rest
        // of the request.
        if(LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration))
        {
            // The tables are passed by ref so the loader can assign each field directly.
            LS.CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
        }
    }
}

public class configuration_Dashboard_Dashboardactions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected System.Web.UI.WebControls.TextBox pagename;
    protected System.Web.UI.WebControls.TextBox pageimage;
    public DataTable Results;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if(LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration))
        {
            // Results is passed by ref for the same reason and stays null when the check fails.
            LS.CF.Dashboardactions.Load(ref Results);
        }
    }
}
