/*
 * Loads Azure data for one asset. It loads a resource group when the type request value is the
 * resource-group asset type, and a virtual machine whenever a vmid value is present. The two
 * checks are independent, so either field, both or neither may be filled, and an unfilled one
 * stays null.
 */
#region

using System;
using LS;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Models.Azure;

#endregion

public partial class Asset_Summary_Azure : NoViewStatePage
{
    public ResourceGroup ResourceGroup;
    public AzureVirtualMachine AzureVirtualMachine;
    public int Type;
    /// <summary>
    /// Static, so one controller instance is shared by every request in the application domain.
    /// </summary>
    private static readonly AzureController AzureController = new AzureController(new AzureRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);
        var vmId = Request["vmid"];

        if (Type == (int) LS.Enums.Asset.ResourceGroupAzure)
        {
            ResourceGroup = AzureController.GetResourceGroupByAssetId(assetId);
        }

        // Only whether vmid is present matters; the VM is looked up by asset ID, not by this
        // value.
        if (!string.IsNullOrEmpty(vmId))
        {
            AzureVirtualMachine = AzureController.GetVmByAssetId(assetId);
        }
    }
}
