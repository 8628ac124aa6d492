using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>A subnet of a VPC (tblAWSSubnet).</summary>
    public class AwsSubnet
    {
        public int AwsSubnetId { get; set; }
        public int? AwsContainerId { get; set; }
        public string SubnetId { get; set; }
        public string CidrBlock { get; set; }
        public string AvailabilityZone { get; set; }
        public int? AvailableIpAddressCount { get; set; }
        public bool DefaultForAz { get; set; }
        public bool MapPublicIpOnLaunch { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AwsSubnetIpv6CidrBlock> AwsSubnetIpv6CidrBlocks { get; set; } = new List<AwsSubnetIpv6CidrBlock>();
    }
}
