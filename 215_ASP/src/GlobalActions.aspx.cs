/*
 * Page that hands its whole load, with the original sender and event args, to
 * LS.WS.GlobalActions.Load. It makes no check of its own first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.WS;

public partial class GlobalActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        LS.WS.GlobalActions.Load(sender, e);
    }
}
