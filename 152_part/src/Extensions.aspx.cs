/*
 * After a read-permission check, loads the Azure virtual machine named by the request's asset ID,
 * then its extensions by that machine's Id, into public fields for the page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Models.Azure;

public partial class Asset_Azure_Extensions : NoViewStatePage
{
    public List<VirtualMachineExtension> Extensions;
    public AzureVirtualMachine VirtualMachine;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadPermission);
        var azureController = new AzureController(new AzureRepository());

        // int.Parse throws if assetID is missing or not an integer.
        var assetId = int.Parse(Request["assetID"]);
        VirtualMachine = azureController.GetVmByAssetId(assetId);

        // Extensions are keyed by the machine's Id, not the asset ID, so the machine lookup must
        // come first.
        Extensions = azureController.GetExtensionsByVmId(VirtualMachine.Id);
    }
}
