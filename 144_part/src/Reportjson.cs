/*
 * Serves report data as JSON through LS.WS.Reportaspx.JSON_Load. It does so for users who either
 * hold TotalView access or are agents.
 */
using System;
using LS;

[global::System.Serializable]
public class Reportjson : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        if (!global::LS.User.Current().IsInRole(global::LS.Enums.Permission.TotalView_has_access) && !global::LS.User.Current().IsAgent())
        {
            // A user with neither right is sent to noaccess.aspx, with the permission description
            // and "or Agent Permissions" in the query string. Response.Redirect with a single
            // argument ends the request, so JSON_Load is not reached.
            Response.Redirect(global::LS.General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + global::LS.Models.WebUser.GetPermissionDescription(global::LS.Enums.Permission.TotalView_has_access) + "%20or%20Agent%20Permissions");
        }
        global::LS.WS.Reportaspx.JSON_Load(sender, e);
    }
}
