using System;

namespace LS.Models.AWS
{
    /// <summary>An IPv6 address block of a subnet (tblAWSSubnetIpv6CidrBlock).</summary>
    public class AwsSubnetIpv6CidrBlock
    {
        public int AwsSubnetId { get; set; }
        public string Ipv6CidrBlock { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
