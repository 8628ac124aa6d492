/*
 * Hands the whole request to LS.WS.Thumbnailaspx.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Structures;

public partial class Thumbnail : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Thumbnailaspx.Load(sender, e);
    }
}
