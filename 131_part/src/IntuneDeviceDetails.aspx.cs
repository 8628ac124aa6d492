/*
 * Loads the Intune devices for the asset named by the request's assetId into the public Devices
 * field, after a read-permission check.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Enums;
using LS.Models.Intune;

public partial class Asset_Intune_Device : NoViewStatePage
{
    public License License;
    public List<IntuneDevice> Devices = new List<IntuneDevice>();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Read);
        // int.Parse throws if assetId is missing or not a whole number.
        var assetId = int.Parse(Request["assetId"]);
        License = (License)CacheController.GetFromCache(CacheItem.LSO);

        IntuneController intuneController = new IntuneController(new IntuneRepository());
        Devices = intuneController.GetIntuneDevicesForAssetId(assetId);
    }
}
