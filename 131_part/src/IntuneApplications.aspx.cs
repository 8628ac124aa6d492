/*
 * Loads the Intune applications for the asset named by the request's assetId into public fields,
 * plus a flag telling whether any size value is present.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Models.Intune;
using System.Linq;
using LS.Controllers;
using LS.Controllers.Intune;
using LS.DAL;

public partial class Asset_Intune_Applications : NoViewStatePage
{
    public License License;
    public List<IntuneApplication> Applications;
    public bool AnySizeFilledIn;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Read);

        var assetId = int.Parse(Request["assetId"]);
        License = (License)CacheController.GetFromCache(CacheItem.LSO);

        IntuneController intuneController = new IntuneController(new IntuneRepository());
        Applications = intuneController.GetApplicationsForDeviceByAssetId(assetId);
        // True only if at least one application has a size that is neither null nor 0, so an empty
        // list gives false.
        AnySizeFilledIn = Applications.Any(x => x.SizeInByte != 0 && x.SizeInByte != null);
    }
}
