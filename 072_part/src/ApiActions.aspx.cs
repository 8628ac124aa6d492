/*
 * Each load of this page first checks the current user's website access and only then calls the
 * parameterless API key load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class configuration_Api_ApiActions : NoViewStatePage
{
    protected HtmlForm Form3;
    protected HtmlForm Form4;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();

        LS.WS.ApiKeys.Load();     
    }
}
