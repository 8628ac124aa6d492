/*
 * Lists the indirect scans of one asset through a controller shared across requests, replacing the
 * empty initial list with the result for the AssetID query value.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;

public partial class Asset_Summary_IndirectScans : NoViewStatePage {
    /// <summary>
    /// Static, so one controller instance is reused by every request.
    /// </summary>
    private static readonly IndirectScanController IndirectScanController = new IndirectScanController(new IndirectScanRepository());
    public List<IndirectScan> IndirectScans = new List<IndirectScan>();

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        var assetId = int.Parse(Request["AssetID"]);
        IndirectScans = IndirectScanController.GetAll(assetId);
    }
}
