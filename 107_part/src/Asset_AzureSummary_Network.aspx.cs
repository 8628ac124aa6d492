/*
 * After a Permission.Minimum role check, loads the Azure virtual machine for the assetID request
 * value, its network interfaces and the cached License into public fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Models.Azure;

public partial class Asset_AzureSummary_Network : LS.NoViewStatePage
{
    public List<NetworkInterface> NetworkInterfaces;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Minimum);
        var controller = new AzureController(new AzureRepository());
        var assetid = int.Parse(Request["assetID"]);
        VirtualMachine = controller.GetVmByAssetId(assetid);
        // Runs second because interfaces are keyed by VirtualMachine.Id, not the asset id; a null
        // machine throws here.
        NetworkInterfaces = controller.GetNetworkInterfacesByVmId(VirtualMachine.Id);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
