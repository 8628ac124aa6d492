/*
 * Code-behind for the current helpdesk users page: on load it checks for the Configure permission,
 * then one call fills every public field by reference for the page markup to read.
 */
using System;
using System.Collections.Generic;

public partial class configuration_HelpdeskUsers_CurrentUsers : LS.NoViewStatePage
{
    public System.Data.DataTable DsUsers;
    public System.Data.DataTable DsTeams;
    public int count;
    public Dictionary<int, LS.Models.WebRole> DsRoles;
    public int agentlicenses;
    public int agentlicensesused;
    public bool agenttrial;
    public System.Data.DataTable DsAllTeams;
    public string awaitingapproval;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure);
        // The Configure check comes before this call so user and license data is fetched only
        // after the permission test.
        LS.WS.HelpdeskUsers.Users(ref DsUsers, ref DsTeams, ref count, ref DsRoles, ref agentlicenses, ref agentlicensesused, ref agenttrial, ref DsAllTeams, ref awaitingapproval);
    }
}
