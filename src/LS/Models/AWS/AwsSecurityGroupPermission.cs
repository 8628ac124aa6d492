using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>A permission (protocol and port range) of a security group (tblAWSSecurityGroupPermission) with the address ranges it admits.</summary>
    public class AwsSecurityGroupPermission
    {
        public int AwsSecurityGroupPermissionId { get; set; }
        public int AwsSecurityGroupId { get; set; }
        public string IpProtocol { get; set; }
        public int? FromPort { get; set; }
        public int? ToPort { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AwsSecurityGroupPermissionIpRange> AwsSecurityGroupPermissionIpRanges { get; set; } = new List<AwsSecurityGroupPermissionIpRange>();
    }
}
