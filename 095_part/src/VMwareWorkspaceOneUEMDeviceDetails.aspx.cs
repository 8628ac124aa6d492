/*
 * Prepares a page showing one device's details, found by the assetId request value, in the same
 * order as the applications page: role check, assetId parse, cached license, then a controller
 * lookup whose result is kept in VMwareWorkspaceOneUEMDevice.
 */
using System;
using System.Web;
using LS.Models.Agent;
using LS.Models.Asset;
using LS.Models.Groups;
using System.Web.SessionState;
using LS.Models.VMwareWorkspaceOneUem;
using LS.Controllers;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Enums;
using LS.Models.License;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.IDAL.VMwareWorkspaceOneUem;

public partial class Asset_VMwareWorkspaceOneUEM_VMwareWorkspaceOneUEMDeviceDetails : LS.NoViewStatePage
{
    public LS.License License;
    public VMwareWorkspaceOneUemDevice VMwareWorkspaceOneUEMDevice;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetsReadOnly);

        // A missing or non-numeric assetId makes int.Parse throw, so the device lookup never runs.
        var assetId = int.Parse(Request["assetId"]);
        License = (LS.License)CacheController.GetFromCache(CacheItem.License);
        var controller = new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository());
        VMwareWorkspaceOneUEMDevice = controller.GetVMwareWorkspaceOneUEMDeviceForAssetId(assetId);
    }
}
