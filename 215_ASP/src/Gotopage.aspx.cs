/*
 * Page that requires website access through CheckUserWebsiteAccess and only then passes control to
 * LS.WS.Goto.Load. The goto logic therefore runs only after that check returns.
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
public partial class Gotopage : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckUserWebsiteAccess();
        LS.WS.Goto.Load(sender,e);
    }
}
