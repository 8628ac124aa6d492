/*
 * Checks that the current user holds the Configuration permission, then has CF.Dashboard.Load fill
 * three public tables, for advanced settings, pages and report pages, by reference in one call.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using CF = LS.CF; // the LS namespace the code names by its last part

public partial class configuration_Dashboard_Default : LS.NoViewStatePage
{
    public DataTable Advancedsettings;
    public DataTable Pages;
    public DataTable Reportpages;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

        // All three fields are null before this call, and their order here sets which table each
        // of Load's parameters fills.
        CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
    }
}
