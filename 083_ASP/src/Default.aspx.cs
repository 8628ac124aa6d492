/*
 * Page_Load first checks the current user's website access, then fills NotificationCategories by
 * reference; the page's markup reads that list while rendering.
 */
using System;
using System.Collections.Generic;

public class configuration_Notifications_Default : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public List<LS.Models.Dto.NotificationCategory> NotificationCategories;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.CF.NotificationOptions.Load(sender, e, ref NotificationCategories);
    }
}
