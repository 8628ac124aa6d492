/*
 * Reports the state of a scan for the signed-in user. LS.WS.Scanstatus.Load fills the in-progress
 * flag, the place in the queue and the server-down flag through ref parameters.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class scanstatus : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

	protected void Page_Load(object sender, EventArgs e)
    {
        // With no current user, the page sends back an empty response and skips the role check,
        // which would need a user.
        if(LS.User.Current() == null) {
            Response.Clear();
            Response.End();
            return;
        }
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CF_CanViewTech);

        LS.WS.Scanstatus.Load(sender, e, ref Inprogress, ref Placeinqueue, ref Serverdown);
    }
}
