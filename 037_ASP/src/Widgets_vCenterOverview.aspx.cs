/*
 * vCenter overview widget: after the InventoryReports check, Widgets.VCenterOverview.Load sets by
 * reference the centers list, the host, guest, network and storage flags, the expanded flag and
 * the height.
 */
using LS;
using LS.Models;
using Enums = LS.Enums; // the page's App_Code imports are lost
using Widgets = LS.Widgets;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using System;
using System.Collections.Generic;
using LS.Functions;
using LS.Models.vCenter;

public partial class Widgets_vCenterOverview : BaseControl
{
    public List<VCenter> Centers;
    public bool Showhosts;
    public bool Showguests;
    public bool Showstorages;
    public bool Shownetworks;
    public string Height;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);
        Widgets.VCenterOverview.Load(sender, e, ref WidgetForm, ref Centers, ref Showhosts, ref Showguests, ref Shownetworks, ref Showstorages, ref DefaultExpanded, ref Height);
    }

    /// <summary>
    /// Starts as true, so the widget is expanded unless Load assigns another value.
    /// </summary>
    public bool DefaultExpanded = true;
}
