namespace LS.Models.AWS
{
    /// <summary>An Amazon machine image instances start from (tblAWSAmi).</summary>
    public class AwsAmi
    {
        public int AwsAmiId { get; set; }
        public string ImageId { get; set; }
    }
}
