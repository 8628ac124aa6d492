/*
 * Citrix overview widget: after the InventoryReports check, Widgets.CitrixOverview.Load fills
 * through ref parameters the pools, the hosts without a pool, the show flags for hosts, guests,
 * storages, networks, VDI and templates, the default-expanded flag and the height, all of which
 * the markup reads.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Models.Citrix;


public partial class Widgets_CitrixOverview : BaseControl
{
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
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);
        Widgets.CitrixOverview.Load(sender, e, ref WidgetForm, ref Pools, ref HostsWithNoPool, ref Showhosts, ref Showguests, ref Showstorages, ref Shownetworks, ref Showvdi, ref Showtemplates, ref DefaultExpanded, ref Height);
    }
}
