using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>An AWS EC2 instance the cloud scan stored as an asset (tblAWSInstance) with its VPC, AMI, subnet, dedicated host,
    /// elastic GPUs and product codes.</summary>
    public class AwsInstance
    {
        public int AwsInstanceId { get; set; }
        public int AssetId { get; set; }
        public int AwsContainerId { get; set; }
        public string InstanceId { get; set; }
        public string State { get; set; }
        public string InstanceType { get; set; }
        public int? AwsAmiId { get; set; }
        public string Platform { get; set; }
        public string Architecture { get; set; }
        public string Kernel { get; set; }
        public int? CoreCount { get; set; }
        public int? ThreadsPerCore { get; set; }
        public string CpuCredits { get; set; }
        public string Environment { get; set; }
        public string Hypervisor { get; set; }
        public string InstanceProfileArn { get; set; }
        public string InstanceProfileId { get; set; }
        public string KeyPairName { get; set; }
        public string PublicDnsName { get; set; }
        public string PublicIpAddress { get; set; }
        public string RootDeviceName { get; set; }
        public string RootDeviceType { get; set; }
        public string VirtualizationType { get; set; }
        public string GroupName { get; set; }
        public string LifeCycle { get; set; }
        public string Region { get; set; }
        public string AvailabilityZone { get; set; }
        public int? AwsSubnetId { get; set; }
        public int? AwsHostId { get; set; }

        public AwsContainer AwsContainer { get; set; }
        public AwsAmi AwsAmi { get; set; }
        public AwsSubnet AwsSubnet { get; set; }
        public AwsHost AwsHost { get; set; }
        public List<AwsElasticGpu> AwsElasticGpus { get; set; } = new List<AwsElasticGpu>();
        public List<AwsProductCode> AwsProductCodes { get; set; } = new List<AwsProductCode>();
    }
}
