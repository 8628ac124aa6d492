/*
 * Reads ChromeOsId from the query string and loads that device's volume and TPM counts through
 * ChromeOsController.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;

public partial class Asset_ChromeOs_ChromeOsSummary : NoViewStatePage
{
    public int VolumeCount;
    public int TpmCount;
    public int RecentUsersCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Asset);

        var controller = new ChromeOsController(new ChromeOsRepository());

        // This page has no "0" default, so a missing or non-numeric ChromeOsId makes int.Parse
        // throw.
        var chromeOsId = int.Parse(Request["ChromeOsId"]);

        VolumeCount = controller.GetChromeOsVolumesCount(chromeOsId);
        TpmCount = controller.GetChromeOsTpmsCount(chromeOsId);
    }
}
