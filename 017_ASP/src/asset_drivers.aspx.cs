/*
 * Loads driver data for the AssetID in the request. A user without Scanning permission is not
 * redirected and gets a null DriverInfo.
 */
using System;
using LS;
using LS.Models.DriverScanning;

public partial class Asset_Drivers: NoViewStatePage
{
    public DriverInfo DriverInfo { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.Scanning)) return;
        int assetId = int.Parse(Request["AssetID"]);
        // The request object carries only the asset id.
        var driverInfo = new DriverInfo
        {
            AssetId = assetId
        };
        DriverInfo = LS.WS.DriverData.Load(driverInfo);
    }
}
