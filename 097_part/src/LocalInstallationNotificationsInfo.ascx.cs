/*
 * Code-behind for a control whose page-load handler does nothing.
 */
using LS;
using System;

using System.Web.SessionState;

public partial class LocalInstallationNotificationsInfo : NoViewStatePage, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
