/*
 * Scan status page. It fills Inprogress, Placeinqueue and Serverdown for the markup through
 * LS.WS.Scanstatus.Load after the Webinventory check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using LS.WS;
public partial class scanstatus : LS.NoViewStatePage
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown = false;
    protected void Page_Load(object sender, EventArgs e) {
        // With no current user, the response is cleared and ended, so an empty body is returned
        // instead of a redirect.
        if (User.Current() == null) {
            Response.Clear();
            Response.End();
            return;
        }

        User.Current().CheckRoleRedirect(Permission.Webinventory);
        LS.WS.Scanstatus.Load(sender,e,out Inprogress, out Placeinqueue, out Serverdown);
    }
}
