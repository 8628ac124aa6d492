/*
 * Checks the user's role against Permission.Minimum, then loads the Azure virtual machine for the
 * assetID request value, that machine's data disks and the cached License into public fields.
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

public partial class Asset_AzureSummary_Disks : LS.NoViewStatePage
{
    public List<DataDisk> Disks;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Minimum);
        var controller = new AzureController(new AzureRepository());
        var assetid = int.Parse(Request["assetID"]);
        VirtualMachine = controller.GetVmByAssetId(assetid);
        // Must run after the lookup above, because disks are keyed by VirtualMachine.Id; a null
        // machine makes this .Id access throw.
        Disks = controller.GetDataDisksByVmId(VirtualMachine.Id);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
