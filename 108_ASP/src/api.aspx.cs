/*
 * Hands each API request to LS.WS.Api.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Structures;
using MiletraNew.Global_Bits;
using LS;

public partial class api : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Api.Load(sender, e);
        // Abandons the session after each call, so no session state is carried from one API
        // request to the next.
        Session.Abandon();
    }
}
