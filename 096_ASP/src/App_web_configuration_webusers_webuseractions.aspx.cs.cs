/*
 * Serves web user actions by checking the web users configuration permission, then passing the
 * whole page load to WebUserActions.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Enums;
using LS.CF;

public class configuration_WebUsers_WebUserActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{

    protected TextBox groupname;
    protected System.Web.UI.HtmlControls.HtmlForm addgroupform;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    protected global::System.Web.UI.HtmlControls.HtmlForm changewebsiteaccessfrm;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration_WebUsers);
        // Runs after the permission check on each load, with the page's own sender and event
        // arguments.
        WebUserActions.Load(sender, e);
    }
}
