using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>A subnet of a VPC (tblAWSSubnet).</summary>
    public class AwsSubnet
    {
        public int AwsSubnetId { get; set; }
        public int? AwsContainerId { get; set; }
        public string SubnetId { get; set; }
        public List<AwsSubnetIpv6CidrBlock> AwsSubnetIpv6CidrBlocks { get; set; } = new List<AwsSubnetIpv6CidrBlock>();
    }
}
