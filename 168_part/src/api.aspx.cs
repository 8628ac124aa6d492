/*
 * Hands the request to Api.Load, then abandons the session so it ends with this request.
 */
using LS;
using LS.WS;
using System;
using System.Web.SessionState;

public partial class api : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Api.Load(sender, e);
        Session.Abandon();
    }
}
