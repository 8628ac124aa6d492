/*
 * Fetches the Azure virtual machine for the asset in the assetID request value, then the network
 * interfaces looked up by that machine's Id. A View permission check comes first, and the cached
 * license is read last.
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
using LS.DAL;
using LS.Models.Azure;

public partial class Asset_AzureSummary_Network : LS.NoViewStatePage
{
    public List<NetworkInterface> NetworkInterfaces;
    public AzureVirtualMachine VirtualMachine;
    public LS.License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);

        var azureController = new AzureController(new AzureRepository());
        // int.Parse throws on a missing or non-numeric assetID, so no lookup runs.
        var assetID = int.Parse(Request["assetID"]);
        VirtualMachine = azureController.GetVmByAssetId(assetID);
        NetworkInterfaces = azureController.GetNetworkInterfacesByVmId(VirtualMachine.Id);

        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);
    }
}
