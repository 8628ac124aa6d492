/*
 * Builds the URL of a Hyper-V log report for one asset, after checking that the current user may
 * view it. The "subdet" query value chooses between a report keyed on the asset's first Hyper-V
 * guest record and one keyed on the asset id itself.
 */
using LS;
using System;
using System.Collections.Generic;

public class Asset_HyperVLog_ConfigDataTableView : LS.NoViewStatePage
{
    public string reportUrl;
    public License Licence;

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        LS.User _LSuser = LS.User.Current();

        _LSuser.CheckRoleRedirect(LS.Enums.Permission.View);

        Licence = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        // int.Parse throws if assetId is missing or not numeric.
        int assetId = int.Parse(Request["assetId"]);

        List<LS.Models.HyperV.HyperVGuest> hyperVGuests = new LS.Controllers.HyperV.HyperVGuestController(new LS.DAL.HyperV.HyperVGuestRepository(), new LS.DAL.Windows.WindowsClusterLogRepository(), new LS.DAL.HyperV.HyperVLogRepository()).GetHyperVGuestsByGuestAssetId(assetId);

        switch (Strings.LCase(Request["subdet"]))
        {
            case "hypervlogforguest":
                // An asset with no guest record has no guest log, so the user goes back to the
                // asset page.
                if (hyperVGuests == null || hyperVGuests.Count == 0)
                {
                    Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + assetId);
                }
                else
                {
                    // When several guests match, only the first one's id is used.
                    reportUrl = "ReportInsert.aspx?det=web50GetHyperVLogByHyperVGuestId&@HyperVGuestId=" + hyperVGuests[0].HyperVGuestId.ToString() + "&title=Hyper-V%20log";
                }

                break;
            case "hypervlog":
                reportUrl = "ReportInsert.aspx?det=web50GetHyperVLogByAssetId&@AssetId=" + assetId + "&title=Hyper-V%20log";
                break;

            default:
                // Any other subdet leaves reportUrl null.
                return;
        }
    }
}
