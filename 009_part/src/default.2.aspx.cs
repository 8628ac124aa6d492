/*
 * On load, runs the current user's Can_Configure_Site role check, then passes the public Results
 * table by reference to a loader, which can assign it.
 */
using System;
using System.Data;
using LS;

public class configuration_Dashboard_Dashboardactions : NoViewStatePage
{
protected System.Web.UI.WebControls.TextBox pagename;
protected System.Web.UI.WebControls.TextBox pageimage;
    public DataTable Results;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Can_Configure_Site);
        CF.Dashboardactions.Load(ref Results);
    }
}
