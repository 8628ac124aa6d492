/*
 * Page load only hands the event arguments to Thumbnailaspx.Load.
 */
using LS;
using LS.WS;
using System;
using System.Web.SessionState;

public partial class Thumbnail : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Thumbnailaspx.Load(sender, e);
    }
}
