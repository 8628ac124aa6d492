using System.Data;

namespace LS.DAL
{
    /// <summary>The Azure resources the scan stored: resource groups, virtual machines with their subnet and network.</summary>
    public class AzureRepository
    {
        private const string ResourceGroupColumns = "tblAzureResourceGroup.Id, tblAzureResourceGroup.AssetId, tblAzureResourceGroup.Name, " +
                                                    "tblAzureResourceGroup.SubscriptionId, tblAzureResourceGroup.Region, tblAzureResourceGroup.Tags";

        public DataTable GetResourceGroupByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT " + ResourceGroupColumns + " FROM tblAzureResourceGroup WHERE tblAzureResourceGroup.AssetId = @assetid",
                DB.NewDBParameter("@assetid", assetId));

        public DataTable GetResourceGroupById(int id) =>
            DB.ExecuteDataset("SELECT " + ResourceGroupColumns + " FROM tblAzureResourceGroup WHERE tblAzureResourceGroup.Id = @id", DB.NewDBParameter("@id", id));

        public DataTable GetVmByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT vm.Id, vm.AssetId, vm.VmId, vm.Size, vm.Region, vm.MaxDataDiskCount, vm.ResourceDiskSizeInMb, vm.Tags, vm.AzureResourceGroupId, " +
                              "s.Id AS SubnetId, s.Name AS SubnetName, s.AddressPrefix, n.Id AS NetworkId, n.Name AS NetworkName " +
                              "FROM tblAzureVirtualMachine vm LEFT JOIN tblAzureSubnet s ON s.Id = vm.AzureSubnetId " +
                              "LEFT JOIN tblAzureNetwork n ON n.Id = s.AzureNetworkId WHERE vm.AssetId = @assetid",
                DB.NewDBParameter("@assetid", assetId));
    }
}
