using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>A security group of a VPC (tblAWSSecurityGroup) with its inbound permissions.</summary>
    public class AwsSecurityGroup
    {
        public int AwsSecurityGroupId { get; set; }
        public int? AwsContainerId { get; set; }
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AwsSecurityGroupPermission> AwsSecurityGroupPermissions { get; set; } = new List<AwsSecurityGroupPermission>();
    }
}
