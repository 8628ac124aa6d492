/*
 * Checks website access, then for the "lastupdatecheck" action it records the check time and asks
 * for a new-version check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Controllers;

public partial class Upgrade : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        if (Request["action"] == "lastupdatecheck")
        {
            // getdate() takes the time from the database server's clock, not the web server's.
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            // Runs only after the time has been stored.
            UpdateController.Update(UpdateItem.NewVersionCheck);
        }
    }
}
