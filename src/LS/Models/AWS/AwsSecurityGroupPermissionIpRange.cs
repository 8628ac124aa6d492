using System;

namespace LS.Models.AWS
{
    /// <summary>An address range a security group permission admits (tblAWSSecurityGroupPermissionIpRange).</summary>
    public class AwsSecurityGroupPermissionIpRange
    {
        public int AwsSecurityGroupPermissionId { get; set; }
        public string CidrIp { get; set; }
        public string Decription { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
