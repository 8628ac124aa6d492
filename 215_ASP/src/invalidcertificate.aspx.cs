/*
 * Page shown for an invalid certificate. Loading it abandons the current session, so its session
 * data is gone on the next request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class InvalidCertificate : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        this.Session.Abandon();
    }
}
