/*
 * Checks that the current user may view assets, parses the AssetID request value and stores the
 * scanned-by record the controller returns for that asset in the public ScannedBy field.
 */
using System;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.It;

public partial class Asset_Summary_It : NoViewStatePage
{
    public ItScannedBy ScannedBy;

    private static readonly ItScannedByController ItScannedByController = new ItScannedByController(new ItScannedByRepository());

    protected void Page_Load(Object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        // int.Parse throws when AssetID is missing or not numeric.
        var assetId = int.Parse(Request["AssetID"]);
        
        ScannedBy = ItScannedByController.GetScannedByAssetId(assetId);
    }
}
