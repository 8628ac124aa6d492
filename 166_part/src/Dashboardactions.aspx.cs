/*
 * Serves a configuration page that first checks the current user for the Configure permission,
 * then has Dashboardactions.Load fill the public Results table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS.Swis.Client;
using LS.Security;
using LS;

public partial class configuration_Dashboard_Dashboardactions : NoViewStatePage
{
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected TextBox pagename;
    protected TextBox pageimage;
    public DataTable Results;
    protected void Page_Load(Object sender, EventArgs e)
    {
        // Runs ahead of the load, so the permission check happens before any data is fetched.
        User.Current().CheckRoleRedirect(Enums.Permission.Configure);

        // Results is passed by ref, so Load may assign a new table rather than only fill one.
        LS.CF.Dashboardactions.Load(ref Results);
    }
}
