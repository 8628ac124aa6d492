/*
 * Checks device read access, then fetches the scanned-by information for the asset through a
 * static controller shared by all requests and exposes it in ScannedBy.
 */
using System;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.DAL;

/// <summary>
/// Summary description for Asset_Summary_It.
/// </summary>
public class Asset_Summary_It : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DeviceReadAccess);

        // A missing or non-numeric AssetID throws here, before the lookup.
        int assetId = int.Parse(Request["AssetID"]);
        ScannedBy = ItScannedByController.GetScannedByAssetId(assetId);
    }

    public LS.Models.It.ItScannedBy ScannedBy;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    private static readonly ItScannedByController ItScannedByController = new ItScannedByController(new ItScannedByRepository());
}
