/*
 * A page that requires TotalView access and then delegates everything to LS.WS.RemoveTab.Load.
 */
using System;

[global::System.Serializable]
public class RemoveTab : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // CheckRoleRedirect is called first, so Load runs only after the permission check returns.
        global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.TotalView_has_access);
        global::LS.WS.RemoveTab.Load(sender, e);
    }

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
}
