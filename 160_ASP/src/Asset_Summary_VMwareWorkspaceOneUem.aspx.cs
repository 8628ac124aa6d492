/*
 * Loads the VMware Workspace ONE UEM device of one asset when a deviceid query value is present.
 * Otherwise the device stays null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.DAL;
using LS.Enums;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.Models.VMwareWorkspaceOneUem;

public partial class Asset_Summary_VMwareWorkspaceOneUem : NoViewStatePage {

    private static readonly VMwareWorkspaceOneUemController VMwareWorkspaceOneUemController = new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository());

    public VMwareWorkspaceOneUemDevice VMwareWorkspaceOneUEMDevice;
    public AssetType Type;

    protected void Page_Load(object sender, System.EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        int assetId = int.Parse(Request["AssetID"]);
        // The cast accepts any integer, even one without a named AssetType member.
        Type = (AssetType)int.Parse(Request["type"]);
        
        // deviceid only acts as a switch: any non-empty value triggers the lookup. The lookup
        // itself is keyed on the asset id, so the value of deviceid never reaches it.
        if (!string.IsNullOrEmpty(Request["deviceid"])) {
            VMwareWorkspaceOneUEMDevice = VMwareWorkspaceOneUemController.GetVMwareWorkspaceOneUEMDeviceForAssetId(assetId);
        }
    }
}
