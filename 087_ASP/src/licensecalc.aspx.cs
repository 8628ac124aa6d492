/*
 * Software license compliance page. It checks the calculator permission, loads the rows from
 * web50softwarelicenses into dscomputers and sets the browser title.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class licensecalc : LS.NoViewStatePage
{
    public DataTable dscomputers;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.LicensingCalculatorAccess);
        dscomputers = DB.ExecuteObject("web50softwarelicenses");
        Page.Header.Title = "Software license compliance | Software";
    }
}
