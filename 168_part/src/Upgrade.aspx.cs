/*
 * Checks website access, and when the action query value is lastupdatecheck, stamps tsysconfig
 * with the database server's current time, then updates the license file.
 */
using LS;
using LS.Controllers;
using LS.Enums;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Upgrade : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        if (Request["action"] == "lastupdatecheck")
        {
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            UpdateController.Update(UpdateItem.LicenseFile);
        }
    }

}
