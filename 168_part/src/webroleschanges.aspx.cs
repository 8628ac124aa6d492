/*
 * After the access check, clears the role-change flag in tsysconfig and in application state, so
 * both copies read off.
 */
using LS;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class WebrolesChanges : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
        DB.ExecuteNonQuery("UPDATE tsysconfig SET showrolechanges = 0");
        Application["showrolechange"] = false;
    }
}
