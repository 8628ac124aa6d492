/*
 * Page load runs the same advanced-settings permission check, then fills the single Results table
 * through its own loader.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class configuration_Dashboard_Dashboardactions : LS.NoViewStatePage
{
    public DataTable Results;
    protected System.Web.UI.WebControls.TextBox pagename;
    protected System.Web.UI.WebControls.TextBox pageimage;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AdvancedSettings);
        // Results is assigned by the loader through ref, after the permission check.
        LS.CF.Dashboardactions.Load(ref Results);
    }
}
