/*
 * A page that checks the current user's website access and then passes the request to
 * LS.WS.Goto.Load, which does all the work.
 */
using System;
using System.Web;
using LS.Models;
using LS;
using LS.Enums;
using LS.WS. Components;

[global::System.Serializable]
public class Gotopage : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // The access check comes first, so Load runs only once it has returned.
        global::LS.User.Current().CheckUserWebsiteAccess();

        global::LS.WS.Goto.Load(sender, e);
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
