/*
 * Hands every request straight to LS.WS.Ping.Load, passing sender and event arguments on
 * unchanged, with no access or role check in this page.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.WS;
using LS;


public partial class ping : NoViewStatePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Ping.Load(sender, e);
    }
}
