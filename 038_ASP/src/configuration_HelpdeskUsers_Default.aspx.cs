/*
 * Code-behind for the helpdesk users configuration page: on load it checks for the Configure
 * permission, then one call fills the page's public fields by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Controllers;
using LS.Models;
using LS.Utility;
using LS.DAL;
using System.Runtime.Remoting.Contexts;

public partial class configuration_HelpdeskUsers_Default : LS.NoViewStatePage
{
    public System.Data.DataTable DsTeams;
    public Dictionary<int, WebRole> DsRoles;
    public DataTable DsAllTeams;
    public DataTable OldWebroles;
    public bool hasdemotickets;
    public bool HasCloudConfiguration;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure);
        // DsAllTeams is not passed here, so it keeps its default null unless other code sets it;
        // the remaining fields stay null or false until this call returns.
        LS.WS.HelpdeskUsers.Load(ref DsTeams, ref DsRoles, ref OldWebroles, ref hasdemotickets, ref HasCloudConfiguration);
    }
}
