using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.AWS;

namespace LS.Controllers.Aws
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).
    /// The AWS instances and VPCs the cloud scan stored; the include flags name parts of the cloud record (tags, services,
    /// firewall rules, …) that this database does not keep, so they select nothing.</summary>
    public class AwsController
    {
        private readonly LS.DAL.Aws.AwsRepository _repository0;

        public AwsController(LS.DAL.Aws.AwsRepository repository0) { _repository0 = repository0; }

        /// <summary>The instance of asset <paramref name="assetId"/> with its AMI, subnet, host, elastic GPUs and product codes; null when the
        /// asset is no AWS instance.</summary>
        public AwsInstance GetAwsInstanceAndExtrasByAwsAssetId(int assetId, bool includeTags = false, bool includeServiceTags = false,
            bool includeTagAccessors = false, bool includeServiceTagAccessors = false, bool includeFirewallRules = false, bool includeNics = false,
            bool includeVolumes = false, bool includeFirewallRuleAccessors = false, bool includeAssetRelations = false)
        {
            var instance = Utils.DataTableToList<AwsInstance>(_repository0.GetInstanceByAssetId(assetId)).FirstOrDefault();
            if (instance == null) return null;
            if (instance.AwsAmiId.HasValue) instance.AwsAmi = Utils.DataTableToList<AwsAmi>(_repository0.GetAmiById(instance.AwsAmiId.Value)).FirstOrDefault();
            if (instance.AwsSubnetId.HasValue) instance.AwsSubnet = Utils.DataTableToList<AwsSubnet>(_repository0.GetSubnetById(instance.AwsSubnetId.Value)).FirstOrDefault();
            if (instance.AwsHostId.HasValue) instance.AwsHost = Utils.DataTableToList<AwsHost>(_repository0.GetHostById(instance.AwsHostId.Value)).FirstOrDefault();
            instance.AwsElasticGpus = Utils.DataTableToList<AwsElasticGpu>(_repository0.GetElasticGpusByInstanceId(instance.AwsInstanceId));
            instance.AwsProductCodes = Utils.DataTableToList<AwsProductCode>(_repository0.GetProductCodesByInstanceId(instance.AwsInstanceId));
            return instance;
        }

        /// <summary>The VPC <paramref name="awsContainerId"/>; null when there is none.</summary>
        public AwsContainer GetAwsContainerByAwsContainerId(int awsContainerId, bool includeTags = false, bool includeServiceTags = false,
            bool includeTagAccessors = false, bool includeServiceTagAccessors = false, bool includeByobStats = false, bool includeByol = false,
            bool includeServices = false, bool includeHealthCheckResults = false, bool includeServicePorts = false, bool includeServicePortAccessors = false,
            bool includeCapabilities = false) =>
            Utils.DataTableToList<AwsContainer>(_repository0.GetContainerById(awsContainerId)).FirstOrDefault();

        /// <summary>The VPC of asset <paramref name="assetId"/>; null when the asset is no VPC.</summary>
        public AwsContainer GetAwsContainerByAssetId(int assetId, bool includeTags = false, bool includeServiceTags = false,
            bool includeTagAccessors = false, bool includeServiceTagAccessors = false, bool includeByobStats = false, bool includeByol = false,
            bool includeServices = false, bool includeHealthCheckResults = false, bool includeServicePorts = false, bool includeServicePortAccessors = false,
            bool includeCapabilities = false) =>
            WithSubnets(Utils.DataTableToList<AwsContainer>(_repository0.GetContainerByAssetId(assetId)).FirstOrDefault());

        // the VPC's subnets with their IPv6 blocks
        private AwsContainer WithSubnets(AwsContainer container)
        {
            if (container == null) return null;
            container.AwsSubnets = Utils.DataTableToList<AwsSubnet>(_repository0.GetSubnetsByContainerId(container.AwsContainerId));
            foreach (var subnet in container.AwsSubnets)
                subnet.AwsSubnetIpv6CidrBlocks = Utils.DataTableToList<AwsSubnetIpv6CidrBlock>(_repository0.GetSubnetIpv6CidrBlocks(subnet.AwsSubnetId));
            return container;
        }

        /// <summary>The instance of asset <paramref name="assetId"/> without its extras; null when the asset is no AWS instance.</summary>
        public AwsInstance GetAwsInstanceByAwsAssetId(int assetId) => Utils.DataTableToList<AwsInstance>(_repository0.GetInstanceByAssetId(assetId)).FirstOrDefault();

        /// <summary>The security groups instance <paramref name="awsInstanceId"/> is in, each with its permissions and their address ranges.</summary>
        public List<AwsInstanceSecurityGroup> GetAwsInstanceSecurityGroupsByAwsInstanceId(int awsInstanceId)
        {
            var links = Utils.DataTableToList<AwsInstanceSecurityGroup>(_repository0.GetInstanceSecurityGroups(awsInstanceId));
            foreach (var link in links)
            {
                link.AwsSecurityGroups = Utils.DataTableToList<AwsSecurityGroup>(_repository0.GetSecurityGroupById(link.AwsSecurityGroupId));
                foreach (var group in link.AwsSecurityGroups)
                {
                    group.AwsSecurityGroupPermissions = Utils.DataTableToList<AwsSecurityGroupPermission>(_repository0.GetSecurityGroupPermissions(group.AwsSecurityGroupId));
                    foreach (var permission in group.AwsSecurityGroupPermissions)
                        permission.AwsSecurityGroupPermissionIpRanges = Utils.DataTableToList<AwsSecurityGroupPermissionIpRange>(
                            _repository0.GetSecurityGroupPermissionIpRanges(permission.AwsSecurityGroupPermissionId));
                }
            }
            return links;
        }

        public DataTable GetAwsTagsByAwsInstanceId(int awsInstanceId) => _repository0.GetTagsByInstanceId(awsInstanceId);

        public DataTable GetAwsVolumesByAwsInstanceId(int awsInstanceId) => _repository0.GetVolumesByInstanceId(awsInstanceId);

        public DataTable GetAwsNetworkInterfacesByAwsInstanceId(int awsInstanceId) => _repository0.GetNetworkInterfacesByInstanceId(awsInstanceId);

        /// <summary>The VPC's instances: name, instance id, type, state, machine image (AMIGroupID) and the asset's id.</summary>
        public DataTable GetAwsInstancesByAwsContainerId(int awsContainerId) => _repository0.GetInstancesByContainerId(awsContainerId);

        public DataTable GetAwsSecurityGroupByAwsContainerId(int awsContainerId) => _repository0.GetSecurityGroupsByContainerId(awsContainerId);

        /// <summary>The instance of asset <paramref name="assetId"/> as one row of its own fields.</summary>
        public DataTable GetAwsInstanceByAssetId(int assetId) => _repository0.GetInstanceInformationByAssetId(assetId);

        /// <summary>The machine image <paramref name="awsAmiId"/> as a row (with its key, AWSAmiId); no row when there is none.</summary>
        public DataTable GetAwsAmiByAwsAmiId(int? awsAmiId) => _repository0.GetAmiById(awsAmiId ?? 0);

        /// <summary>The dedicated host <paramref name="awsHostId"/> as a row (with its key, AWSHostId); no row when there is none.</summary>
        public DataTable GetAwsHostByAwsHostId(int? awsHostId) => _repository0.GetHostById(awsHostId ?? 0);
    }
}
