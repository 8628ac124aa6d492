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

        public DataTable GetResourceGroups() =>
            DB.ExecuteDataset("SELECT " + ResourceGroupColumns + " FROM tblAzureResourceGroup ORDER BY tblAzureResourceGroup.SubscriptionId, tblAzureResourceGroup.Name");

        public DataTable GetResourceGroupById(int id) =>
            DB.ExecuteDataset("SELECT " + ResourceGroupColumns + " FROM tblAzureResourceGroup WHERE tblAzureResourceGroup.Id = @id", DB.NewDBParameter("@id", id));

        public DataTable GetVmByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT vm.Id, vm.AssetId, vm.VmId, vm.Size, vm.Region, vm.MaxDataDiskCount, vm.ResourceDiskSizeInMb, vm.Tags, vm.AzureResourceGroupId, " +
                              "s.Id AS SubnetId, s.Name AS SubnetName, s.AddressPrefix, n.Id AS NetworkId, n.Name AS NetworkName " +
                              "FROM tblAzureVirtualMachine vm LEFT JOIN tblAzureSubnet s ON s.Id = vm.AzureSubnetId " +
                              "LEFT JOIN tblAzureNetwork n ON n.Id = s.AzureNetworkId WHERE vm.AssetId = @assetid",
                DB.NewDBParameter("@assetid", assetId));

        // WR-3b: the virtual machine's and the resource group's sections (Asset/Azure/SummarySections/*.aspx)
        private static IDbDataParameter P(string name, object value) => DB.NewDBParameter(name, value);

        public DataTable CountVmResourcesByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT (SELECT COUNT(*) FROM tblAzureNetworkInterface WHERE AzureVirtualMachineId = vm.Id) AS NetworkCount, " +
                              "(SELECT COUNT(*) FROM tblAzureDisk WHERE AzureVirtualMachineId = vm.Id) AS DiskCount, " +
                              "(SELECT COUNT(*) FROM tblAzureVirtualMachineExtension WHERE AzureVirtualMachineId = vm.Id) AS ExtensionCount " +
                              "FROM tblAzureVirtualMachine vm WHERE vm.AssetId = @assetid", P("@assetid", assetId));

        public DataTable GetVmsByResourceGroup(int resourceGroupId) =>
            DB.ExecuteDataset("SELECT vm.Id, vm.AssetId, vm.VmId, vm.Size, vm.Region, vm.Tags, a.AssetName AS Name, tsysOS.OSname AS OsName, " +
                              "a.NrProcessors AS NumberOfCores, a.Memory AS MemoryInMb FROM tblAzureVirtualMachine vm LEFT JOIN tblAssets a ON a.AssetID = vm.AssetId " +
                              "LEFT JOIN tsysOS ON tsysOS.OScode = a.OScode WHERE vm.AzureResourceGroupId = @id ORDER BY a.AssetName", P("@id", resourceGroupId));

        public DataTable GetDisks(string column, int id) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureDisk WHERE " + column + " = @id ORDER BY Lun, Name", P("@id", id));

        public DataTable GetNetworkInterfaces(string column, int id) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureNetworkInterface WHERE " + column + " = @id ORDER BY Name", P("@id", id));

        public DataTable GetIpConfigurations(int networkInterfaceId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureIpConfiguration WHERE AzureNetworkInterfaceId = @id ORDER BY Name", P("@id", networkInterfaceId));

        public DataTable GetExtensionsByVmId(int vmId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureVirtualMachineExtension WHERE AzureVirtualMachineId = @id ORDER BY Name", P("@id", vmId));

        public DataTable GetNetworksByResourceGroup(int resourceGroupId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureNetwork WHERE AzureResourceGroupId = @id ORDER BY Name", P("@id", resourceGroupId));

        public DataTable GetSubnetsByNetworkId(int networkId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureSubnet WHERE AzureNetworkId = @id ORDER BY Name", P("@id", networkId));

        public DataTable GetNetworkSecurityGroupsByResourceGroup(int resourceGroupId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureNetworkSecurityGroup WHERE AzureResourceGroupId = @id ORDER BY Name", P("@id", resourceGroupId));

        public DataTable GetSecurityRules(int networkSecurityGroupId) =>
            DB.ExecuteDataset("SELECT * FROM tblAzureSecurityRule WHERE AzureNetworkSecurityGroupId = @id", P("@id", networkSecurityGroupId));
    }
}
