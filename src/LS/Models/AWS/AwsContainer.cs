using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>An AWS VPC the cloud scan stored as an asset (tblAWSContainer).</summary>
    public class AwsContainer
    {
        public int AwsContainerId { get; set; }
        public int AssetId { get; set; }
        public string VpcId { get; set; }
        public string State { get; set; }
        public bool IsDefault { get; set; }
        public List<AwsSubnet> AwsSubnets { get; set; } = new List<AwsSubnet>();
    }
}
