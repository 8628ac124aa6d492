/*
 * Runs the web access role check, then hands the form and every public field to
 * LS.Widgets.CitrixOverview.Load by ref so that call can assign them. These fields are the pool
 * list, the list of hosts without a pool, the show flags, the expanded default and the height.
 */
using LS;
using LS.Models.Citrix;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Widgets_CitrixOverview : BaseControl
{
    protected System.Web.UI.WebControls.Button save;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    public List<CitrixPool> Pools;

    public List<CitrixHost> HostsWithNoPool;

    public bool Showhosts;

    public bool Showguests;

    public bool Showstorages;

    public bool Shownetworks;

    public bool Showvdi;

    public bool Showtemplates;

    public bool DefaultExpanded;

    public string Height;


    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        LS.Widgets.CitrixOverview.Load(sender, e, ref WidgetForm, ref Pools, ref HostsWithNoPool, ref Showhosts, ref Showguests, ref Showstorages, ref Shownetworks, ref Showvdi, ref Showtemplates, ref DefaultExpanded, ref Height);
    }
}
