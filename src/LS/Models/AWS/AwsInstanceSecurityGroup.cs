using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>A security group an instance is in (tblAWSInstanceSecurityGroup), with the group.</summary>
    public class AwsInstanceSecurityGroup
    {
        public int AwsInstanceId { get; set; }
        public int AwsSecurityGroupId { get; set; }
        public List<AwsSecurityGroup> AwsSecurityGroups { get; set; } = new List<AwsSecurityGroup>();
    }
}
