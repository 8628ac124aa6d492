/*
 * Hands the whole request to LS.WS.GlobalActions.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class GlobalActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.GlobalActions.Load(sender, e);
    }
}
