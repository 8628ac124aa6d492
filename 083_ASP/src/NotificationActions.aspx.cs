/*
 * Receives the checkbox posts from the settings page: it checks the Configuration permission
 * first, then runs the requested action.
 */
using System;

public class configuration_Notifications_NotificationActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.NotificationOptions.LoadActions();
    }
}
