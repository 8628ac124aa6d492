namespace LS.Models.AWS
{
    /// <summary>A subnet of a VPC (tblAWSSubnet).</summary>
    public class AwsSubnet
    {
        public int AwsSubnetId { get; set; }
        public int? AwsContainerId { get; set; }
        public string SubnetId { get; set; }
    }
}
