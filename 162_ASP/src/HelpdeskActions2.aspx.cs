/*
 * Runs the current user's CheckUserWebsiteAccess, then hands the page load, with its sender and
 * event arguments, to HelpdeskActions2.Load.
 */
using LS;
using LS.WS;
using System;

public partial class helpdesk_HelpdeskActions2 : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        HelpdeskActions2.Load(sender, e);
    }
}
