/*
 * Loads one Intune device for the summary page when a deviceid query value is given. Otherwise
 * IntuneDevice stays null.
 */
using System;
using LS;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Enums;
using LS.Models.Intune;

public partial class Asset_Summary_Intune : NoViewStatePage {

    private static readonly IntuneController IntuneController = new IntuneController(new IntuneRepository());
    
    public IntuneDevice IntuneDevice;
    public AssetType Type;

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        var assetId = int.Parse(Request["AssetID"]);
        // The cast accepts any integer, even one with no named AssetType member.
        Type = (AssetType)int.Parse(Request["type"]);
        var deviceId = Request["deviceid"];
        // A missing or empty deviceid skips the lookup, but a non-numeric one makes int.Parse
        // throw.
        if (!string.IsNullOrEmpty(deviceId)) {
            IntuneDevice = IntuneController.GetIntuneDeviceForDeviceId(int.Parse(deviceId));
        }
    }
}
