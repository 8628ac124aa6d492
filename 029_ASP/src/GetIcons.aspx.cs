/*
 * Checks that the current user may access the website, then hands the request to
 * LS.CF.GetIcons.Load. No Configuration role is required here.
 */
using System;
using System.Web.SessionState;

public class Configuration_GetIcons : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.CF.GetIcons.Load();
    }
}
