/*
 * Page class Upgrade that, after the website-access check, records an update check when the
 * request asks for one.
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
using LS.Models;
using LS.WS;

public partial class Upgrade : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        General.CheckWebsiteAccess();
        // Only action=lastupdatecheck does anything. It stamps LastUpdateCheck with the database's
        // getdate() first, then runs the LicenseGroup update.
        if (Request["action"] == "lastupdatecheck") {
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            LS.Controllers.UpdateController.Update(LS.Enums.UpdateItem.LicenseGroup);
        }
    }
}
