/*
 * Protects the guest asset's cluster-log view with the AssetFieldView permission check and loads
 * the Hyper-V guest records for the requested asset. When subdet equals
 * "windowsclusterlogforguest" in any letter case, it sends the user back to the asset page if
 * there are no guests, or else sets reportUrl to a report for the first guest. For any other
 * subdet, reportUrl stays null.
 */
using System;
using System.Collections.Generic;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.HyperV;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.Models.HyperV;


public partial class Asset_WindowsCluster_ConfigDataTableView : NoViewStatePage
{
    public string reportUrl;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetFieldView);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        
        // A missing or non-numeric assetId makes int.Parse throw, so the page fails before any
        // lookup.
        int assetId = int.Parse(Request["assetId"]);

        HyperVGuestController hyperVGuestController = new HyperVGuestController(new HyperVGuestRepository(),
            new WindowsClusterLogRepository(),
            new HyperVLogRepository());
        List<HyperVGuest> hyperVGuests = hyperVGuestController.GetHyperVGuestsByGuestAssetId(assetId);

        if (Strings.LCase(Request["subdet"]) == "windowsclusterlogforguest")
        {
            if (hyperVGuests == null || hyperVGuests.Count == 0)
            {
                Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + assetId);
            }
            else
            {
                // Only the first guest is used. For example, HyperVGuestId 7 gives
                // "ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByHyperVGuestId&@HyperVGuestId=7&title=Windows%20cluster%20log",
                // with the title already URL-encoded.
                reportUrl = "ReportInsert.aspx?" +
                            "det=web50HyperVGetWindowsClusterLogByHyperVGuestId" +
                            "&@HyperVGuestId=" + hyperVGuests[0].HyperVGuestId +
                            "&title=Windows%20cluster%20log";
            }
        }
    }
}
