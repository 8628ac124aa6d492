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
            Utils.DataTableToList<AwsContainer>(_repository0.GetContainerByAssetId(assetId)).FirstOrDefault();
    }
}
