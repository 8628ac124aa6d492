/*
 * Reports scan status: after the user and permission checks, the shared Load routine sets the
 * in-progress, queue place and server-down fields by reference.
 */
using LS;
using LS.WS;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static LS.WS.Scanstatus;

public partial class scanstatus : NoViewStatePage
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a current user the response is cleared and ended, so nothing is sent and the
        // permission check is not reached.
        if (User.Current() == null)
        {
            Response.Clear();
            Response.End();
            return;
        }

        User.Current().CheckRoleRedirect(LS.Enums.Permission.Dashboard.Show);

        Load(sender, e, ref Inprogress, ref Placeinqueue, ref Serverdown);
    }
}
