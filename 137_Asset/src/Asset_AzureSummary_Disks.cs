/*
 * Fetches the Azure virtual machine for the asset in the assetID request value, then that
 * machine's data disks. A View permission check comes first, and the cached license is read last.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using LS.Controllers.Azure;
using LS.Models.Azure;

public partial class Asset_AzureSummary_Disks : LS.NoViewStatePage
{
    public List<DataDisk> Disks;
    public AzureVirtualMachine VirtualMachine;
    public LS.License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);

        var azureController = new AzureController(new LS.DAL.AzureRepository());
        var assetID = int.Parse(Request["assetID"]);
        VirtualMachine = azureController.GetVmByAssetId(assetID);
        // The disk lookup is keyed on the machine's Id, not the asset id, so it has to run after
        // GetVmByAssetId.
        Disks = azureController.GetDataDisksByVmId(VirtualMachine.Id);

        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);
    }
}
