/*
 * Loads the Intune device for the deviceid query value when one is given, and records the query's
 * type value as an AssetType.
 */
using System.Web.Profile;
using LS;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Enums;
using LS.Models.Intune;

public class Asset_Summary_Intune : LS.NoViewStatePage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        int assetId = int.Parse(Request["AssetID"]);
        Type = (AssetType) int.Parse(Request["type"]);

        string deviceid = Request["deviceid"];

        // Without deviceid, IntuneDevice stays null; a non-numeric deviceid throws in int.Parse.
        if (!string.IsNullOrEmpty(deviceid))
        {
            IntuneDevice = IntuneController.GetIntuneDeviceForDeviceId(int.Parse(deviceid));
        }
    }

    public IntuneDevice IntuneDevice;

    public AssetType Type;

    private static readonly IntuneController IntuneController = new IntuneController(new IntuneRepository());
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
