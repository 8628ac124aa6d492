/*
 * Checks that the current user holds the Configuration permission, then has
 * CF.Dashboardactions.Load fill the public Results table by reference.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using LS;
using CF = LS.CF; // the LS namespace the code names by its last part

public partial class configuration_Dashboard_Dashboardactions : LS.NoViewStatePage
{
    public DataTable Results;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

        // Results is null before this call, which runs only after the role check above.
        CF.Dashboardactions.Load(ref Results);
    }
}
