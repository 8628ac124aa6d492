/*
 * Checks the role, resolves an asset's Azure virtual machine from the assetID request value, and
 * loads its extensions and the cached License into public fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.Models.Azure;

public partial class Asset_AzureSummary_Extensions : LS.NoViewStatePage
{
    public List<VirtualMachineExtension> Extensions;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Minimum);
        var controller = new AzureController(new AzureRepository());
        // int.Parse throws if assetID is missing or not a whole number, so the page fails before
        // any repository query runs.
        var assetid = int.Parse(Request["assetID"]);
        VirtualMachine = controller.GetVmByAssetId(assetid);
        Extensions = controller.GetExtensionsByVmId(VirtualMachine.Id);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
