/*
 * Reads AssetID and type from the query string and, depending on them, loads an Azure resource
 * group, a virtual machine, both or neither into public fields, which stay null when not loaded.
 */
using System;
using System.Web.Profile;
using LS;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Models.Azure;

/// <summary>
/// Summary description for Asset_Summary_Azure.
/// </summary>
public class Asset_Summary_Azure : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        int assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        string vmid = Request["vmid"];

        if (Type == 73) //Resource group
        {
            ResourceGroup = AzureController.GetResourceGroupByAssetId(assetId);
        }

        // The vmid value is only tested for presence; the VM is looked up by asset id, not by
        // vmid.
        if (!string.IsNullOrEmpty(vmid))
        {
            AzureVirtualMachine = AzureController.GetVmByAssetId(assetId);
        }
    }
    
    public ResourceGroup ResourceGroup;
    public AzureVirtualMachine AzureVirtualMachine;

    public int Type;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    /// <summary>
    /// Static readonly, so one controller instance is shared by all requests in the application
    /// domain.
    /// </summary>
    private static readonly AzureController AzureController = new AzureController(new AzureRepository());
}
