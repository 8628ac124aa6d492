/*
 * Loads an AWS overview widget. After a SeeReports role check, WidgetForm and every public field
 * go by ref to Widgets.AwsOverview.Load, so the containers, regions, display switches and height
 * it assigns land in these fields.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using LS;
using LS.Models.AWS;

public partial class Widgets_AwsOverview : BaseControl, System.Web.SessionState.IRequiresSessionState
{
    public List<AwsContainer> AwsContainers;
    public List<AwsRegion> AwsRegions;
    public bool ShowAvailabilityZones;
    public bool ShowSubnets;
    public bool ShowInstances;
    public bool ShowSecurityGroups;
    public bool ShowVolumes;
    public bool ShowElasticGpus;
    public bool ShowNetworkInterfaces;
    public bool DefaultExpanded;
    public string Height;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check comes first, so Load is reached only after it returns.
        User.Current().CheckRoleRedirect(Enums.Permission.SeeReports);
        Widgets.AwsOverview.Load(sender,e, ref WidgetForm, ref AwsContainers, ref AwsRegions, ref ShowAvailabilityZones, ref ShowSubnets,
            ref ShowInstances, ref ShowSecurityGroups, ref ShowVolumes, ref ShowElasticGpus, ref ShowNetworkInterfaces, ref DefaultExpanded, ref Height);
    }
}
