using System.Data;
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

        private static ResourceGroup ToResourceGroup(DataTable rows)
        {
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            return new ResourceGroup
            {
                Id = Utils.FixDbNull<int>(r["Id"]), AssetId = Utils.FixDbNull<int>(r["AssetId"]), Name = Utils.FixDbNull<string>(r["Name"]),
                SubscriptionId = Utils.FixDbNull<string>(r["SubscriptionId"]), Region = Utils.FixDbNull<string>(r["Region"]), Tags = Utils.FixDbNull<string>(r["Tags"]),
            };
        }
    }
}
