/*
 * Gathers the Azure items of the resource group linked to an asset: virtual machines, disks,
 * network interfaces, networks and network security groups. Page_Load checks View permission and
 * finds the group from the assetId request value. It then fills the five lists using the group's
 * id and finally reads the cached license.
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
using LS;
using LS.Controllers.Azure;
using LS.Models.Azure;
using LS.DAL;
using LS.Models;

namespace AssetSections // the first commit names it Assets.AssetSections, which clashes with the page class Assets (Assets.aspx)
{
    public partial class Assets_AssetSections_AzureResourceGroup : LS.NoViewStatePage
    {
        /// <summary>
        /// Each list starts empty, so when no resource group is found the lists are empty rather
        /// than null.
        /// </summary>
        public List<AzureVirtualMachine> AzureVMs = new List<AzureVirtualMachine>();
        public List<Disk> Disks = new List<Disk>();
        public List<NetworkInterface> NetworkInterfaces = new List<NetworkInterface>();
        public List<Network> Networks = new List<Network>();
        public List<NetworkSecurityGroup> NetworkSecurityGroups = new List<NetworkSecurityGroup>();

        public LS.License License;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);
            
            var assetId = int.Parse(Request["assetId"]);

            AzureController azureController = new AzureController(new AzureRepository());
            ResourceGroup resourceGroup = azureController.GetResourceGroupByAssetId(assetId);
            // Without a group there is no id to query by, so all five lookups are skipped.
            if (resourceGroup != null)
            {
                // The ?? fallback turns a null result into an empty list, which keeps the same
                // empty-not-null rule as the field initialisers.
                AzureVMs = azureController.GetAzureVMsByResourceGroup(resourceGroup.Id) ?? new List<AzureVirtualMachine>(0);
                Disks = azureController.GetDisksByResourceGroup(resourceGroup.Id) ?? new List<LS.Models.Azure.Disk>(0);
                NetworkInterfaces = azureController.GetNetworkInterfacesByResourceGroup(resourceGroup.Id) ?? new List<NetworkInterface>(0);
                Networks = azureController.GetNetworksByResourceGroup(resourceGroup.Id) ?? new List<Network>(0);
                NetworkSecurityGroups = azureController.GetNetworkSecurityGroupsByResourceGroup(resourceGroup.Id) ?? new List<NetworkSecurityGroup>(0);
            }

            License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);
        }
    }
}
