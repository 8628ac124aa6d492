/*
 * Code-behind that checks the Admin permission, then hands sender and e to
 * LS.CF.HelpdeskSetupActions.Load; the HtmlForm fields are the page's forms, which this class
 * itself never reads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class configuration_HelpdeskSetup_HelpdeskSetupActions : LS.NoViewStatePage
{
    protected HtmlForm Form1;
    protected HtmlForm frmaddexclusion;
    protected HtmlForm frmaddscheduletype;
    protected HtmlForm addshownrelationfrm;
    protected HtmlForm Form3;
    protected HtmlForm addslafrm;
    protected HtmlForm delctypefrm;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
        // This runs only after the role check above.
        LS.CF.HelpdeskSetupActions.Load(sender, e);
    }
}
