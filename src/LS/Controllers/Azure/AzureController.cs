using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Azure;

namespace LS.Controllers.Azure
{
    public class AzureController
    {
        private readonly LS.DAL.AzureRepository _repository0;

        public AzureController(LS.DAL.AzureRepository repository0) { _repository0 = repository0; }

        /// <summary>The resource group that is the asset; null when the asset is none.</summary>
        public ResourceGroup GetResourceGroupByAssetId(int assetId) => ToResourceGroup(_repository0.GetResourceGroupByAssetId(assetId));

        /// <summary>The virtual machine that is the asset, with its resource group and subnet; null when the asset is none.</summary>
        public AzureVirtualMachine GetVmByAssetId(int assetId)
        {
            var rows = _repository0.GetVmByAssetId(assetId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            return new AzureVirtualMachine
            {
                Id = Utils.FixDbNull<int>(r["Id"]), AssetId = assetId, VmId = Utils.FixDbNull<string>(r["VmId"]), Size = Utils.FixDbNull<string>(r["Size"]),
                Region = Utils.FixDbNull<string>(r["Region"]), MaxDataDiskCount = Utils.FixDbNull<int>(r["MaxDataDiskCount"]),
                ResourceDiskSizeInMb = Utils.FixDbNull<int>(r["ResourceDiskSizeInMb"]), Tags = Utils.FixDbNull<string>(r["Tags"]),
                ResourceGroup = r["AzureResourceGroupId"] == System.DBNull.Value ? new ResourceGroup()
                    : ToResourceGroup(_repository0.GetResourceGroupById(Utils.FixDbNull<int>(r["AzureResourceGroupId"]))) ?? new ResourceGroup(),
                Subnet = r["SubnetId"] == System.DBNull.Value ? null : new Subnet
                {
                    Id = Utils.FixDbNull<int>(r["SubnetId"]), Name = Utils.FixDbNull<string>(r["SubnetName"]), AddressPrefix = Utils.FixDbNull<string>(r["AddressPrefix"]),
                    Network = r["NetworkId"] == System.DBNull.Value ? null : new Network { Id = Utils.FixDbNull<int>(r["NetworkId"]), Name = Utils.FixDbNull<string>(r["NetworkName"]) },
                },
            };
        }

        /// <summary>How many network interfaces, disks and extensions the virtual machine of asset <paramref name="assetId"/> has (NetworkCount,
        /// DiskCount, ExtensionCount); null when the asset is no virtual machine.</summary>
        public DataRow CheckForAzureMainPageData(int assetId)
        {
            var rows = _repository0.CountVmResourcesByAssetId(assetId);
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        public List<DataDisk> GetDataDisksByVmId(int vmId) =>
            _repository0.GetDisks("AzureVirtualMachineId", vmId).Rows.Cast<DataRow>()
                .Select(r => new DataDisk { Lun = Utils.FixDbNull<int?>(r["Lun"]), Disk = Utils.DataRowToObject<Disk>(r) }).ToList();

        public List<NetworkInterface> GetNetworkInterfacesByVmId(int vmId) => WithIpConfigurations(_repository0.GetNetworkInterfaces("AzureVirtualMachineId", vmId));

        public List<VirtualMachineExtension> GetExtensionsByVmId(int vmId) => Utils.DataTableToList<VirtualMachineExtension>(_repository0.GetExtensionsByVmId(vmId));

        public List<AzureVirtualMachine> GetAzureVMsByResourceGroup(int resourceGroupId) =>
            Utils.DataTableToList<AzureVirtualMachine>(_repository0.GetVmsByResourceGroup(resourceGroupId));

        public List<Disk> GetDisksByResourceGroup(int resourceGroupId) => Utils.DataTableToList<Disk>(_repository0.GetDisks("AzureResourceGroupId", resourceGroupId));

        public List<NetworkInterface> GetNetworkInterfacesByResourceGroup(int resourceGroupId) =>
            WithIpConfigurations(_repository0.GetNetworkInterfaces("AzureResourceGroupId", resourceGroupId));

        public List<Network> GetNetworksByResourceGroup(int resourceGroupId)
        {
            var networks = Utils.DataTableToList<Network>(_repository0.GetNetworksByResourceGroup(resourceGroupId));
            foreach (var network in networks) network.Subnets = Utils.DataTableToList<Subnet>(_repository0.GetSubnetsByNetworkId(network.Id));
            return networks;
        }

        public List<NetworkSecurityGroup> GetNetworkSecurityGroupsByResourceGroup(int resourceGroupId)
        {
            var groups = Utils.DataTableToList<NetworkSecurityGroup>(_repository0.GetNetworkSecurityGroupsByResourceGroup(resourceGroupId));
            foreach (var group in groups) group.SecurityRules = Utils.DataTableToList<SecurityRule>(_repository0.GetSecurityRules(group.Id));
            return groups;
        }

        /// <summary>All resource groups, each with its virtual machines (their network interfaces, data disks and extensions),
        /// networks with subnets, disks and network security groups with rules: the overview widget's tree.</summary>
        public List<ResourceGroup> GetResourceGroupsWithSubData()
        {
            var groups = new List<ResourceGroup>();
            foreach (DataRow r in _repository0.GetResourceGroups().Rows)
            {
                var group = ToResourceGroup(r);
                group.VirtualMachines = GetAzureVMsByResourceGroup(group.Id);
                foreach (var vm in group.VirtualMachines)
                {
                    vm.ResourceGroupId = group.Id;
                    vm.NetworkInterfaces = GetNetworkInterfacesByVmId(vm.Id);
                    vm.DataDisks = GetDataDisksByVmId(vm.Id);
                    vm.Extensions = GetExtensionsByVmId(vm.Id);
                }
                group.Networks = GetNetworksByResourceGroup(group.Id);
                group.Disks = GetDisksByResourceGroup(group.Id);
                group.NetworkSecurityGroups = GetNetworkSecurityGroupsByResourceGroup(group.Id);
                groups.Add(group);
            }
            return groups;
        }

        private List<NetworkInterface> WithIpConfigurations(DataTable rows)
        {
            var interfaces = Utils.DataTableToList<NetworkInterface>(rows);
            foreach (var nic in interfaces) nic.IpConfigurations = Utils.DataTableToList<IpConfiguration>(_repository0.GetIpConfigurations(nic.Id));
            return interfaces;
        }

        private static ResourceGroup ToResourceGroup(DataTable rows) => rows.Rows.Count == 0 ? null : ToResourceGroup(rows.Rows[0]);

        private static ResourceGroup ToResourceGroup(DataRow r)
        {
            return new ResourceGroup
            {
                Id = Utils.FixDbNull<int>(r["Id"]), AssetId = Utils.FixDbNull<int>(r["AssetId"]), Name = Utils.FixDbNull<string>(r["Name"]),
                SubscriptionId = Utils.FixDbNull<string>(r["SubscriptionId"]), Region = Utils.FixDbNull<string>(r["Region"]), Tags = Utils.FixDbNull<string>(r["Tags"]),
            };
        }
    }
}
