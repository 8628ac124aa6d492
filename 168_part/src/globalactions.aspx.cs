/*
 * Calls LS.WS.GlobalActions.Load by full name because this page class has the same name.
 */
using LS.WS;
using System;
using System.Web.SessionState;

public partial class GlobalActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.GlobalActions.Load(sender, e);
    }
}
