/*
 * Serves the dashboard configuration page: after the Configure permission check, one
 * Dashboard.Load call fills three public tables, for advanced settings, pages and report pages.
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

public partial class configuration_Dashboard_Default : NoViewStatePage
{
    public DataTable Advancedsettings;
    public DataTable Pages;
    public DataTable Reportpages;


    /// <summary>
    /// Declared with new to hide the inherited Profile; it casts the context profile to
    /// DefaultProfile, and any other type throws InvalidCastException.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }


    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(Object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.Configure);

        // All three tables go by ref, so Load may assign each of them.
        LS.CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
    }
}
